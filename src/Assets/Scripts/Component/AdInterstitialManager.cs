/*
 * OnAwake registers an AdMob adaptor built from adId with the AdInterstitialControler on the same
 * object and initializes it. Show forwards to that controller.
 */
using UnityEngine;
using Pririmex;

public class AdInterstitialManager : UniqueObject<AdInterstitialManager>
{
    public string adId;

    AdInterstitialControler controler;

    protected override void OnAwake()
    {
        controler = GetComponent<AdInterstitialControler>();
        controler.AddAdaptor(AdInterstitialAdaptorAdMob.createInstance(adId));
        controler.Init();
    }

    public void Show()
    {
        controler.Show();
    }
}
