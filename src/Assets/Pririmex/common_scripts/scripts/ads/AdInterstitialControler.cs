/*
 * Holds a list of interstitial adaptors, sets each one up in Init, and decides on every Show
 * request whether to display the first adaptor's ad. Two counters gate the display: _showCount
 * counts requests and _intervalCount is the threshold, and the ad is shown once the count reaches
 * the threshold. When an adaptor reports CLOSED, the controller raises adInterstitialEvent with
 * the adaptor's name and resets both counters. AddAdaptor calls must come before Init so the new
 * adaptors get their delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Pririmex
{
    [Serializable]
    public class AdInterstitialEvent : UnityEvent<string, string>
    {
    }

    public class AdInterstitialControler : MonoBehaviour
    {
        /// <summary>
        /// Number of Show requests needed before an ad is displayed; it is copied from
        /// _outputInterval.
        /// </summary>
        private int _intervalCount;

        /// <summary>
        /// Show requests counted since the last reset.
        /// </summary>
        private int _showCount;

        private int _outputInterval;

        private List<AdInterstitialAdaptor> adInterstitialAdaptors;

        public AdInterstitialEvent adInterstitialEvent;

        public AdInterstitialControler()
        {
            // The list is created in the constructor, so AddAdaptor works right after
            // AddComponent.
            adInterstitialAdaptors = new List<AdInterstitialAdaptor>();
        }

        public AdInterstitialControler AddAdaptor(AdInterstitialAdaptor adaptor)
        {
            adInterstitialAdaptors.Add(adaptor);
            // Returns this so several adaptors can be added in one chained expression.
            return this;
        }

        public void Init()
        {
            Debug.Log("[AdInterstitialControler] Init Start");
            using (List<AdInterstitialAdaptor>.Enumerator e = adInterstitialAdaptors.GetEnumerator())
            {
                while (e.MoveNext())
                {
                    AdInterstitialAdaptor adaptor = e.Current;
                    // Each adaptor has its own try block, so one failing network does not stop the
                    // rest from being set up.
                    try
                    {
                        adaptor.Initalize();
                        // The delegate captures this iteration's adaptor, so the CLOSED event
                        // names the adaptor that actually closed.
                        adaptor.completeDelegate = delegate (AdInterstitialAdaptor.Result result)
                        {
                            Debug.Log("[AdInterstitial] completeDelegate result = " + result);
                            adInterstitialEvent.Invoke("CLOSED", adaptor.GetAdName());
                            // After a close, the next display again needs the full threshold of
                            // Show calls.
                            _intervalCount = _outputInterval;
                            _showCount = 0;
                        };
                        adaptor.Prepare();
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError(ex);
                    }
                }
            }
            SetInterval();
            // Counting starts at the configured threshold, the same state that a close leaves
            // behind.
            _intervalCount = _outputInterval;
            Debug.Log("[AdInterstitialControler] Init End");
        }

        public void Show()
        {
            // Only the first adaptor in the list is ever shown, and this indexing throws if no
            // adaptor was added.
            AdInterstitialAdaptor adaptor = adInterstitialAdaptors[0];
            Debug.Log("[AdInterstitialControler] Show Start");
            _showCount++;
            Debug.Log("[AdInterstitialControler] ShowCount=" + _showCount);
            Debug.Log("[AdInterstitialControler] IntervalCount=" + _intervalCount);
            // With a threshold of 3, after a reset calls one and two fail this test and call three
            // displays. The count grows until the close callback resets it, so later calls also
            // pass.
            if (_intervalCount <= _showCount)
            {
                SetInterval();
                adaptor.Show();
            }
            Debug.Log("[AdInterstitialControler] Show End " + adaptor.GetType().Name);
        }

        public bool IsReadyAny()
        {
            bool result = false;
            
            // Every adaptor is queried even after one reports ready; the result is true if any of
            // them is.
            foreach (AdInterstitialAdaptor adaptor in adInterstitialAdaptors)
            {
                if (adaptor.IsReady())
                {
                    result = true;
                }
            }
            
            Debug.Log("[AdInterstitialControler] IsReadyAny ret = " + result);
            return result;
        }

        private void SetInterval()
        {
            Debug.Log("[AdInterstitialControler] Set Interval Start");
            Debug.Log("[AdInterstitialControler] Set Interval End");
        }
    }
}
