/*
 * Exercises the game's works (tasks the telephone offers and rewards when done), the
 * month-to-season mapping with its music, and rainbow balls. Each test starts a game with Play or
 * Start, drives it with text commands sent through game.Do (tap, wait, pause, resume, screen,
 * quit), and checks either the returned screen dump or the manager singletons directly. Away fakes
 * time spent in the background by rewriting the saved time between pause and resume. W builds
 * WORKINFO records that tests push into workManager's list. Tests that quit and call Start again
 * check what was saved and reloaded.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Works, months and seasons, rainbow balls.
    public class Issue11Test : GameTest
    {
        /// <summary>
        /// Front and Rainbow are path prefixes that get child names appended; Phone is the
        /// telephone button's full path.
        /// </summary>
        const string Front = "Canvas-main_front/DocumentRoot/", Rainbow = "Canvas-rainbowBall/DocumentRoot/", Phone = "Game/telephonAnim/BUTTON_telephone";

        /// <summary>
        /// A missing object makes the ?. chain yield null, and null == true is false, so this never
        /// throws.
        /// </summary>
        static bool Shown(string path) => Game.Find(path)?.activeInHierarchy == true;

        // The app goes to the background and comes back `sec` seconds later (TimeManager's saved time).
        static void Away(Game game, double sec)
        {
            // The game stores its own time on pause, so the overwrite has to come after pause or
            // it would be replaced.
            game.Do("pause");
            // The time is stored as DateTime ticks in a string. For example, sec = 28800 subtracts
            // 28800 × 10,000,000 ticks, putting the saved time eight hours back.
            PlayerPrefs.SetString("TimeManagertime", (DateTime.Now.Ticks - (long)(sec * TimeSpan.TicksPerSecond)).ToString());
            game.Do("resume");
            // Gives the resumed game half a second to act on the gap before the caller reads the
            // screen.
            game.Do("wait 0.5");
        }

        /// <summary>
        /// index is always ID minus one, so W(8, …) gets index 7. now and isFinish are left at the
        /// type's defaults.
        /// </summary>
        static workManager.WORKINFO W(int id, string type, int target, string reward, int max) =>
            new workManager.WORKINFO { ID = id, index = id - 1, type = type, target = target, rewardType = reward, max = max };

        /// <summary>
        /// Sources with no clip are skipped; any one playing source whose clip has that name is
        /// enough.
        /// </summary>
        static bool Bgm(string name) => SoundManager.instance.sourceBGM.Any(a => a.clip != null && a.clip.name == name && a.isPlaying);

        [Fact]
        public void TelephoneOffersAWorkThatStartTakesAndCloseDeclines()
        {
            var game = Play();
            var works = workManager.instance.workList;
            int count = works.Count;
            // Waits in 10-second steps, at most 60 of them (600 s), until the phone shows, then
            // taps it and returns the offer screen.
            string Ring()
            {
                for (int i = 0; i < 60 && !Shown(Phone); i++) game.Do("wait 10 1");
                game.Do("tap " + Phone);
                return game.Do("screen");
            }
            string offer = Ring();
            // The reward must be either the goods text or gacha coins with a count.
            Assert.Matches("text_rewardName: \"(ごほうび：グッズ|ガチャコイン x \\d+)\"", offer);
            game.Do("tap Canvas-workStart/DocumentRoot/BUTTON_start");
            // Starting appends exactly one work at the end, which is why works[count] is the new
            // one.
            Assert.Equal(count + 1, works.Count);
            var taken = works[count];
            // The description rebuilt from the taken work must have no '#' left and must match the
            // offer's text exactly.
            string desc = workManager.instance.CreateDescription(taken.index, taken);
            Assert.DoesNotContain("#", desc);
            Assert.Contains("text_contentsInfo: \"" + desc + "\"", offer);
            // Each round taps receive if an achievement window is up, otherwise waits a second,
            // for up to ten rounds.
            for (int i = 0; i < 10 && !Shown("Canvas-information/DocumentRoot/IMAGE_work"); i++) // once a finished work's reward is taken
                game.Do(Shown("Canvas-workAchievement") ? "tap Canvas-workAchievement/DocumentRoot/BUTTON_receive" : "wait 1");
            Assert.True(Shown("Canvas-information/DocumentRoot/IMAGE_work"));

            // Second ring: closing it must decline, leaving the list one longer than at the start
            // and no more.
            Ring();
            game.Do("tap Canvas-workStart/DocumentRoot/BUTTON_close");
            Assert.False(Shown("Canvas-workStart"));
            Assert.Equal(count + 1, works.Count);
        }

        [Fact]
        public void FinishedWorksPopUpAndReceiveGivesGoodsOrGachaCoins()
        {
            // every month visited: the entry work "all months" is done at the first start
            var game = Play("\"month\":4", string.Concat(Enumerable.Range(0, 12).Select(m => ",\"month" + m + "\":\"True\"")));
            // The short wait lets the achievement popup appear before the screen is read.
            game.Do("wait 0.1");
            Assert.Contains("text_listInfo: \"すべての月をめぐろう\"", game.Do("screen"));
            game.Do("tap Canvas-workAchievement/DocumentRoot/BUTTON_receive");
            // The reward is goods entry 61, converted from category index to book index before
            // isGet is read.
            Assert.True(bookManager.instance.isGet[bookManager.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.GOODS, 61)]);
            Assert.True(Shown("Canvas-coin/goods(Clone)"));

            // The list now shows the start-twice work with one of its two starts counted.
            game.Do("tap " + Front + "BUTTON_work");
            string list = game.Do("screen");
            Assert.Contains("text_listInfo: \"ゲームを2回はじめよう\"", list);
            Assert.Contains("text_gauge: \"1/2\"", list);
            Assert.DoesNotContain("すべての月をめぐろう", list);
            game.Do("quit");

            // Quitting and starting again counts the second start, so its 5-coin reward is
            // offered.
            game = Start();
            game.Do("wait 0.1");
            Assert.Contains("text_itemName: \"ガチャコイン x 5\"", game.Do("screen"));
            game.Do("tap Canvas-workAchievement/DocumentRoot/BUTTON_receive");
            game.Do("wait 5");
            Assert.Equal(10, GameManager.instance.GetGachaCoin());
        }

        [Fact]
        public void RainbowBallComesEveryThirdTickWithItsToastAndTheMenuCountsDown()
        {
            // Starts with a rainbowBall count of 0.
            var game = Play("\"rainbowBall\":0");
            game.Do("tap " + Front + "BUTTON_rainbowBall");
            string menu = game.Do("screen");
            // The countdown starts just under 24 hours; seconds 50–59 are allowed for time already
            // run.
            Assert.Matches("text_time: \"23:59:5\\d\"", menu);
            Assert.Contains("text_gacha: \"おばけシリーズ 0 / 11\"", menu);
            game.Do("tap " + Rainbow + "BUTTON_back");

            // Two 8-hour ticks (57600 s) give no ball, and the third (86400 s in all) gives one,
            // so a ball arrives every three ticks.
            Away(game, 2 * 28800);
            Assert.Contains("text_rainbowBallNumber: \"0\"", game.Do("screen"));
            Away(game, 28800);
            Assert.Contains("text_rainbowBallNumber: \"1\"", game.Do("screen"));
            Assert.True(Shown("Canvas-information/DocumentRoot/IMAGE_rainbowBall"));
        }

        [Fact]
        public void ARainbowBallWarpsTheMonthAndIsUsedUp()
        {
            var game = Play();
            game.Do("tap " + Front + "BUTTON_rainbowBall");
            // Opens the time warp from list row 01, picks September and uses the ball.
            game.Do("tap " + Rainbow + "SECTION_list01/BUTTON_timeWarp");
            game.Do("tap Canvas-timeWarp/DocumentRoot/SECTION_09/BUTTON_09");
            game.Do("tap Canvas-timeWarp/DocumentRoot/BUTTON_use");
            string s = game.Do("screen");
            Assert.Contains(Front + "SECTION_month/TEXT_month/text_month: \"9月\"", s);
            Assert.Contains("Canvas-seasonTransition/TEXT_month/text_month: \"9月\"", s);
            Assert.DoesNotContain("== Canvas-rainbowBall", s);
            Assert.True(Bgm("AUTUMN"));
            // Warping counts toward VISIT_ALL_MONTH, bringing its progress to 2.
            Assert.Equal(2, workManager.instance.workList.Find(w => w.type == "VISIT_ALL_MONTH").now);
            Assert.Equal(0, rainbowManager.instance.GetRainbowBallCount());

            game.Do("quit");
            game = Start();
            game.Do("tap Canvas-workAchievement/DocumentRoot/BUTTON_receive"); // the work "start twice" is done
            game.Do("tap " + Front + "BUTTON_rainbowBall");
            s = game.Do("screen");
            // With no ball left after the restart, each of the three use buttons shows as
            // disabled.
            foreach (string b in new[] { "SECTION_list01/BUTTON_timeWarp", "SECTION_list02/BUTTON_use01", "SECTION_list04/BUTTON_use03" })
                Assert.Contains(b + "] (can't press)", s);
        }

        [Fact]
        public void WorksCountOnlyTheirOwnTypeAndTarget()
        {
            var game = Play();
            var wm = workManager.instance;
            // Targets 0 and 2 of the same type, a NUMBER_OF_WORK_FINISH with no target needing 3,
            // and a TOUCH_CUSTOMER aimed at 7.
            wm.workList.Add(W(8, "OPEN_SPECIFIED_MENU", 0, "BOOK", 1));
            wm.workList.Add(W(10, "OPEN_SPECIFIED_MENU", 2, "BOOK", 1));
            wm.workList.Add(W(13, "NUMBER_OF_WORK_FINISH", -1, "BOOK", 3));
            wm.workList.Add(W(5, "TOUCH_CUSTOMER", 7, "GACHACOIN", 1));
            workManager.WORKINFO Work(int id) => wm.workList.Find(w => w.ID == id);

            // Opening the gacha menu finishes work 10 (target 2) but not work 8 (target 0).
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_gacha");
            // Wrong target for work 5, then a type no work has; neither may move work 5.
            wm.FinishJob("TOUCH_CUSTOMER", 6);
            wm.FinishJob("PLAY_GACHA", 7);
            Assert.Equal(0, Work(8).now);
            Assert.True(Work(10).isFinish);
            // Work 10 finishing counts once toward work 13.
            Assert.Equal(1, Work(13).now);
            Assert.Equal(0, Work(5).now);

            // The matching type and target finish work 5, move it from workList to finishList, and
            // raise work 13 to 2.
            wm.FinishJob("TOUCH_CUSTOMER", 7);
            Assert.DoesNotContain(wm.workList, w => w.ID == 5);
            Assert.Contains(wm.finishList, w => w.ID == 5);
            Assert.Equal(2, Work(13).now);
        }

        [Fact]
        public void AWorkIsOfferedOnlyAfterItsBaseWorkIsFinished()
        {
            var game = Play();
            var wm = workManager.instance;
            // every other work is running: only work 22 (starts, after work 1) is left
            for (int id = 5; id <= 30; id++) if (id != 22) wm.workList.Add(W(id, "-", -1, "BOOK", 1));
            // The return value is the number of works that can be offered; it is 0 while work 1 is
            // unfinished.
            Assert.Equal(0, wm.EntryRandomWorkTable());
            int i = wm.workList.FindIndex(w => w.ID == 1);
            var first = wm.workList[i];
            // The change is made on a copy and stored back at the same index.
            first.isFinish = true;
            wm.workList[i] = first;
            Assert.Equal(1, wm.EntryRandomWorkTable());
            // ChoiceWork puts the one eligible work on screen as the offer.
            wm.ChoiceWork();
            Assert.Contains("text_contentsInfo: \"ゲームを5回はじめよう\"", game.Do("screen"));
        }

        [Fact]
        public void MonthsMapToSeasonsAndTheirMusic()
        {
            Play();
            var sm = seasonManager.instance;
            // Season number for months 0–11: months 0, 1 and 11 give 3, months 2–4 give 0, and so
            // on in threes.
            Assert.Equal("330001112223", string.Concat(Enumerable.Range(0, 12).Select(m => (int)sm.GetSeason(m))));
            for (int m = 0; m < 12; m++)
            {
                // Once month is set, the parameterless GetSeason must agree, and the BGM enum name
                // must equal the season's name.
                sm.month = m;
                Assert.Equal(sm.GetSeason(m), sm.GetSeason());
                Assert.Equal(sm.GetSeason(m).ToString(), sm.GetSeasonBGM().ToString());
            }
        }

        [Fact]
        public void BallsCapAtOneWithoutTheItem()
        {
            Play();
            var rm = rainbowManager.instance;
            // Nine additions still leave one ball when the rainbow item is not owned.
            for (int i = 0; i < 9; i++) rm.AddFromExecManager();
            Assert.Equal(1, rm.GetRainbowBallCount());
        }
    }
}
