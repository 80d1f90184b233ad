using System.IO;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The ads: the interstitial on menu close, the ad window's reward video, and the house ad scene.
    public class Issue5Test : GameTest
    {
        const string Icon = "Canvas-main_front/DocumentRoot/BUTTON_adIcon";

        [Fact]
        public void ClosingAMenuShowsAnInterstitial()
        {
            var game = Play(debug: true);
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            Assert.DoesNotContain("InterstitialAd.Show", game.Do("wait 1"));
            Assert.Contains("[AdMob Interstitial (Mediation)] InterstitialAd.Show", game.Do("tap Canvas-stock/DocumentRoot/BUTTON_back"));
        }

        [Fact]
        public void AdIconSlidesInAndItsVideoStartsANormalFever()
        {
            var game = Play();
            game.Do("wait 44 0.5");
            Assert.Equal(400f, Game.Find(Icon).transform.localPosition.x);
            game.Do("wait 3 0.5");
            Assert.Equal(250f, Game.Find(Icon).transform.localPosition.x);
            game.Do("tap " + Icon);
            Assert.Contains("[Canvas-windowAd/DocumentRoot/BUTTON_watch]", game.Do("screen"));
            game.Do("tap Canvas-windowAd/DocumentRoot/BUTTON_watch");
            Assert.Equal(GameManager.FEVERMODE.NORMAL, UniqueObject<GameManager>.instance.feverMode);
            Assert.False(Game.Find("Canvas-windowAd").activeSelf);
            Assert.Contains("Canvas-fever/DocumentRoot/TEXT_fever01: \"FEVER\"", game.Do("screen"));
        }

        [Fact]
        public void DebugRewardVideoStartsANormalFeverThroughAdRewardManager()
        {
            var game = Play(debug: true);
            game.Do("tap Canvas-Debug/DocumentRoot/BUTTON_debug");
            Assert.Contains("動画再生", Game.Find("Canvas-Debug/DocumentRoot/ScrollView/Viewport/Content/debugFunction(Clone)#13").GetComponentInChildren<Text>().text);
            string said = game.Do("tap Canvas-Debug/DocumentRoot/ScrollView/Viewport/Content/debugFunction(Clone)#13");
            Assert.Contains("[AdReward] completeDelegate key = AD_REWARD_WEIGHT_APPLOVIN result = REWARDED", said);
            Assert.Equal(GameManager.FEVERMODE.NORMAL, UniqueObject<GameManager>.instance.feverMode);
        }

        [Fact]
        public void HouseAdLoadsThenShowsWithItsParameters()
        {
            var game = Play(debug: true);
            Pririmex.HouseAdController controller = Game.Find("HouseAdController").GetComponent<Pririmex.HouseAdController>();
            controller.LoadAsync("house01", "https://store.example/app");
            game.Do("wait 1");
            Assert.False(controller.IsValid());
            controller.Show();
            string said = game.Do("wait 1");
            Assert.Contains("HouseAd setParam adId = house01 storeUrl = https://store.example/app", said);
            Assert.True(controller.IsValid());
            Assert.Contains("https://store.example/app", game.Do("tap Canvas-HouseAd/DocumentRoot/BUTTON_store"));
        }
    }
}
