// Stand-in for the AppLovin Unity plugin (rewarded video; the SDK can't be had here); only the members src/ calls.
using UnityEngine;

public static class AppLovin
{
    static string listenerName;
    static bool rewardedReady;

    public static void SetSdkKey(string key) { }

    public static void SetUnityAdListener(string gameObjectName) { listenerName = gameObjectName; }

    public static void InitializeSdk() { }

    public static void SetVerboseLoggingOn(string verboseLogging) { }

    // The video loads at once.
    public static void LoadRewardedInterstitial() { rewardedReady = true; }

    public static bool IsIncentInterstitialReady() { return rewardedReady; }

    // Watched to the end: the listener object hears the reward approved, then the video closed. It must be loaded again.
    public static void ShowRewardedInterstitial()
    {
        if (!rewardedReady) return;
        rewardedReady = false;
        GameObject listener = listenerName == null ? null : GameObject.Find(listenerName);
        if (listener == null) return;
        listener.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO");
        listener.SendMessage("onAppLovinEventReceived", "HIDDENREWARDED");
    }
}
