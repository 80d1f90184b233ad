/*
 * Drives the ad paths through the host. Closing a menu fires the AdMob interstitial, the ad icon
 * slides in, and the house ad loads, shows, and opens its URL from the store button. The AdMob
 * callbacks are raised by hand on the adaptor component found in the scene.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The ads: the interstitial on menu close, the ad icon, and the house ad scene; the icon's reward video is tested with
    // the fever it starts (Issue8), the debug menu's with the debug menu (Issue13).
    public class Issue5Test : GameTest
    {
        const string Icon = "Canvas-main_front/DocumentRoot/BUTTON_adIcon";

        [Fact]
        public void ClosingAMenuShowsAnInterstitial()
        {
            var game = Play(debug: true);
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            // Opening the stock menu brings no interstitial, even after a second; it comes with
            // the back tap that closes the menu.
            Assert.DoesNotContain("InterstitialAd.Show", game.Do("wait 1"));
            Assert.Contains("[AdMob Interstitial (Mediation)] InterstitialAd.Show", game.Do("tap Canvas-stock/DocumentRoot/BUTTON_back"));
            Pririmex.AdInterstitialControler controler = AdInterstitialManager.instance.GetComponent<Pririmex.AdInterstitialControler>();
            Pririmex.AdInterstitialAdaptorAdMob ad = Game.Find("AdInterstitialAdaptorAdMobObject").GetComponent<Pririmex.AdInterstitialAdaptorAdMob>();
            // Raising the loaded handler and then the closed handler turns IsReadyAny true and
            // then false again.
            ad.HandleOnAdLoaded(null, System.EventArgs.Empty);
            Assert.True(controler.IsReadyAny());
            ad.HandleOnAdClosed(null, System.EventArgs.Empty);
            Assert.False(controler.IsReadyAny());
        }

        [Fact]
        public void AdIconSlidesIn()
        {
            var game = Play();
            game.Do("wait 44 0.5");
            // The icon sits at x 400 at 44 seconds and at x 250 three seconds later.
            Assert.Equal(400f, Game.Find(Icon).transform.localPosition.x);
            game.Do("wait 3 0.5");
            Assert.Equal(250f, Game.Find(Icon).transform.localPosition.x);
        }

        [Fact]
        public void HouseAdLoadsThenShowsWithItsParameters()
        {
            var game = Play(debug: true);
            Pririmex.HouseAdController controller = Game.Find("HouseAdController").GetComponent<Pririmex.HouseAdController>();
            controller.LoadAsync("house01", "https://store.example/app");
            game.Do("wait 1");
            // LoadAsync alone leaves the controller invalid; it reports valid only after Show and
            // a further second.
            Assert.False(controller.IsValid());
            controller.Show();
            game.Do("wait 1");
            Assert.True(controller.IsValid());
            Assert.Contains("[Canvas-HouseAd/DocumentRoot/BUTTON_store]", game.Do("screen"));
            Assert.Contains("[OpenURL] https://store.example/app", game.Do("tap Canvas-HouseAd/DocumentRoot/BUTTON_store"));
        }
    }
}
