/*
 * AdMob rewarded-video adaptor created through createInstance. Its lifecycle overrides are empty
 * and it inherits IsReady, which returns false. The rewarded handler records isReward, and the
 * closed handler reports REWARDED only when that flag was set, then clears it and prepares again.
 */
using System;
using UnityEngine;

namespace Pririmex
{
    public class AdRewardAdaptorAdMob : AdRewardAdaptor
    {
        private string adId;

        private bool isReward;

        public static AdRewardAdaptorAdMob createInstance(string adId)
        {
            GameObject game = new GameObject("AdRewardAdaptorAdMobObject");
            // Each instance gets its own GameObject, named after this adaptor type.
            AdRewardAdaptorAdMob obj = game.AddComponent<AdRewardAdaptorAdMob>();
            obj.adId = adId;
            return obj;
        }

        public override string GetAdName()
        {
            return "AdMob";
        }

        public override string GetRemoteConfigKey()
        {
            // This key has to differ between adaptors, because the controller's lottery stores
            // keys in a dictionary.
            return "AD_REWARD_WEIGHT_ADMOB";
        }

        public override void Initalize()
        {
        }

        public override void Prepare()
        {
        }

        public override void Show()
        {
        }

        public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoLoaded event received");
        }

        public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoOpened event received");
        }

        public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoStarted event received");
        }

        public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoClosed event received");
            if (isReward)
            {
                // The delegate is called without a null check, so a controller's Init must have
                // assigned it before a rewarded close arrives.
                completeDelegate(Result.REWARDED);
            }
            // Cleared on every close, so a reward from one video cannot carry over to the next.
            isReward = false;
            Prepare();
        }

        public void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoRewarded event received");
            // Only recorded here; the payout is reported when the video closes.
            isReward = true;
        }

        public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
        {
            Debug.Log("[AdMob] HandleRewardBasedVideoLeftApplication event received");
        }
    }
}
