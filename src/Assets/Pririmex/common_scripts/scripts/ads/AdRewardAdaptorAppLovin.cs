/*
 * AppLovin rewarded-interstitial adaptor that passes initialize, load, readiness and show calls on
 * to the AppLovin plugin and interprets the plugin's event strings. Initalize registers this
 * GameObject's name as the ad listener, and events then come in as strings to
 * onAppLovinEventReceived. A reward-approved event sets isReward. The hidden event reports
 * REWARDED if that flag is set, clears it, and loads the next ad.
 */
using System;
using UnityEngine;

namespace Pririmex
{
    public class AdRewardAdaptorAppLovin : AdRewardAdaptor
    {
        private string sdkKey;

        private bool isReward;

        public static AdRewardAdaptorAppLovin createInstance(String sdkKey)
        {
            // Every call uses the same object name, so several instances would share one listener
            // name.
            GameObject game = new GameObject("AdRewardAdaptorAppLovinObject");
            AdRewardAdaptorAppLovin obj = game.AddComponent<AdRewardAdaptorAppLovin>();
            obj.sdkKey = sdkKey;
            return obj;
        }

        public override string GetAdName()
        {
            return "AppLovin";
        }

        public override string GetRemoteConfigKey()
        {
            return "AD_REWARD_WEIGHT_APPLOVIN";
        }

        public override void Initalize()
        {
            Debug.Log("[AppLovin] SetSdkKey");
            AppLovin.SetSdkKey(sdkKey);
            Debug.Log("[AppLovin] SetUnityAdListener name = " + base.name);
            // The listener is given by GameObject name, so the object must keep this name for
            // events to arrive.
            AppLovin.SetUnityAdListener(base.name);
            Debug.Log("[AppLovin] InitializeSdk");
            AppLovin.InitializeSdk();
        }

        public override bool IsReady()
        {
            // Readiness is asked of the plugin each time rather than cached in a field.
            bool isReady = AppLovin.IsIncentInterstitialReady();
            Debug.Log("[AppLovin] AppLovin.IsIncentInterstitialReady ret = " + isReady);
            return isReady;
        }

        public override void Prepare()
        {
            Debug.Log("[AppLovin] LoadRewardedInterstitial");
            AppLovin.LoadRewardedInterstitial();
        }

        public override void Show()
        {
            Debug.Log("[AppLovin] ShowRewardedInterstitial");
            AppLovin.ShowRewardedInterstitial();
        }

        public void onAppLovinEventReceived(string ev)
        {
            // Matching uses Contains on the raw string, and the branches are tested in order, so
            // the first matching substring decides the case.
            if (ev.Contains("REWARDAPPROVEDINFO"))
            {
                Debug.Log("[AppLovin] onAppLovinEventReceived REWARDAPPROVEDINFO");
                // Only recorded here; the payout is reported when the ad is hidden.
                isReward = true;
            }
            else if (ev.Contains("LOADEDREWARDED"))
            {
                Debug.Log("[AppLovin] onAppLovinEventReceived LOADEDREWARDED");
            }
            else if (ev.Contains("LOADREWARDEDFAILED"))
            {
                Debug.Log("[AppLovin] onAppLovinEventReceived LOADREWARDEDFAILED");
            }
            else if (ev.Contains("HIDDENREWARDED"))
            {
                Debug.Log("[AppLovin] onAppLovinEventReceived HIDDENREWARDED");
                // The delegate is null-checked, so a hidden event that comes before a controller
                // assigns it is dropped without a report.
                if (completeDelegate != null && isReward)
                {
                    completeDelegate(Result.REWARDED);
                }
                isReward = false;
                // The next ad is loaded right after each close, so the adaptor can become ready
                // again.
                Prepare();
            }
            else
            {
                Debug.Log("[AppLovin] onAppLovinEventReceived " + ev);
            }
        }
    }
}
