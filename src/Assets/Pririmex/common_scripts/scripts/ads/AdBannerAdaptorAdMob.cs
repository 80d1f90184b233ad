/*
 * AdMob banner adaptor whose lifecycle overrides are empty. Readiness comes only from the loaded
 * handler, which sets isLoaded, and the other handlers only log.
 */
using System;
using UnityEngine;

namespace Pririmex
{
    public class AdBannerAdaptorAdMob : AdBannerAdaptor
    {
        private string adId;

        /// <summary>
        /// Starts false and is set to true by HandleOnAdLoaded. Nothing in this class sets it back
        /// to false.
        /// </summary>
        private bool isLoaded;

        public override string GetAdName()
        {
            return "AdMob (Mediation)";
        }

        public override void Initalize()
        {
        }

        public override bool IsReady()
        {
            return isLoaded;
        }

        public override void Prepare()
        {
        }

        public override void Show()
        {
        }

        public override void Hide()
        {
        }

        /// <summary>
        /// Has the EventHandler signature, so it can be subscribed directly to an ad's loaded
        /// event.
        /// </summary>
        public void HandleOnAdLoaded(object sender, EventArgs args)
        {
            Debug.Log("[AdMob Banner (Mediation)] HandleAdLoaded event received");
            isLoaded = true;
        }

        public void HandleOnAdOpened(object sender, EventArgs args)
        {
            Debug.Log("[AdMob Banner (Mediation)] HandleAdOpened event received");
        }

        public void HandleOnAdClosed(object sender, EventArgs args)
        {
            Debug.Log("[AdMob Banner (Mediation)] HandleAdClosed event received");
        }

        public void HandleOnAdLeavingApplication(object sender, EventArgs args)
        {
            Debug.Log("[AdMob Banner (Mediation)] HandleOnAdLeavingApplication event received");
        }
    }
}
