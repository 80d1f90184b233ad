using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The lottery (RandomEntry), the gacha box (BoxGacha), the telephone, the price colours, the cat and the debug list.
    public class Issue4Test : GameTest
    {
        Game Begin(bool debug = false)
        {
            File.WriteAllText(prefs, "{\"strings\":{\"viewTutorial\":\"true\"}}");
            return Start(debug);
        }

        static List<int> MonthIds(int month)
        {
            gachaManager gacha = UniqueObject<gachaManager>.instance;
            return Enumerable.Range(0, gacha.GetGachaCount(month)).Select(k => gacha.GetGachaIndex(month, k)).ToList();
        }

        [Fact]
        public void StockedShopGetsCustomers()
        {
            var game = Begin();
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            game.Do("tap Canvas-stock/DocumentRoot/BUTTON_start01");
            game.Do("wait 11");
            Assert.Matches("Canvas-customer/customer\\(Clone\\) <customer\\d\\d>", game.Do("screen"));
        }

        [Fact]
        public void GachaDrawGivesACapsuleOfTheMonth()
        {
            var game = Begin();
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_gacha");
            game.Do("tap Canvas-gacha/DocumentRoot/BUTTON_tap");
            game.Do("wait 6");
            string screen = game.Do("screen");
            Assert.Contains("text_get: \"1 / 11\"", screen);
            int id = int.Parse(Regex.Match(screen, "image_picture <gacha(\\d+)>").Groups[1].Value) - 1;
            Assert.Contains(id, MonthIds(UniqueObject<seasonManager>.instance.month));
        }

        [Fact]
        public void TelephoneRingsAndTappingItOffersWork()
        {
            var game = Begin();
            for (int i = 0; i < 40 && !Game.Find("Game/telephonAnim/BUTTON_telephone").activeSelf; i++) game.Do("wait 30 1");
            game.Do("tap Game/telephonAnim/BUTTON_telephone");
            Assert.Contains("[Canvas-workStart/DocumentRoot/BUTTON_start]", game.Do("screen"));
            Assert.False(Game.Find("Game/telephonAnim/BUTTON_telephone").activeSelf);
        }

        [Fact]
        public void FacilityPricesAreRedWhenTheyCantBePaid()
        {
            var game = Begin();
            const string cost = "Canvas-facility/DocumentRoot/HSCROLL_list/VIEWPORT/CONTENT/NODE_facility(Clone)#{0}/SECTION_coin/TEXT_coinNumber/text_coinNumber";
            Color Price(int n) => Game.Find(string.Format(cost, n)).GetComponent<Text>().color;
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_facility");
            Assert.Equal(new Color(1f, 0f, 0f), Price(1));
            game.Do("tap Canvas-facility/DocumentRoot/BUTTON_back");
            UniqueObject<GameManager>.instance.AddMoney(100);
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_facility");
            Assert.Equal(new Color(1f, 0.5f, 0f), Price(1));
            Assert.Equal(new Color(1f, 0f, 0f), Price(2));
        }

        [Fact]
        public void CatAppears()
        {
            var game = Begin();
            game.Do("wait 6");
            Assert.Matches("Canvas-cat/CatPos\\d\\d/cat <cat_", game.Do("screen"));
        }

        [Fact]
        public void DebugMenuListsItsEighteenFunctions()
        {
            var game = Begin(debug: true);
            game.Do("tap Canvas-Debug/DocumentRoot/BUTTON_debug");
            Assert.Equal(18, Regex.Matches(game.Do("screen"), "\\[Canvas-Debug/DocumentRoot/ScrollView/Viewport/Content/debugFunction\\(Clone\\)#\\d+\\]").Count);
        }

        [Fact]
        public void LotteryDrawsByWeightAndGivesMinusOneWhenEmpty()
        {
            Begin();
            RandomEntry lottery = UniqueObject<RandomEntry>.instance;
            lottery.Init();
            Assert.Equal(-1, lottery.Get());
            lottery.Add(7, 1);
            lottery.Add(8, 3);
            lottery.Add(9, 0);
            Assert.Equal(3, lottery.Count());
            int[] draws = Enumerable.Range(0, 4000).Select(_ => lottery.Get()).ToArray();
            Assert.DoesNotContain(9, draws);
            Assert.InRange(draws.Count(d => d == 7) / 4000f, 0.2f, 0.3f);
            lottery.Init();
            Assert.Equal(0, lottery.Count());
            Assert.Equal(-1, lottery.Get());
        }

        [Fact]
        public void BoxHoldsEachCapsuleByWeightIsKeptAndRefills()
        {
            var game = Begin();
            gachaManager gacha = UniqueObject<gachaManager>.instance;
            List<int> ids = MonthIds(0);
            List<int> expected = ids.SelectMany((id, k) => Enumerable.Repeat(id, gacha.GetGachaWeightInGroup(0, k))).OrderBy(i => i).ToList();
            List<int> drawn = Enumerable.Range(0, 100).Select(_ => gacha.GetGacha(0)).ToList();
            game.Do("quit");
            Start().Do("wait 0.1");
            gacha = UniqueObject<gachaManager>.instance;
            drawn.AddRange(Enumerable.Range(0, expected.Count - 100).Select(_ => gacha.GetGacha(0)));
            Assert.Equal(expected, drawn.OrderBy(i => i).ToList());
            Assert.Contains(gacha.GetGacha(0), ids);
        }
    }
}
