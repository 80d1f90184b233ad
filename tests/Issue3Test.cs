using System;
using System.IO;
using System.Text.Json.Nodes;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The timers (ExecManager), the two sides (BGManager) and the side switch (BgTransitionManager).
    public class Issue3Test : GameTest
    {
        const string Front = "Canvas-main_front/DocumentRoot/";

        // Pretends the game was closed `seconds` ago.
        void Away(double seconds)
        {
            // Rewrites the saved close time to now minus `seconds`. For example, 390 s is
            // 3,900,000,000 ticks at 10,000,000 ticks a second.
            JsonNode json = JsonNode.Parse(File.ReadAllText(prefs));
            json["strings"]["TimeManagertime"] = (DateTime.Now.Ticks - (long)(seconds * TimeSpan.TicksPerSecond)).ToString();
            File.WriteAllText(prefs, json.ToJsonString());
        }

        /// <summary>
        /// Fetches the ExecManager timer on T's single instance.
        /// </summary>
        static ExecManager Timer<T>() where T : UniqueObject<T> => UniqueObject<T>.instance.GetComponent<ExecManager>();

        [Fact]
        public void MonthTurnsAfterAMonthOfPlayAndIsKept()
        {
            var game = Play();
            Assert.Contains("text_month: \"5月\"", game.Do("screen"));
            // A month lasts 180 s of play, so 181 s in half-second steps turns May into June.
            game.Do("wait 181 0.5");
            string screen = game.Do("screen");
            Assert.Contains("text_month: \"6月\"", screen);
            Assert.Contains("image_season <season_summer>", screen);
            game.Do("quit");
            screen = Start().Do("screen");
            Assert.Contains("text_month: \"6月\"", screen);
            Assert.Contains("image_season <season_summer>", screen);
        }

        [Fact]
        public void StartedStockBringsCustomersIsKeptAndEnds()
        {
            var game = Play();
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            game.Do("tap Canvas-stock/DocumentRoot/BUTTON_start01");
            game.Do("wait 25");
            Assert.Equal(2, UniqueObject<customerManager>.instance.customerList.Count);
            game.Do("quit");
            game = Start();
            Assert.Equal(0, UniqueObject<stockManager>.instance.stockID);
            // About 25 s of the stock have run. The range leaves room for the time the restart
            // itself takes.
            Assert.InRange(UniqueObject<stockManager>.instance.GetStockFinishTime(), 150, 156);
            // The achievement window may open on restart. It is dismissed first so it does not sit
            // over the screen.
            if (Game.Find("Canvas-workAchievement").activeSelf) game.Do("tap Canvas-workAchievement/DocumentRoot/BUTTON_receive");
            game.Do("wait 160 0.5");
            Assert.Equal(-1, UniqueObject<stockManager>.instance.stockID);
            Assert.Contains("text_stockTime: \"00:00:00\"", game.Do("screen"));
        }

        [Fact]
        public void BackButtonSwitchesTheSideAndItIsKept()
        {
            var game = Play();
            game.Do("tap " + Front + "BUTTON_back");
            game.Do("wait 1");
            Assert.Equal(BGManager.BG.ROAD, UniqueObject<BGManager>.instance.GetBG());
            // The road side puts the camera at x = 640.
            Assert.Equal(640f, Camera.main.transform.position.x);
            game.Do("quit");
            Start();
            Assert.Equal(BGManager.BG.ROAD, UniqueObject<BGManager>.instance.GetBG());
            Assert.Equal(640f, Camera.main.transform.position.x);
        }

        [Fact]
        public void TimeAwayIsCaughtUpOncePerSpanAndEndsAStock()
        {
            var game = Play();
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            game.Do("tap Canvas-stock/DocumentRoot/BUTTON_start01");
            game.Do("quit");
            // 390 s away is two 180 s months, May to July, plus 30 s carried into July's timer.
            // That span also outlasts the stock, so it ends.
            Away(2 * 180 + 30);
            game = Start();
            Assert.Contains("text_month: \"7月\"", game.Do("screen"));
            Assert.InRange(Timer<seasonManager>().nowParam.time, 29f, 33f);
            Assert.Equal(-1, UniqueObject<stockManager>.instance.stockID);
            Assert.NotEmpty(UniqueObject<customerManager>.instance.customerList);
        }

        [Fact]
        public void OpenMenuStopsTheStock()
        {
            var game = Play();
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            game.Do("tap Canvas-stock/DocumentRoot/BUTTON_start01");
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_facility");
            game.Do("wait 20");
            // An open menu pauses the stock, so no customer comes in 20 s. After closing, one
            // comes within 11 s.
            Assert.Empty(UniqueObject<customerManager>.instance.customerList);
            game.Do("tap Canvas-facility/DocumentRoot/BUTTON_back");
            game.Do("wait 11");
            Assert.Single(UniqueObject<customerManager>.instance.customerList);
        }
    }
}
