/*
 * Tests the stock run, facility purchases and the strategy list through taps. It checks money,
 * shown objects, price text colours, list scroll positions, and the coin gain per month. Helpers
 * build row paths into the facility and strategy lists and read a price text's colour, which is
 * compared with the colours from TemplateFontReference. Play's seed sets the starting money, and
 * the expected figures follow from the prices charged.
 */
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class Issue9Test : GameTest
    {
        const string Stock = "Canvas-stock/DocumentRoot/", Fac = "Canvas-facility/DocumentRoot/";
        const string FacRow = Fac + "HSCROLL_list/VIEWPORT/CONTENT/NODE_facility(Clone)#";
        const string StratRow = "Canvas-strategy/DocumentRoot/VSCROLL_list/VIEWPORT/CONTENT/NODE_strategy(Clone)#";

        static bool Shown(string path) => Game.Find(path).activeInHierarchy;
        static int Money => UniqueObject<GameManager>.instance.GetMoney();
        static Color Font(TemplateFontParameter.ColorType type) => UniqueObject<TemplateFontReference>.instance.GetFontColor(type);
        /// <summary>
        /// The price text sits under SECTION_coin in facility rows and under TEXT_listCaption in
        /// strategy rows, hence the two separate readers.
        /// </summary>
        static Color FacPrice(int row) => Game.Find(FacRow + row + "/SECTION_coin/TEXT_coinNumber/text_coinNumber").GetComponent<Text>().color;
        static Color StratPrice(int row) => Game.Find(StratRow + row + "/TEXT_listCaption/TEXT_coinNumber/text_coinNumber").GetComponent<Text>().color;

        [Fact]
        public void StartStockCountsDownBringsCustomersClosesAndIsMarked()
        {
            var game = Play("\"money\":50");
            workManager works = UniqueObject<workManager>.instance;
            // A PLAY_STOCK work with target -1 and max 2 is added so the start can be seen to
            // count it: its now becomes 1.
            works.workList.Add(new workManager.WORKINFO { ID = 7, type = "PLAY_STOCK", target = -1, max = 2 });
            int entries = 0;
            // Each invoke of exec on the stock manager's ExecManager bumps entries; five in 50
            // seconds is one every ten seconds.
            UniqueObject<stockManager>.instance.GetComponent<ExecManager>().exec.AddListener(() => entries++);
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            game.Do("tap " + Stock + "BUTTON_start01");
            Assert.False(Shown("Canvas-stock"));
            Assert.Equal(1, works.workList.Find(w => w.ID == 7).now);
            // The run shows 00:02:59 right after the start. After 50 seconds it shows 00:02:09,
            // with the slider at 129.9, about 180 − 50 = 130 seconds left.
            Assert.Contains("text_stockTime: \"00:02:59\"", game.Do("screen"));
            Image shelf = Game.Find("Canvas-stockShelf/SECTION_shelf00/IMAGE_stock01").GetComponent<Image>();
            Assert.True(shelf.gameObject.activeInHierarchy && shelf.color.a == 1f);

            game.Do("wait 50 0.5");
            Assert.Equal(5, entries);
            string screen = game.Do("screen");
            Assert.Contains("HSLIDER_stock slider 129.9", screen);
            Assert.Contains("text_stockTime: \"00:02:09\"", screen);
            // The shelf image has faded below full alpha by this point in the run.
            Assert.True(shelf.color.a < 1f);
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            // Reopening the stock menu during the run shows the first execute section and hides
            // the second.
            Assert.True(Shown(Stock + "SECTION_execute01"));
            Assert.False(Shown(Stock + "SECTION_execute02"));
        }

        [Fact]
        public void BuildFacilityTakesCostShowsItRaisesCapAndStaysAfterRestart()
        {
            var game = Play("\"money\":2000");
            facilityManager facilities = UniqueObject<facilityManager>.instance;
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_facility");
            Assert.Contains("text_captionList: \"駄菓子だな\"", game.Do("screen"));
            // Row 1 costs 100, taking money from 2000 to 1900.
            game.Do("tap " + FacRow + "1/BUTTON_buy");
            Assert.Equal(1900, Money);
            Assert.False(Shown("Canvas-facility"));
            // Buying closes the menu, shows facility01, keeps the SHOP background and raises the
            // customer add to 1.
            Assert.True(Shown("Game/FACILITY/facility01"));
            Assert.Equal(BGManager.BG.SHOP, UniqueObject<BGManager>.instance.GetBG());
            Assert.Contains("IMAGE_facility <information_facility>", game.Do("screen"));
            Assert.Equal(1, facilities.GetCustomerAdd());

            foreach (string row in new[] { "11", "12" })
            {
                game.Do("tap Canvas-global/DocumentRoot/BUTTON_facility");
                // warpEtc scrolls the list so rows 11 and 12 can be reached; the one-second wait
                // lets the scroll finish before the tap.
                game.Do("tap " + Fac + "SECTION_warp/BUTTON_warpEtc");
                game.Do("wait 1");
                game.Do("tap " + FacRow + row + "/BUTTON_buy");
            }
            // The two purchases cost 150 and 800, leaving 1900 − 950 = 950.
            Assert.Equal(1900 - 150 - 800, Money);
            Assert.Equal(BGManager.BG.ROAD, UniqueObject<BGManager>.instance.GetBG());
            Assert.True(Shown("Game/FACILITY/bench01"));
            // The two later purchases add 3 to the 1 from row 1.
            Assert.Equal(1 + 2 + 1, facilities.GetCustomerAdd());
            // AddCustomerWeight gives 12 for argument 5 and 0 for argument 1.
            Assert.Equal(4 + 8, facilities.AddCustomerWeight(5));
            Assert.Equal(0, facilities.AddCustomerWeight(1));
            game.Do("quit");
            // After a restart, facility 11 is still owned and facility01 is still shown.
            Start().Do("wait 1");
            Assert.True(UniqueObject<facilityManager>.instance.HasFacility(11));
            Assert.True(Shown("Game/FACILITY/facility01"));
        }

        [Fact]
        public void FacilityLockAndPriceColoursFollowNeedsAndMoney()
        {
            var game = Play("\"money\":250");
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_facility");
            Assert.False(Shown(FacRow + "1/SECTION_lock"));
            Assert.True(Shown(FacRow + "1/BUTTON_buy"));
            // With 250 money, row 1's price is orange and row 2's is red, and row 2 is locked and
            // grayed out.
            Assert.Equal(Font(TemplateFontParameter.ColorType.Orange), FacPrice(1));
            // The show output for row 2's lock panel contains the row 1 caption.
            Assert.Contains("駄菓子だな", game.Do("show " + FacRow + "2/SECTION_lock"));
            Assert.True(Shown(FacRow + "2/SECTION_lock"));
            Assert.True(Shown(FacRow + "2/IMAGE_ButtonGrayOut"));
            Assert.Equal(Font(TemplateFontParameter.ColorType.Red), FacPrice(2));

            // After row 1 is bought, the lock moves on to row 3. Row 1 shows as bought and keeps
            // its orange price, and row 6's price is red.
            game.Do("tap " + FacRow + "1/BUTTON_buy");
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_facility");
            Assert.False(Shown(FacRow + "2/SECTION_lock"));
            Assert.True(Shown(FacRow + "3/SECTION_lock"));
            Assert.True(Shown(FacRow + "1/IMAGE_bought"));
            Assert.Equal(Font(TemplateFontParameter.ColorType.Orange), FacPrice(1));
            Assert.Equal(Font(TemplateFontParameter.ColorType.Red), FacPrice(6));

            game.Do("tap Canvas-facility/DocumentRoot/BUTTON_back");
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            game.Do("tap " + Stock + "BUTTON_strategy");
            Assert.Equal(Font(TemplateFontParameter.ColorType.Orange), StratPrice(1));
            Assert.Equal(Font(TemplateFontParameter.ColorType.Red), StratPrice(2));
            // With 150 left, row 6 shows BUTTON_nomoney and hides BUTTON_start.
            Assert.True(Shown(StratRow + "6/BUTTON_nomoney"));
            Assert.False(Shown(StratRow + "6/BUTTON_start"));
        }

        [Fact]
        public void ArrowsAndJumpButtonsScrollTheList()
        {
            var game = Play("\"money\":50");
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_facility");
            Transform content = Game.Find(Fac + "HSCROLL_list/VIEWPORT/CONTENT").transform;
            game.Do("tap " + Fac + "BUTTON_arrowLeft");
            game.Do("wait 1");
            // The list opens at x -307.5, and one right arrow moves it to -516.5, so one step is
            // 209 units.
            Assert.Equal(-307.5f, content.localPosition.x);
            game.Do("tap " + Fac + "BUTTON_arrowRight");
            game.Do("wait 1");
            Assert.Equal(-516.5f, content.localPosition.x);
            game.Do("tap " + Fac + "BUTTON_arrowLeft");
            game.Do("wait 1");
            Assert.Equal(-307.5f, content.localPosition.x);
            game.Do("tap " + Fac + "SECTION_warp/BUTTON_warpEtc");
            game.Do("wait 1");
            // warpEtc lands ten steps in: -(2090 + 307.5) = -2397.5.
            Assert.Equal(-(209f * 10 + 307.5f), content.localPosition.x);
            for (int i = 0; i < 4; i++) { game.Do("tap " + Fac + "BUTTON_arrowRight"); game.Do("wait 1"); }
            // Four right taps from ten steps end at twelve steps, -2815.5, so the scroll stops at
            // the list's end.
            Assert.Equal(-(209f * 12 + 307.5f), content.localPosition.x);
            game.Do("tap " + Fac + "SECTION_warp/BUTTON_warpToy");
            game.Do("wait 1");
            // warpToy lands five steps in: -(1045 + 307.5) = -1352.5.
            Assert.Equal(-(209f * 5 + 307.5f), content.localPosition.x);
        }

        [Fact]
        public void ChooseStrategyTakesCostMarksItAndRaisesCoinsAndCustomers()
        {
            var game = Play("\"money\":1500");
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            game.Do("tap " + Stock + "BUTTON_strategy");
            string screen = game.Do("screen");
            Assert.Contains("text_listCaption: \"春の大売り出し\"", screen);
            Assert.Contains("春の売り上げとお客さんがふえる。", screen);
            // Row 6 carries the recommend mark and row 7 does not. Before any choice, row 1 shows
            // BUTTON_execute.
            Assert.True(Shown(StratRow + "6/IMAGE_recommend/image_recommend"));
            Assert.False(Shown(StratRow + "7/IMAGE_recommend/image_recommend"));
            Assert.True(Shown(StratRow + "1/BUTTON_execute"));

            // Row 6 costs 1000, taking money from 1500 to 500, and sets strategyID 5, one below
            // its row number.
            game.Do("tap " + StratRow + "6/BUTTON_start");
            Assert.Equal(500, Money);
            Assert.False(Shown("Canvas-strategy"));
            Assert.Equal(5, UniqueObject<strategyManager>.instance.strategyID);
            screen = game.Do("screen");
            Assert.Contains("text_strategy: \"春の大売り出し\"", screen);
            Assert.Contains("image_strategy <strategy06>", screen);
            Assert.Contains("text_coinNumber: \"500\"", screen);
            game.Do("tap " + Stock + "BUTTON_strategy");
            Assert.True(Shown(StratRow + "6/BUTTON_execute"));
            Assert.False(Shown(StratRow + "1/BUTTON_execute"));

            // With strategy 5 in effect, one coin adds 13, taking money from 500 to 513.
            UniqueObject<GameManager>.instance.AddMoneyFromCoin();
            Assert.Equal(513, Money);
        }

        [Fact]
        public void RevenueRateAndCustomerWeightFollowTheMonth()
        {
            Play("\"money\":0");
            strategyManager strategy = UniqueObject<strategyManager>.instance;
            seasonManager season = UniqueObject<seasonManager>.instance;
            // StartStrategy(5) is called directly, so no money is spent. Each month sets
            // season.month before one coin is added.
            strategy.StartStrategy(5);
            int[] expected = { 11, 11, 13, 13, 13, 11, 11, 11, 11, 11, 11, 11 };
            for (int month = 0; month < 12; month++)
            {
                season.month = month;
                int before = Money;
                UniqueObject<GameManager>.instance.AddMoneyFromCoin();
                Assert.Equal(expected[month], Money - before);
                // Months 2 to 4 give 13 per coin and a weight of 30 for argument 2; the other
                // months give 11 and a weight of 0.
                Assert.Equal(month >= 2 && month <= 4 ? 30 : 0, strategy.GetCustomerAddWeight(2));
                Assert.Equal(0, strategy.GetCustomerAddWeight(0));
            }
            strategy.StartStrategy(0);
            int start = Money;
            UniqueObject<GameManager>.instance.AddMoneyFromCoin();
            // Strategy 0 gives the plain 10 per coin.
            Assert.Equal(10, Money - start);
        }
    }
}
