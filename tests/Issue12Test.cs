/*
 * Covers options, help pages, shop and purchase handling, screenshot sharing, the review prompt,
 * local notifications, saving and reloading, and localized text with sound. Managers are reached
 * through UniqueObject<T>.instance. Dialog text, URLs and plugin calls taken from game.Do output
 * are compared with Text lookups, so the checks follow whatever language localizeSetting selects.
 * StandInStore's Down flag and Pay method drive the purchase path, and Down is reset in a finally
 * block so later tests get a working store. Several tests quit and call Start to check which
 * settings and game state were saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    public class Issue12Test : GameTest
    {
        /// <summary>
        /// Opt already holds "tap ", so Opt plus a path is a complete command. Shop is only a path
        /// prefix.
        /// </summary>
        const string Opt = "tap Canvas-option/DocumentRoot/", Shop = "Canvas-shop/DocumentRoot/";

        static SoundManager Sound => UniqueObject<SoundManager>.instance;
        /// <summary>
        /// The total number of one-shots across all SE sources; tests compare it before and after
        /// an action to see whether a sound played.
        /// </summary>
        static int SEs => Sound.sourceSE.Sum(s => s.oneShots.Count);
        static bool Shown(string path) => Game.Find(path)?.activeInHierarchy == true;

        // The localize table's text for key in the column of localizeSetting's language.
        static string Text(string key)
        {
            // Row 0 holds the language names, so the column is found by looking up the current
            // language there. A key with no row makes First throw.
            var list = UniqueObject<LocalizeManager>.instance.localizeTextData.sheets[0].list;
            int column = Array.IndexOf(list[0].Language, Resources.Load<localizeSetting>("MasterData/localizeSetting").currentLanguage);
            return list.First(r => r.ID == key).Language[column];
        }

        /// <summary>
        /// Unlike Away in the works tests, this only writes the saved time; the caller must pause
        /// before and resume after.
        /// </summary>
        static void AwayFor(double seconds) =>
            PlayerPrefs.SetString("TimeManagertime", (DateTime.Now.Ticks - (long)(seconds * TimeSpan.TicksPerSecond)).ToString());

        [Fact]
        public void OptionsTurnSoundAndPushOffAndOnKeptAfterQuitAndOpenUrlsAndHelp()
        {
            var game = Play();
            game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_option");
            // BGM is playing before the toggle, so the following check shows the tap stopped it.
            Assert.True(Sound.sourceBGM[0].isPlaying);
            // Tapping the "on" button of a section switches that sound off.
            game.Do(Opt + "SECTION_bgm/SECTION_on01/BUTTON_on01");
            Assert.DoesNotContain(Sound.sourceBGM, s => s.isPlaying);
            int played = SEs;
            game.Do(Opt + "SECTION_se/SECTION_on03/BUTTON_on03");
            game.Do(Opt + "SECTION_push/SECTION_on05/BUTTON_on05");
            Assert.Contains("[OpenURL] " + Text("TermsOfService"), game.Do(Opt + "BUTTON_rule"));
            // The trailing space in the button name is part of the path as given.
            Assert.Contains("[OpenURL] " + Text("SpecifiedCommercial"), game.Do(Opt + "BUTTON_specificCommercial "));
            Assert.Contains("[OpenURL] " + Text("PrivacyPolicy"), game.Do(Opt + "BUTTON_privacy"));
            game.Do(Opt + "SECTION_help/BUTTON_look");
            Assert.True(Shown("Canvas-help/ViewObserver"));
            // With SE off, none of the taps since then added a one-shot.
            Assert.Equal(played, SEs);
            // With push off, pause schedules no notification.
            Assert.DoesNotContain("addLocalNotification", game.Do("pause"));
            game.Do("resume");
            game.Do("quit");

            game = Start();
            Assert.DoesNotContain(Sound.sourceBGM, s => s.isPlaying);
            game.Do("tap Canvas-workAchievement/DocumentRoot/BUTTON_receive"); // the work "start twice" is done
            game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_option");
            string screen = game.Do("screen");
            // After the restart, each section shows its off state, so the settings were saved.
            foreach (string off in new[] { "bgm/SECTION_off02", "se/SECTION_off04", "push/SECTION_off06" }) Assert.Contains("SECTION_" + off, screen);
            Assert.DoesNotContain("addLocalNotification", game.Do("pause"));
            game.Do("resume");
            game.Do(Opt + "SECTION_bgm/SECTION_off02/BUTTON_off02");
            Assert.Contains(Sound.sourceBGM, s => s.isPlaying);
            // The counter starts at 0 in the new game; turning SE back on plays exactly the tap's
            // own sound.
            Assert.Equal(0, SEs);
            game.Do(Opt + "SECTION_se/SECTION_off04/BUTTON_off04");
            Assert.Equal(1, SEs);
            game.Do(Opt + "SECTION_push/SECTION_off06/BUTTON_off06");
            // Push on again: pause schedules notifications once more.
            Assert.Contains("addLocalNotification", game.Do("pause"));
        }

        [Fact]
        public void HelpPagesTurnOnEachTapAndAfterTheLastAreNotShownAgain()
        {
            // Start without Play shows the help on a first run.
            var game = Start();
            Assert.Contains("<help01>", game.Do("screen"));
            // Four taps, one per page, with the page shown before each tap.
            for (int page = 0; page < 4; page++)
            {
                Assert.True(Shown("Canvas-help/ViewObserver"));
                game.Do("tap Canvas-help/ViewObserver");
                game.Do("wait 1 0.1");
            }
            Assert.False(Shown("Canvas-help/ViewObserver"));
            // After the last page, nothing counts as an open menu.
            Assert.False(UniqueObject<menuStatusManager>.instance.isOpen());
            game.Do("quit");
            // A further start must not show the help again.
            Start();
            Assert.False(Shown("Canvas-help/ViewObserver"));
        }

        [Fact]
        public void ShopShowsPricesAndAnUnpaidPurchaseGrantsNothing()
        {
            var game = Play();
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_shop");
            string screen = game.Do("screen");
            // All three price texts equal StandInStore.Price.
            Assert.Equal(3, Regex.Matches(screen, "text_price0\\d: \"" + StandInStore.Price + "\"").Count);
            string said = game.Do("tap " + Shop + "SECTION_beckoningCat/BUTTON_buy02");
            // Buying here produces the IAP_CONFIG_ERROR dialog.
            Assert.Contains("[NativeDialogs]  | " + Text("IAP_CONFIG_ERROR"), said);
            // After the error, the button must stay pressable, the item must not be granted, and
            // the shop must stay open.
            Assert.DoesNotContain("(can't press)", game.Do("show " + Shop + "SECTION_beckoningCat/BUTTON_buy02"));
            Assert.False(UniqueObject<facilityManager>.instance.hasPaidItem(0));
            Assert.True(Shown(Shop + "SECTION_beckoningCat/BUTTON_buy02"));
        }

        [Fact]
        public void ShopWithoutTheStoreShowsTheConnectErrorAndCloses()
        {
            // With the store down, opening the shop shows the network error and the shop canvas
            // stays hidden.
            StandInStore.Down = true;
            try
            {
                var game = Play();
                string said = game.Do("tap Canvas-global/DocumentRoot/BUTTON_shop");
                Assert.Contains("[NativeDialogs]  | " + Text("IAP_NETWORK_ERROR"), said);
                Assert.False(Shown("Canvas-shop"));
            }
            finally { StandInStore.Down = false; }
        }

        [Fact]
        public void PaymentIsRefusedWithoutAValidReceipt()
        {
            var game = Play();
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_shop");
            var iap = Game.Find("IAPManager").GetComponent<IAPManager>();
            // An empty receipt and a Google Play receipt with a forged payload are tried for every
            // product. Complete closes the transaction, yet nothing may be granted.
            foreach (string receipt in new[] { "", "{\"Store\":\"GooglePlay\",\"Payload\":\"forged\"}" })
                foreach (var item in iap.IAPItemList)
                    Assert.Equal(UnityEngine.Purchasing.PurchaseProcessingResult.Complete, StandInStore.Pay(item.ProductID, receipt));
            Assert.False(UniqueObject<rainbowManager>.instance.HasRainbowItem());
            Assert.False(UniqueObject<facilityManager>.instance.hasPaidItem(0));
            Assert.False(UniqueObject<facilityManager>.instance.hasPaidItem(1));
            // The ball count stays at its starting 1, so no ball purchase went through.
            Assert.Equal(1, UniqueObject<rainbowManager>.instance.GetRainbowBallCount());
            Assert.True(Shown("Canvas-shop"));
        }

        [Fact]
        public void ScreenshotWritesThePngAndShareHandsItToThePlugin()
        {
            var game = Play();
            game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_screenShot");
            Assert.True(Shown("Canvas-screenShot"));
            string said = game.Do("tap Canvas-screenShot/DocumentRoot/BUTTON_share");
            // Captures the three quoted arguments: message, app URL and image path.
            Match m = Regex.Match(said, "execShareWithImage\\(\"(.*)\", \"(.*)\", \"(.*)\"\\)");
            Assert.Equal(Text("SNSPostMessage"), m.Groups[1].Value);
            Assert.Equal(Text("AppURL"), m.Groups[2].Value);
            Assert.Equal(Application.temporaryCachePath, Path.GetDirectoryName(m.Groups[3].Value));
            byte[] png = File.ReadAllBytes(m.Groups[3].Value);
            // A PNG's IHDR width sits big-endian in bytes 16–19 and its height in 20–23. A width
            // of 1080, for example, is 00 00 04 38.
            Assert.Equal(Screen.width, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
            Assert.Equal(Screen.height, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
            Assert.False(Shown("Canvas-screenShot"));
            // The image is removed so it does not stay in the cache directory.
            File.Delete(m.Groups[3].Value);
        }

        [Fact]
        public void ReviewWindowOpensOnEveryFourthStart()
        {
            // Marks the tutorial as seen so the help pages don't cover the review window.
            File.WriteAllText(prefs, "{\"strings\":{\"viewTutorial\":\"true\"}}");
            // Each round has three starts with no prompt and a fourth that shows it; the first
            // round declines with later, the second accepts.
            foreach (string button in new[] { "BUTTON_later", "BUTTON_ok" })
            {
                for (int i = 0; i < 3; i++)
                {
                    Start().Do("quit");
                    Assert.False(Shown("Canvas-review"));
                }
                var game = Start();
                Assert.True(Shown("Canvas-review"));
                string said = game.Do("tap Canvas-review/DocumentRoot/" + button);
                // Only OK opens the app URL.
                Assert.Equal(button == "BUTTON_ok", said.Contains("[OpenURL] " + Text("AppURL")));
                Assert.False(Shown("Canvas-review"));
                game.Do("quit");
            }
        }

        [Fact]
        public void PauseSchedulesTheThreeNotificationsAndResumeCancelsThem()
        {
            var game = Play();
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            game.Do("tap Canvas-stock/DocumentRoot/BUTTON_start01");
            // Runs stock 01 for about 20 seconds so its remaining time is predictable.
            game.Do("wait 20 0.5");
            var stock = Game.Find("stockManager").GetComponent<ExecManager>().nowParam;
            var rainbow = Game.Find("rainbowManager").GetComponent<ExecManager>().nowParam;
            Assert.InRange(stock.elapsedTime, 20f, 20.5f);
            string said = game.Do("pause");
            // The delay is 180 s minus the stock's elapsed time, truncated; elapsed 20.2 gives
            // 159.
            Assert.Contains("addLocalNotification(\"" + Text("LocalNotificationMessage01") + "\", \"OITOKU\", " + (long)(180 - stock.elapsedTime) + ", 1)", said);
            // This one always uses a fixed 129600 s (36 hours).
            Assert.Contains("addLocalNotification(\"" + Text("LocalNotificationMessage02") + "\", \"OITOKU\", 129600, 2)", said);
            // Three 28800-second rainbow ticks minus the rainbow timer's current time.
            Assert.Contains("addLocalNotification(\"" + Text("LocalNotificationMessage03") + "\", \"OITOKU\", " + (long)(3 * 28800f - rainbow.time) + ", 3)", said);
            said = game.Do("resume");
            // Resume cancels tags 1–3 and schedules nothing new.
            foreach (int tag in new[] { 1, 2, 3 }) Assert.Contains("cancelLocalNotification(" + tag + ")", said);
            Assert.DoesNotContain("addLocalNotification", said);
        }

        [Fact]
        public void SavesEveryTenSecondsAndAfterLongTimeAwayCustomersWitherAndDropKareCoins()
        {
            var game = Play();
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            game.Do("tap Canvas-stock/DocumentRoot/BUTTON_start02");
            game.Do("wait 9 0.5");
            // Nothing is saved at 9 s, and a save exists by 31 s.
            Assert.False(PlayerPrefs.HasKey("TimeManagertime"));
            game.Do("wait 22 0.5");
            Assert.True(PlayerPrefs.HasKey("TimeManagertime"));
            var customers = UniqueObject<customerManager>.instance;
            Assert.NotEmpty(customers.customerList);
            // Absences 60 s either side of 1800 s plus 300 s per built facility. With 2 facilities
            // the limit is 2400, so 2340 leaves customers as they were and 2460 makes IsKare true.
            foreach (int beyond in new[] { -60, 60 })
            {
                game.Do("pause");
                // Only customers present before the pause are checked, since new ones may enter
                // after resume.
                int saved = customers.customerList.Count;
                AwayFor(1800 + 300 * UniqueObject<facilityManager>.instance.GetBuildFacilityCount() + beyond);
                game.Do("resume");
                Assert.All(customers.customerList.Take(saved), c => Assert.Equal(beyond > 0, c.GetComponent<customer>().IsKare()));
            }
            int money = UniqueObject<GameManager>.instance.GetMoney();
            // Taps the first customer, whose name may carry a #n suffix, then waits for the coins
            // to land.
            game.Do("tap " + Regex.Match(game.Do("screen"), @"Canvas-customer/customer\(Clone\)(#\d+)?").Value);
            game.Do("wait 4 0.1");
            // The tapped customer adds exactly 5 to the money.
            Assert.Equal(money + 5, UniqueObject<GameManager>.instance.GetMoney());
        }

        [Fact]
        public void ANewStartLoadsTheGame()
        {
            var game = Play();
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            game.Do("tap Canvas-stock/DocumentRoot/BUTTON_start02");
            game.Do("wait 31 0.5");
            var gm = UniqueObject<GameManager>.instance;
            // Snapshot of money, coins, balls, stock ID and customer IDs, taken after 31 s so at
            // least one save has run.
            var before = (gm.GetMoney(), gm.GetGachaCoin(), UniqueObject<rainbowManager>.instance.GetRainbowBallCount(), UniqueObject<stockManager>.instance.stockID,
                string.Join(",", UniqueObject<customerManager>.instance.customerList.Select(c => c.GetComponent<customer>().GetID())));
            game.Do("quit");

            game = Start();
            gm = UniqueObject<GameManager>.instance;
            // Only as many loaded customers as were saved are compared, because more may enter
            // after loading.
            var loaded = UniqueObject<customerManager>.instance.customerList.Take(before.Item5.Split(',').Length).Select(c => c.GetComponent<customer>());
            Assert.Equal(before, (gm.GetMoney(), gm.GetGachaCoin(), UniqueObject<rainbowManager>.instance.GetRainbowBallCount(), UniqueObject<stockManager>.instance.stockID,
                string.Join(",", loaded.Select(c => c.GetID()))));
            // Loaded customers must not come back with IsKare true.
            Assert.DoesNotContain(loaded, c => c.IsKare());
        }

        [Fact]
        public void TextsComeFromTheLocalizeTableAndSoundGoesThroughSoundManagerWithCrossFade()
        {
            var game = Play();
            Assert.Contains("text_month: \"" + Text("STR_MONTH5") + "\"", game.Do("screen"));
            int played = SEs;
            game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_option");
            // The option tap plays exactly one sound, and its clip is BUTTON_OK.
            Assert.Equal(played + 1, SEs);
            Assert.Contains(Sound.sourceSE, s => s.oneShots.LastOrDefault()?.name == "BUTTON_OK");
            Assert.Equal("SPRING", Sound.sourceBGM[0].clip.name);
            game.Do("tap Canvas-option/DocumentRoot/BUTTON_back");
            // 182 seconds later the month label has moved from STR_MONTH5 to STR_MONTH6.
            game.Do("wait 182 1");
            Assert.Contains("text_month: \"" + Text("STR_MONTH6") + "\"", game.Do("screen"));
            // Mid cross-fade: source 1 plays SUMMER while source 0 still plays, both at partial
            // volume.
            Assert.Equal("SUMMER", Sound.sourceBGM[1].clip.name);
            Assert.True(Sound.sourceBGM[0].isPlaying && Sound.sourceBGM[1].isPlaying);
            Assert.InRange(Sound.sourceBGM[1].volume, 0.1f, 0.9f);
            Assert.InRange(Sound.sourceBGM[0].volume, 0.1f, 0.9f);
            // 14 s on, the old source has stopped and the new one is at full volume.
            game.Do("wait 14 0.5");
            Assert.False(Sound.sourceBGM[0].isPlaying);
            Assert.Equal(1f, Sound.sourceBGM[1].volume);
        }
    }
}
