/*
 * Holds static time values, flags and a channel string as shared fields. It also defines
 * payment-type codes and a PayStruct record of order fields. Several public and private handlers
 * with string or no arguments have empty bodies. Only CY_ShowReward does work here: it logs, plays
 * the OK sound, and asks the AdRewardManager object to show its reward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CYReceiver : MonoBehaviour {
    public static string RealTimeErrorMsg = string.Empty;
    public static long G_StartTime;
    public static long G_MechineStartTime;
	public static long G_NowTime;
	public static long G_NowStartTime;
	public static bool  RealTimeDetla;
	public static bool  RealTimeError;
	public static bool  IsKickOutByServer;
	public static string ADchannelStr=string.Empty;
	
	/// <summary>
	/// These are readonly instance fields, so they are read through an instance of this component,
	/// not through the type.
	/// </summary>
	public readonly string AliPay = "10";
	public readonly string vChatPay = "11";
	public readonly string GooglePay = "12";
	public readonly string ApplePay = "13";
	public class PayStruct{
		public string orderID = string.Empty;
		public string roleID = string.Empty;
		public int status;
		public string productID = string.Empty;
		public string serverID = string.Empty;
		public string channelId = string.Empty;
		public int appflag;
		public string gPackageName = string.Empty;
		public string gPurchaseToken = string.Empty;
		public string gSignature = string.Empty;
		public string appReceipt = string.Empty;
	}
	private string uploadAccesskeyId = string.Empty;
	bool isStartGetGameOptions;
	Dictionary<string,PayStruct> M_PayDataDIC = new Dictionary<string, PayStruct>();

	
	private void CY_IfUseSDKLogin(string use)
    {
    }
    
	private void SetGameShowVersion(string verint)
    {

    }
	
	public void CY_UserMovieAD(string str)
	{
		if ("true".Equals(str)){
		}else if ("false".Equals(str)){
		}
	}

	public void CY_ShowReward()
	{
		TalkingDataGA.Print("CY_ShowReward");
		Debug.Log("第一句_________________");
		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_OK );
		// GameObject.Find returns null when no active object has that name, so the message is sent
		// only when the object exists.
		if(GameObject.Find("AdRewardManager"))
		{
			TalkingDataGA.Print("findssss");
			// SendMessage calls a method named Show on every component of that object. With the
			// default options, Unity logs an error if none has one.
			GameObject.Find("AdRewardManager").SendMessage("Show");
		}
		Debug.Log("第二句_________________");
	}

	

	public void openSound(){

    }

	public void stopSound(){
    }

  
}
