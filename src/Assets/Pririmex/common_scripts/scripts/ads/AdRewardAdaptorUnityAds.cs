/*
 * Unity Ads rewarded adaptor holding an app id. Initalize logs the id, and Prepare and Show do
 * nothing.
 */
using UnityEngine;

namespace Pririmex
{
    public class AdRewardAdaptorUnityAds : AdRewardAdaptor
    {
        private string appId;

        public static AdRewardAdaptorUnityAds createInstance(string appId)
        {
            GameObject game = new GameObject("AdRewardAdaptorUnityAdsObject");
            AdRewardAdaptorUnityAds obj = game.AddComponent<AdRewardAdaptorUnityAds>();
            obj.appId = appId;
            return obj;
        }

        public override string GetAdName()
        {
            return "UnityAds";
        }

        public override string GetRemoteConfigKey()
        {
            return "AD_REWARD_WEIGHT_UNITYADS";
        }

        public override void Initalize()
        {
            Debug.Log("[UnityAds] initalize ids = " + appId);
        }

        /// <summary>
        /// Because this returns false, AdRewardControler's lottery never adds this adaptor's key
        /// and never picks it.
        /// </summary>
        public override bool IsReady()
        {
            return false;
        }

        public override void Prepare()
        {
        }
        
        public override void Show()
        {
        }
    }
}
