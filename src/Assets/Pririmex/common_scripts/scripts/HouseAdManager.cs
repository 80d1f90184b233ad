/*
 * Keeps the store URL from the last setParam call, logging both arguments, and OnClick opens that
 * URL with Application.OpenURL.
 */
using UnityEngine;

namespace Pririmex.Ads
{
    public class HouseAdManager : MonoBehaviour
    {
        private string _storeUrl;

        public void setParam(string adId, string storeUrl)
        {
            Debug.Log("HouseAd setParam adId = " + adId + " storeUrl = " + storeUrl);
            _storeUrl = storeUrl;
        }

        public void OnClick()
        {
            Application.OpenURL(_storeUrl);
        }
    }
}
