/*
 * Posts a screenshot to social media in three steps: PostSNSWithImage starts a capture,
 * OnTakenScreenShot stores the saved file path and shows the camera window, and DoPost hides that
 * window and shares the stored image with a localized message and URL.
 */
using UnityEngine;
using UnityEngine.Events;
using Pririmex;
using UnityEngine.UI;

public class SnsManager : UniqueObject<SnsManager>
{
	public Canvas	refCameraWindow;
	public ScreenShot	screenShot;
	public PostSNS		postSNS;
	string	filepath;

	protected override void	OnAwake() {
	}

	void Start () {
	}
	
	void Update () {
	}

	public void PostSNSWithImage()
	{
		screenShot.StartCapture();
	}

	public void OnTakenScreenShot(string afilepath)
	{
		filepath = afilepath;

		refCameraWindow.gameObject.SetActive(true);
	}

	public void DoPost()
	{
		refCameraWindow.gameObject.SetActive(false);
		postSNS.ShareWithImage(UniqueObject<LocalizeManager>.instance.GetString("SNSPostMessage"), UniqueObject<LocalizeManager>.instance.GetString("AppURL"), filepath);
	}
}
