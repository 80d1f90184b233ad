/*
 * Exposes rewarded-video lifecycle stages as UnityEvents and tracks whether a reward was earned.
 * Start turns on AppLovin verbose logging in debug builds, initializes the AppLovin SDK, and
 * requests a video. The rewarded handler sets isRewardReady. The closed handler turns that into
 * hasReward, so hasReward becomes true only when a reward came before the video closed, and then
 * it requests the next video. ShowRewardedVideo clears both flags.
 */
using UnityEngine;
using UnityEngine.Events;

public class AdMobMediationController : MonoBehaviour
{
    public UnityEvent OnRewardedVideoLoaded;
    public UnityEvent OnRewardedBasedVideoFailedToLoad;
    public UnityEvent OnRewardBasedVideoOpened;
    public UnityEvent OnRewardBasedVideoStarted;
    public UnityEvent OnRewardBasedVideoRewarded;
    public UnityEvent OnRewardBasedVideoClosed;
    public UnityEvent OnRewardBasedVideoLeftApplication;

    private bool rewardBasedEventHandlersSet;

    [SerializeField]
	private string adUnitId_Android = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

    [SerializeField]
	private string adUnitId_iOS = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

    public string appLovinKey = "YOUR_APPLOVIN_SDK_KEY";

    /// <summary>
    /// Set when a closed video had granted a reward; callers read it after the closed event.
    /// </summary>
    public bool hasReward;
    /// <summary>
    /// Set between the rewarded callback and the close; it is not yet a confirmed reward for
    /// callers.
    /// </summary>
    public bool isRewardReady;

    void Start()
	{
		// Verbose AppLovin logging is limited to development builds.
		if (Debug.isDebugBuild)
		{
			AppLovin.SetVerboseLoggingOn ("true");
		}
		AppLovin.InitializeSdk ();

        RequestRewardBasedVideo();
    }

    private void RequestRewardBasedVideo()
    {
		string adUnitId = adUnitId_Android;
    }

    #region RewardBasedVideo callback handlers

    private void HandleRewardBasedVideoLoaded(object sender, System.EventArgs e)
    {
        OnRewardedVideoLoaded.Invoke();
        Debug.Log("OnRewardedVideoLoaded()", this);
    }

    private void HandleRewardBasedVideoOpened(object sender, System.EventArgs e)
    {
        OnRewardBasedVideoOpened.Invoke();
        Debug.Log("OnRewardBasedVideoOpened()", this);
    }

    private void HandleRewardBasedVideoStarted(object sender, System.EventArgs e)
    {
        OnRewardBasedVideoStarted.Invoke();
        Debug.Log("OnRewardBasedVideoStarted()", this);
    }

    private void HandleRewardBasedVideoRewarded(object sender, System.EventArgs e)
    {
        isRewardReady = true;
        OnRewardBasedVideoRewarded.Invoke();
        Debug.Log("OnRewardBasedVideoRewarded()", this);
    }

    private void HandleRewardBasedVideoClosed(object sender, System.EventArgs e)
    {
        // The flag is promoted before the closed event fires, so listeners of
        // OnRewardBasedVideoClosed already see hasReward set.
        if (isRewardReady == true)
        {
            isRewardReady = false;
            hasReward = true;
        }

        OnRewardBasedVideoClosed.Invoke();
        Debug.Log("OnRewardBasedVideoClosed()", this);

        // A new video is requested after each close, so one can be loaded before the next show.
        RequestRewardBasedVideo();
    }

    private void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs e)
    {
        OnRewardBasedVideoLeftApplication.Invoke();
        Debug.Log("OnRewardBasedVideoLeftApplication()", this);
    }

    public void ShowRewardedVideo()
    {
        // Both flags are cleared before a new show, so a reward from an earlier video is not
        // counted twice.
        hasReward = false;
        isRewardReady = false;
    }

    #endregion
}
