/*
 * Drives the shop floor with taps and waits, then checks the results held in the managers. It
 * covers customers arriving and leaving, coins and goods dropping and landing as money, the cat's
 * visits and payouts, fever and ultra fever with their music, toasts held back while a menu is
 * open, and menu icons that swap menus. Small helpers count named children of a canvas, read money
 * and the customer manager, and pick out the one loud BGM source. Several checks seed save values
 * through Play's strings and rely on the fixed timings and amounts those values produce.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The shop floor: customers, coins, goods, the cat, fever, toasts, the menu icons.
    public class Issue8Test : GameTest
    {
        const string Icons = "Canvas-global/DocumentRoot/";
        const string Customers = "Canvas-customer/customer(Clone)";

        /// <summary>
        /// Counts only direct children of the canvas whose name matches exactly. Game.Find runs
        /// again for each child index.
        /// </summary>
        static int Count(string canvas, string name) => Enumerable.Range(0, Game.Find(canvas).transform.childCount)
            .Count(i => Game.Find(canvas).transform.GetChild(i).name == name);
        static int Money => UniqueObject<GameManager>.instance.GetMoney();
        static customerManager Customer => UniqueObject<customerManager>.instance;
        static bool Shown(string path) => Game.Find(path).activeInHierarchy;
        /// <summary>
        /// Returns the clip name of the one BGM source that is playing above half volume. Single
        /// throws when no source qualifies or when more than one does.
        /// </summary>
        static string Bgm() => UniqueObject<SoundManager>.instance.sourceBGM.Where(s => s.isPlaying && s.volume > 0.5f).Select(s => s.clip.name).Single();
        // Adds a customer and taps it (the newest one).
        static void EntryAndTap(Game game)
        {
            Customer.Entry();
            // Using childCount as the # index picks the last child. That is the customer just
            // added, provided the index counts from 1 and Entry appends at the end.
            game.Do("tap " + Customers + "#" + Game.Find("Canvas-customer").transform.childCount);
        }

        [Fact]
        public void CustomersComeFromTheStockWalkInWanderAndLeaveWhenTapped()
        {
            Game game = Play();
            game.Do("tap " + Icons + "BUTTON_stock");
            game.Do("tap Canvas-stock/DocumentRoot/BUTTON_start01");
            // Polls in 0.1-second steps, for up to 15 seconds, until the started stock brings in a
            // customer.
            for (int i = 0; i < 150 && Game.Find(Customers) == null; i++) game.Do("wait 0.1");
            GameObject go = Game.Find(Customers);
            customer c = go.GetComponent<customer>();
            Assert.Contains(go, Customer.customerList);
            Vector3 entry = go.transform.position;
            // Waits up to 30 seconds for the walk-in to finish and the MOVE state to begin.
            for (int i = 0; i < 30 && c.moveState != customerManager.MOVE_STATE.MOVE; i++) game.Do("wait 1");
            Assert.Equal(customerManager.MOVE_STATE.MOVE, c.moveState);
            Assert.NotEqual(entry, go.transform.position);
            Vector3 at = go.transform.position;
            // Waits up to 20 more seconds for a second change of position, which shows the
            // customer wandering after the walk-in.
            for (int i = 0; i < 20 && go.transform.position == at; i++) game.Do("wait 1");
            Assert.NotEqual(at, go.transform.position);

            game.Do("tap " + Customers);
            // The tap switches the customer to GO_OUT and removes it from customerList at once.
            // The object itself remains until its exit ends within the next ten seconds.
            Assert.Equal(customerManager.MOVE_STATE.GO_OUT, c.moveState);
            Assert.DoesNotContain(go, Customer.customerList);
            game.Do("wait 10 0.1");
            // Unity's overloaded == treats a destroyed object as null, so this comparison detects
            // destruction.
            Assert.True(go == null);
        }

        [Fact]
        public void TappingACustomerDropsCoinsThatLandAsMoneyAndTheAutosaveCreditsFlyingOnes()
        {
            Game game = Play();
            Customer.Entry();
            int id = Game.Find(Customers).GetComponent<customer>().id;
            // The coin count is read before the tap so that the spawned coin objects can be
            // matched exactly.
            int n = Customer.GetCreateCoinNum(id);
            game.Do("tap " + Customers);
            Assert.Equal(n, Count("Canvas-coin", "coin(Clone)"));
            Assert.True(UniqueObject<bookManager>.instance.isGet[id]);
            Assert.Contains("IMAGE_customer <information_customer>", game.Do("screen"));
            // Money is still the starting 50 right after the tap, because coins pay when they
            // land.
            Assert.Equal(50, Money);
            game.Do("wait 5");
            // Each landed coin adds 10: with n = 3 money becomes 50 + 30 = 80, and the coin
            // counter text shows the same figure.
            Assert.Equal(50 + 10 * n, Money);
            Assert.Contains("text_coinNumber: \"" + (50 + 10 * n) + "\"", game.Do("screen"));
            Assert.Equal(0, Count("Canvas-coin", "coin(Clone)"));

            Customer.Entry();
            int n2 = Customer.GetCreateCoinNum(Game.Find(Customers).GetComponent<customer>().id);
            game.Do("tap " + Customers);
            // Pausing while coins are still flying already credits them: money includes n2 during
            // the pause, and after resume no coin objects remain.
            game.Do("pause");
            Assert.Equal(50 + 10 * (n + n2), Money);
            game.Do("resume");
            Assert.Equal(0, Count("Canvas-coin", "coin(Clone)"));
        }

        [Fact]
        public void TheThirdTapDropsAGoodsItemIntoTheBookWithItsToast()
        {
            Game game = Play();
            bookManager book = UniqueObject<bookManager>.instance;
            EntryAndTap(game);
            EntryAndTap(game);
            Assert.Equal(0, Count("Canvas-coin", "goods(Clone)"));
            // The first two taps drop no goods and the third drops one, matching the first
            // threshold of 3 seen in the goods threshold check below.
            EntryAndTap(game);
            Assert.Equal(1, Count("Canvas-coin", "goods(Clone)"));
            Vector3 far = new Vector3(1000, 1000, 0);
            // The Bezier control point lies about 250 units from the target passed in: its
            // distance from far must fall between 249 and 251.
            Assert.InRange(Vector3.Distance(far, Game.Find("Canvas-coin/goods(Clone)").GetComponent<GoodsMove>().CalcBezierControllPos(far)), 249f, 251f);
            // Goods entries follow the CUSTOMERMAX customer entries in isGet, and exactly one of
            // the GOODSMAX goods entries is set.
            Assert.Equal(1, Enumerable.Range(0, bookManager.GOODSMAX).Count(i => book.isGet[bookManager.CUSTOMERMAX + i]));
            Assert.Contains("IMAGE_goods <information_goods>", game.Do("screen"));
            game.Do("wait 5");
            Assert.Equal(0, Count("Canvas-coin", "goods(Clone)"));
        }

        [Fact]
        public void TheCatComesAfterFiveSecondsDropsGachaCoinsWhenTappedAndComesBackAMinuteLater()
        {
            Game game = Play();
            catManager cat = UniqueObject<catManager>.instance;
            game.Do("wait 4.5");
            // No cat spot is active at 4.5 seconds, and one is by 5.5 seconds.
            Assert.DoesNotContain(cat.info, i => i.position.activeInHierarchy);
            game.Do("wait 1");
            int spot = System.Array.FindIndex(cat.info, i => i.position.activeInHierarchy);
            Assert.InRange(spot, 0, 4);
            Image image = cat.info[spot].position.GetComponent<Image>();
            HashSet<string> frames = new HashSet<string>();
            // Sampling the sprite every 0.1 second for two seconds must find more than one frame
            // name, so the waiting cat animates.
            for (int i = 0; i < 20; i++) { game.Do("wait 0.1"); frames.Add(image.sprite.name); }
            Assert.True(frames.Count > 1);

            // The spot index is padded to two digits to build the CatPos name; for example, spot 3
            // gives CatPos03.
            game.Do("tap Canvas-cat/CatPos" + spot.ToString("D2") + "/cat");
            int n = Count("Canvas-coin", "gachaCoin(Clone)");
            Assert.InRange(n, 3, 5);
            Assert.Equal("cat_jump", image.sprite.name);
            game.Do("wait 5");
            // Gacha coins start at 5 here; with n = 4 the total becomes 9, and the counter text
            // shows the same figure.
            Assert.Equal(5 + n, UniqueObject<GameManager>.instance.GetGachaCoin());
            Assert.Contains("text_gachaCoinNumber: \"" + (5 + n) + "\"", game.Do("screen"));
            // After the payout the cat image stays active but fully transparent.
            Assert.Equal(0f, image.color.a);
            // 59 seconds after the tap, no spot shows a visible cat. By 61 seconds one is fully
            // opaque again.
            game.Do("wait 54 0.5");
            Assert.DoesNotContain(cat.info, i => i.position.activeInHierarchy && i.position.GetComponent<Image>().color.a > 0);
            game.Do("wait 2 0.5");
            Assert.Contains(cat.info, i => i.position.activeInHierarchy && i.position.GetComponent<Image>().color.a == 1f);
        }

        [Fact]
        public void FeverFromTheAdAndUltraFeverFromARainbowBallBringCustomersThenEnd()
        {
            Game game = Play();
            const string gauge = "Canvas-fever/DocumentRoot/IMAGE_gauge/image_gauge";
            Assert.Equal("SPRING", Bgm());
            game.Do("wait 47 0.5");
            // The event is delivered by method name through SendMessage on the adaptor object, and
            // the next check shows no fever started from it.
            Game.Find("AdRewardAdaptorAppLovinObject").SendMessage("onAppLovinEventReceived", "HIDDENREWARDED"); // closed before the reward
            Assert.False(GameManager.instance.isFeverNow());
            game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_adIcon");
            game.Do("tap Canvas-windowAd/DocumentRoot/BUTTON_watch");
            Assert.Contains("TEXT_fever01: \"FEVER\"", game.Do("screen"));
            Assert.Equal("FEVER", Bgm());
            game.Do("wait 9");
            // Nine seconds in, four customers are present and the gauge fill is near 0.3, which
            // matches 9 of about 30 seconds. Fever is over by 30.5 seconds.
            Assert.Equal(4, Customer.customerList.Count);
            Assert.InRange(Game.Find(gauge).GetComponent<Image>().fillAmount, 0.28f, 0.32f);
            game.Do("wait 21.5");
            Assert.False(Shown("Canvas-fever"));
            Assert.Equal("SPRING", Bgm());
            // Once fever ends, the customer count holds steady for ten seconds, so the extra
            // arrivals stop with it.
            int after = Customer.customerList.Count;
            game.Do("wait 10");
            Assert.Equal(after, Customer.customerList.Count);

            game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_rainbowBall");
            game.Do("tap Canvas-rainbowBall/DocumentRoot/SECTION_list02/BUTTON_use01");
            Assert.Contains("TEXT_fever02: \"ULTRA\"", game.Do("screen"));
            Assert.Equal("FEVER", Bgm());
            // Ultra fever is still shown at 59 seconds and gone by 60.5, with the music back to
            // SPRING.
            game.Do("wait 59");
            Assert.True(Shown("Canvas-fever"));
            game.Do("wait 1.5");
            Assert.False(Shown("Canvas-fever"));
            Assert.Equal("SPRING", Bgm());
        }

        [Fact]
        public void AToastWaitsForTheOpenMenuThenShowsForTwoSecondsAndTheBookIconGetsItsNewMark()
        {
            Game game = Play();
            const string toast = "Canvas-information/DocumentRoot/IMAGE_customer";
            game.Do("tap " + Icons + "BUTTON_stock");
            // A book entry added while the stock menu is open sets the book icon's new mark within
            // a second but holds the toast back.
            UniqueObject<bookManager>.instance.Add(bookManager.CATEGORY.CUSTOMER, 3);
            game.Do("wait 1");
            Assert.True(Shown(Icons + "BUTTON_book/IMAGE_new"));
            Assert.False(Shown(toast));
            // Tapping the stock icon again closes the menu, and the waiting toast appears at once.
            game.Do("tap " + Icons + "BUTTON_stock");
            Assert.True(Shown(toast));
            // The toast is still visible at 2.8 seconds and gone by 3.2.
            game.Do("wait 2.8");
            Assert.True(Shown(toast));
            game.Do("wait 0.4");
            Assert.False(Shown(toast));
        }

        [Fact]
        public void AMenuIconOpensItsMenuClosesTheOtherWithAnInterstitialAndCountsForItsWork()
        {
            // The seed holds one work entry with ID 9, index 8, progress 0, target 1 and max 1,
            // not yet finished or received. Opening the facility menu finishes it, as the isFinish
            // check shows.
            Game game = Play("\"workList\":1,\"workList0ID\":9,\"workList0index\":8,\"workList0now\":0,\"workList0target\":1,\"workList0rewardValue\":63,\"workList0max\":1",
                ",\"workList0isFinish\":\"False\",\"workList0isReceive\":\"False\"", true);
            workManager work = UniqueObject<workManager>.instance;
            // Opening a menu from nothing shows no interstitial. Switching straight to another
            // menu shows one and closes the first menu.
            Assert.DoesNotContain("Show Start", game.Do("tap " + Icons + "BUTTON_facility"));
            Assert.True(Shown("Canvas-facility"));
            Assert.True(work.workList[0].isFinish);
            Assert.Contains("[AdInterstitialControler] Show Start", game.Do("tap " + Icons + "BUTTON_stock"));
            Assert.False(Shown("Canvas-facility"));
            Assert.True(Shown("Canvas-stock"));
            // Tapping the icon of the menu that is already open closes it.
            game.Do("tap " + Icons + "BUTTON_stock");
            Assert.False(Shown("Canvas-stock"));
        }

        [Fact]
        public void CustomersAreCappedAtEntryMaxLessTenPlusTheFacilitiesAdds()
        {
            Play();
            // Fifteen entries stop at ten customers. After facility 10 is set, five more entries
            // stop at 12.
            for (int i = 0; i < 15; i++) Customer.Entry();
            Assert.Equal(10, Customer.customerList.Count);
            UniqueObject<facilityManager>.instance.SetFacility(10, false);
            for (int i = 0; i < 5; i++) Customer.Entry();
            Assert.Equal(12, Customer.customerList.Count);
        }

        [Fact]
        public void AWitheredCustomerDropsOneKareCoinOfFive()
        {
            // The seed places one customer with ID 0 and background 0, with customerKare0 set to
            // True so that IsKare holds.
            Game game = Play("\"customerCount\":1,\"customerID0\":0,\"customerBG0\":0", ",\"customerKare0\":\"True\"");
            Assert.True(Game.Find(Customers).GetComponent<customer>().IsKare());
            game.Do("tap " + Customers);
            Assert.Equal(1, Count("Canvas-coin", "kareCoin(Clone)"));
            Assert.Equal(0, Count("Canvas-coin", "coin(Clone)"));
            game.Do("wait 5");
            // Tapping the kare customer drops a single kareCoin and no ordinary coins; it lands as
            // 5, taking money from 50 to 55.
            Assert.Equal(55, Money);
        }

        [Fact]
        public void GoodsDropAfterEachThresholdOfTapsAndOnlyOnesNotInTheBook()
        {
            Play();
            goodsManager goods = UniqueObject<goodsManager>.instance;
            List<int> drops = new List<int>();
            // AddTouchCount returns true on taps 3, 8 and 14, gaps of 3, 5 and 6, while the total
            // touch count keeps rising to 14.
            for (int tap = 1; tap <= 14; tap++) if (goods.AddTouchCount()) drops.Add(tap);
            Assert.Equal(new[] { 3, 8, 14 }, drops);
            Assert.Equal(14, goods.GetTotalTouchCount());

            bookManager book = UniqueObject<bookManager>.instance;
            int last = goods.GetCustomerGoodsID(goods.GetCustomerGoodsCount() - 1);
            // Every customer goods ID except the last is added to the book. GetNewGoods then
            // returns that last ID, and returns -1 once it is added too.
            for (int i = 0; i < goods.GetCustomerGoodsCount() - 1; i++) book.Add(bookManager.CATEGORY.GOODS, goods.GetCustomerGoodsID(i));
            Assert.Equal(last, goods.GetNewGoods());
            book.Add(bookManager.CATEGORY.GOODS, last);
            Assert.Equal(-1, goods.GetNewGoods());
        }

        [Fact]
        public void TheCatDropsThreeToFiveCoinsAtASpotOfTheSideShownSeasonAndFacilities()
        {
            Game game = Play();
            catManager cat = UniqueObject<catManager>.instance;
            facilityManager facility = UniqueObject<facilityManager>.instance;
            HashSet<int> Spots(int times)
            {
                HashSet<int> spots = new HashSet<int>();
                for (int i = 0; i < times; i++)
                {
                    // Init places the cat afresh, and each pass records the active spot and checks
                    // that the tap yields 3 to 5 gacha coins.
                    cat.Init();
                    int spot = System.Array.FindIndex(cat.info, s => s.position.activeInHierarchy);
                    spots.Add(spot);
                    // ForceAdd before the read lands coins left over from earlier passes; ForceAdd
                    // after the tap lands this tap's coins so they are counted.
                    UniqueObject<coinManager>.instance.ForceAdd();
                    int before = UniqueObject<GameManager>.instance.GetGachaCoin();
                    game.Do("tap Canvas-cat/CatPos" + spot.ToString("D2") + "/cat");
                    UniqueObject<coinManager>.instance.ForceAdd();
                    Assert.InRange(UniqueObject<GameManager>.instance.GetGachaCoin() - before, 3, 5);
                }
                return spots;
            }
            // With the starting background, 40 placements use spots 0, 1, 2 and 4. With the POST
            // facility, spot 3 replaces spot 2.
            Assert.Equal(new HashSet<int> { 0, 1, 2, 4 }, Spots(40));
            facility.SetFacility((int)facilityManager.TYPE.POST, false);
            Assert.Equal(new HashSet<int> { 0, 1, 3, 4 }, Spots(40));
            UniqueObject<BGManager>.instance.ChangeBG(BGManager.BG.ROAD);
            facility.SetFacility((int)facilityManager.TYPE.TORII, false);
            facility.SetFacility((int)facilityManager.TYPE.GASOLINE, false);
            // On the ROAD background with TORII and GASOLINE, the spots become 7, 10, 11, 14 and
            // 15 over 60 placements.
            Assert.Equal(new HashSet<int> { 7, 10, 11, 14, 15 }, Spots(60));
        }
    }
}
