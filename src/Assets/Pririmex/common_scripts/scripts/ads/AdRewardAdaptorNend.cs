/*
 * Nend rewarded adaptor that stores a spot id and an API key. Initalize only logs the spot id, and
 * the other members come from the base class, so IsReady returns false and the controller's
 * lottery never picks it.
 */
using UnityEngine;

namespace Pririmex
{
    public class AdRewardAdaptorNend : AdRewardAdaptor
    {
        private string spotId;

        private string apiKey;

        public static AdRewardAdaptorNend createInstance(string spotId, string apiKey)
        {
            GameObject game = new GameObject("AdRewardAdaptorNendObject");
            AdRewardAdaptorNend obj = game.AddComponent<AdRewardAdaptorNend>();
            obj.spotId = spotId;
            obj.apiKey = apiKey;
            return obj;
        }

        public override string GetAdName()
        {
            return "Nend";
        }

        public override string GetRemoteConfigKey()
        {
            return "AD_REWARD_WEIGHT_NEND";
        }

        public override void Initalize()
        {
            Debug.Log("[Nend] NewVideoAd spotId = " + spotId);
        }
    }
}
