/*
 * Sets up the AdRewardControler on the same object with an AppLovin adaptor built from sdkKey,
 * then initializes it. On a "REWARDED" event it calls GameManager.InitFeverMode(false) and, if the
 * ad window object is found, calls its OnReward.
 */
using UnityEngine;
using Pririmex;

//"Show"はAdRewardControler.Showが受ける
public class AdRewardManager : UniqueObject<AdRewardManager>
{
    public string sdkKey;

    protected override void OnAwake()
    {
        AdRewardControler controler = GetComponent<AdRewardControler>();
        controler.adRewardEvent.AddListener(OnAdRewardEvent);
        controler.AddAdaptor(AdRewardAdaptorAppLovin.createInstance(sdkKey));
        controler.Init();
    }

    void OnAdRewardEvent(string ev, string adName)
    {
        if (ev == "REWARDED")
        {
            UniqueObject<GameManager>.instance.InitFeverMode(false);

            GameObject window = GameObject.Find("Canvas-windowAd/ViewObserver");
            if (window)
            {
                window.GetComponent<adWindowViewObserver>().OnReward();
            }
        }
    }
}
