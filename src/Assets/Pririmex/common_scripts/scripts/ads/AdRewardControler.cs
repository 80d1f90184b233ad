/*
 * Manages a list of rewarded-ad adaptors. Init initializes each one, wires its completeDelegate to
 * raise adRewardEvent with the adaptor's name, and prepares it. Show draws one ready adaptor by
 * weighted lottery and shows it. Adaptors are told apart by their remote-config key, which links
 * the lottery result back to an adaptor, so keys must be unique and non-null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Pririmex
{
    [Serializable]
    public class AdRewardEvent : UnityEvent<string, string>
    {
    }

    public class AdRewardControler : MonoBehaviour
    {
        private List<AdRewardAdaptor> adRewardAdaptors;

        public AdRewardEvent adRewardEvent;

        /// <summary>
        /// The list is created in the constructor, so AddAdaptor works right after AddComponent.
        /// </summary>
        public AdRewardControler()
        {
            adRewardAdaptors = new List<AdRewardAdaptor>();
        }

        public AdRewardControler AddAdaptor(AdRewardAdaptor adaptor)
        {
            adRewardAdaptors.Add(adaptor);
            // Returns this so several adaptors can be added in one chained expression.
            return this;
        }

        public void Init()
        {
            Debug.Log("[AdRewardControler] Init Start");
            using (List<AdRewardAdaptor>.Enumerator e = adRewardAdaptors.GetEnumerator())
            {
                while (e.MoveNext())
                {
                    AdRewardAdaptor adaptor = e.Current;
                    // Each adaptor has its own try block, so one network's failure does not block
                    // setup of the rest.
                    try
                    {
                        adaptor.Initalize();
                        string key = adaptor.GetRemoteConfigKey();
                        // The delegate captures this iteration's adaptor and key, so the event
                        // names the network that paid out.
                        adaptor.completeDelegate = delegate (AdRewardAdaptor.Result result)
                        {
                            Debug.Log("[AdReward] completeDelegate key = " + key + " result = " + result);
                            // The first argument is always "REWARDED"; the second is the adaptor
                            // name, such as "AppLovin".
                            adRewardEvent.Invoke("REWARDED", adaptor.GetAdName());
                        };
                        adaptor.Prepare();
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError(ex);
                    }
                }
            }
            Debug.Log("[AdRewardControler] Init End");
        }

        /// <summary>
        /// Callers should check IsReadyAny first, because the lottery relies on at least one ready
        /// adaptor.
        /// </summary>
        public void Show()
        {
            Debug.Log("[AdRewardControler] Show Start");
            AdRewardAdaptor adaptor = doLot();
            adaptor.Show();
            Debug.Log("[AdRewardControler] Show End " + adaptor.GetType().Name);
        }

        public bool IsReadyAny()
        {
            bool result = false;
            
            // Every adaptor is queried even after one reports ready; the result is true if any of
            // them is.
            foreach (AdRewardAdaptor adaptor in adRewardAdaptors)
            {
                if (adaptor.IsReady())
                {
                    result = true;
                }
            }
            
            Debug.Log("[AdRewardControler] IsReadyAny ret = " + result);
            return result;
        }

        /// <summary>
        /// Gives each ready adaptor a weight, picks a random number below the total, and returns
        /// the adaptor whose range holds that number.
        /// </summary>
        private AdRewardAdaptor doLot()
        {
            Dictionary<string, int> adRewardWeights = new Dictionary<string, int>();
            int sum = 0;
            foreach (AdRewardAdaptor adaptor in adRewardAdaptors)
            {
                string key = adaptor.GetRemoteConfigKey();
                // Every adaptor gets weight 1, so the draw is even across ready adaptors.
                int weight = 1;
                if (adaptor.IsReady() && weight > 0)
                {
                    // Dictionary.Add throws on a repeated key, so two ready adaptors with the same
                    // key would stop the draw.
                    adRewardWeights.Add(key, weight);
                    sum += weight;
                }
            }
            Debug.Log("lot sum = " + sum + " count = " + adRewardAdaptors.Count);
            // The clock ticks are cast to int, which keeps only their low 32 bits for the seed.
            System.Random r = new System.Random((int)DateTime.Now.Ticks);
            // Next(sum) returns a value from 0 to sum - 1; with sum 0 it returns 0.
            int test = r.Next(sum);
            Debug.Log("doLot result = " + test);
            int number = 0;
            string hit = null;
            // Each key owns the half-open range from number up to number + weight. With two ready
            // adaptors of weight 1 and test = 1, the first key covers [0,1) and misses, and the
            // second covers [1,2) and is hit.
            foreach (string key in adRewardWeights.Keys)
            {
                int weight = adRewardWeights[key];
                int after = number + weight;
                if (number <= test && test < after)
                {
                    hit = key;
                    break;
                }
                number = after;
            }
            // If no adaptor was ready, hit is still null and this dictionary lookup throws.
            Debug.Log("doLot hit = " + hit + " rate is " + adRewardWeights[hit] + "/" + sum);
            // Find returns the first adaptor whose key equals the hit key, so the chosen entry
            // maps back to its adaptor.
            AdRewardAdaptor hitAds = adRewardAdaptors.Find(entry =>
            {
                if (entry.GetRemoteConfigKey().Equals(hit))
                {
                    return true;
                }
                return false;
            });
            return hitAds;
        }
    }
}
