/*
 * AdMob interstitial adaptor built through createInstance that tracks readiness in isLoaded and
 * reacts to ad lifecycle events. The loaded handler marks it ready. The closed handler clears
 * readiness, reports CLOSED through completeDelegate if one is set, and then runs initialize and
 * prepare again for the next ad. DoInitalize and DoPrepare are empty, so Show only logs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pririmex
{
    public class AdInterstitialAdaptorAdMob : AdInterstitialAdaptor
    {
        private string adId;

        private bool isLoaded;

        private readonly int RYTRY_INTERVAL = 60;

        public static AdInterstitialAdaptorAdMob createInstance(string adId)
        {
            // Every call creates a new GameObject, so each adaptor sits on its own object.
            GameObject game = new GameObject("AdInterstitialAdaptorAdMobObject");
            AdInterstitialAdaptorAdMob obj = game.AddComponent<AdInterstitialAdaptorAdMob>();
            // The id is set after AddComponent returns, so it is not yet set while Awake runs.
            obj.adId = adId;
            return obj;
        }

        public override string GetAdName()
        {
            return "AdMob (Mediation)";
        }

        public override void Initalize()
        {
            Debug.Log("[AdInterstitialAdaptorAdMob] Initalize Start");
            DoInitalize();
            Debug.Log("[AdInterstitialAdaptorAdMob] Initalize End");
        }

        public override bool IsReady()
        {
            return isLoaded;
        }

        public override void Prepare()
        {
            Debug.Log("[AdInterstitialAdaptorAdMob] Prepare Start ");
            DoPrepare();
            Debug.Log("[AdInterstitialAdaptorAdMob] Prepare End");
        }

        public override void Show()
        {
            Debug.Log("[AdInterstitialAdaptorAdMob] Show Start");
            Debug.Log("[AdMob Interstitial (Mediation)] InterstitialAd.Show");
            Debug.Log("[AdInterstitialAdaptorAdMob] Show End");
        }

        private void DoInitalize()
        {
        }

        private void DoPrepare()
        {
        }
        
        /// <summary>
        /// Waits until at least time seconds of wall-clock time have passed, checking once per
        /// frame, then calls DoPrepare. For time = 60, the loop ends on the first frame where the
        /// elapsed whole seconds reach 60.
        /// </summary>
        private IEnumerator LoadAdRetry(int time)
        {
            Debug.Log("[AdInterstitialAdaptorAdMob]Retry Start");

            DateTime startDt = DateTime.Now;
            int nowTime = 0;
            while (time > nowTime)
            {
                // Elapsed time is truncated to whole seconds, so 59.9 seconds still counts as 59.
                nowTime = (int)(DateTime.Now - startDt).TotalSeconds;
                yield return null;
            }
            DoPrepare();

            Debug.Log("[AdInterstitialAdaptorAdMob]Retry End");
        }

        public void HandleOnAdLoaded(object sender, EventArgs args)
        {
            Debug.Log("[AdInterstitialAdaptorAdMob] HandleAdLoaded event received");
            isLoaded = true;
        }

        public void HandleOnAdOpened(object sender, EventArgs args)
        {
            Debug.Log("[AdInterstitialAdaptorAdMob] HandleAdOpened event received");
        }

        public void HandleOnAdClosed(object sender, EventArgs args)
        {
            Debug.Log("[AdInterstitialAdaptorAdMob] HandleAdClosed event received");
            // Readiness is cleared before the callback, so a listener that checks IsReady during
            // it sees false.
            isLoaded = false;
            // The delegate is null until a controller's Init assigns it.
            if (completeDelegate != null)
            {
                completeDelegate(Result.CLOSED);
            }
            // Initialize and prepare run again after each close, so the adaptor can become ready
            // for the next display.
            DoInitalize();
            DoPrepare();
        }

        public void OnAdLeavingApplication(object sender, EventArgs args)
        {
            Debug.Log("[AdInterstitialAdaptorAdMob] HandleAdLeftApplication event received");
        }
    }
}
