/*
 * Exercises the debug menu, auto play, the test and sample scenes, menu animations and system
 * components set up at start. Debug opens the debug window, taps the numbered function button,
 * closes the window and appends a screen dump, so one string carries every log line and the
 * resulting screen. Play(debug: true) is used wherever the debug canvas must be usable, while a
 * plain Play checks that debug features stay off. Auto-play timing is checked by stepping frames
 * with Player.Frame and watching autoActionTime change. Several tests set static values or prefs
 * before starting so they can see the game change them.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Host;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class Issue13Test : GameTest
    {
        /// <summary>
        /// Ends with '#' so that appending a number picks the nth cloned function button.
        /// </summary>
        const string Fn = "Canvas-Debug/DocumentRoot/ScrollView/Viewport/Content/debugFunction(Clone)#";

        /// <summary>
        /// Maps any angle into [-180, 180). For example, 350 gives (890 % 360) − 180 = −10, and
        /// −370 gives the same, because C# % keeps the sign.
        /// </summary>
        static float Signed(float angle) => ((angle % 360) + 540) % 360 - 180;

        static string Debug(Game game, int n) => game.Do("tap Canvas-Debug/DocumentRoot/BUTTON_debug") + game.Do("tap " + Fn + n) + game.Do("tap Canvas-Debug/DocumentRoot/BUTTON_debug") + game.Do("screen");

        [Fact]
        public void DebugMenuButtonsDoWhatTheySay()
        {
            // Without the debug flag, the debug canvas stays hidden.
            Assert.Contains("Canvas-Debug (hidden)", Play().Do("show Canvas-Debug"));
            Game game = Play(debug: true);
            string progress = Debug(game, 1);
            Assert.Contains("WINDOW_autoPlay/text_playTime: \"00:00:0", progress);
            Assert.Contains("WINDOW_autoPlay/text_goodsComp: \"売り物 : 0 / 84 \"", progress);
            // Function 3 sets the gacha coins to 105.
            Assert.Contains("text_gachaCoinNumber: \"105\"", Debug(game, 3));
            // Uses the ball first so that function 4 can be seen to bring the count back to 1.
            rainbowManager.instance.UseRainbowBall();
            Assert.Contains("text_rainbowBallNumber: \"1\"", Debug(game, 4));
            Debug(game, 5);
            Assert.Equal(5f, Time.timeScale);
            Assert.Contains("[Game/telephonAnim/BUTTON_telephone]", Debug(game, 6));
            Assert.Contains("== Canvas-review", Debug(game, 8));
            Assert.Contains("[AdInterstitialControler] Show Start", Debug(game, 12));
            Assert.Contains("[AppLovin] ShowRewardedInterstitial", Debug(game, 13));
            Assert.Equal(GameManager.FEVERMODE.NORMAL, GameManager.instance.feverMode);
            Debug(game, 15);
            Assert.Equal(GameManager.FEVERMODE.ULTRA, GameManager.instance.feverMode);
            Assert.Contains("addLocalNotification(\"デバッグからの通知です\", \"OITOKU\", 30", Debug(game, 16));
            Assert.Contains("[NativeDialogs]  | 通信できませんでした。", Debug(game, 17));
            Debug(game, 18);
            Assert.True(debugManager.instance.isAutoPlay);

            // Holding for 3.1 s hides the debug button; holding again shows it.
            Assert.Contains("BUTTON_debug/text_debug: \"DEBUG\" (hidden)", game.Do("hold 3.1") + game.Do("show Canvas-Debug/DocumentRoot/BUTTON_debug"));
            Assert.Contains("[Canvas-Debug/DocumentRoot/BUTTON_debug]", game.Do("hold 3.1") + game.Do("screen"));
            // An unknown constant reads as 0 and opens the error window naming the key.
            Assert.Equal(0f, constantParam.instance.GetValue("NO_SUCH_KEY"));
            Assert.Contains("text_description: \"NO_SUCH_KEY\"", game.Do("show Canvas-Debug/DocumentRoot/WINDOW_error"));
        }

        [Fact]
        public void DebugMoneyBookFillAndWitherChangeTheGame()
        {
            Game game = Play(debug: true);
            int money = GameManager.instance.GetMoney();
            Assert.Contains("text_coinNumber: \"" + (money + 10000) + "\"", Debug(game, 2));
            Assert.Equal(money + 10000, GameManager.instance.GetMoney());

            bookManager.CATEGORY[] kinds = { bookManager.CATEGORY.CUSTOMER, bookManager.CATEGORY.GOODS, bookManager.CATEGORY.GACHA };
            Debug(game, 9);
            // Function 9 adds between 1 and 15 entries across the three categories.
            Assert.InRange(kinds.Sum(k => bookManager.instance.HowManyGet(k)), 1, 15);
            Debug(game, 10);
            Assert.True(bookManager.instance.isComplete());
            // Function 10 fills every category, LETTER included.
            Assert.All(kinds.Append(bookManager.CATEGORY.LETTER), k => Assert.Equal(bookManager.instance.GetMax(k), bookManager.instance.HowManyGet(k)));

            foreach (customerManager.CharaInfo info in customerManager.instance.charaInfoList)
            {
                info.kareMoveType = customerManager.KARE_MOVE_TYPE.C;   // withered: fades in and out
                info.goOutMoveType = customerManager.GO_OUT_MOVE_TYPE.C;
                info.goOutMoveSpeed = 1.5f;
            }
            // Three forced entries, given a moment to appear before function 7 runs.
            for (int i = 0; i < 3; i++) customerManager.instance.Entry(true);
            game.Do("wait 0.1");
            Debug(game, 7);
            Assert.Equal(3, customerManager.instance.customerList.Count);
            Assert.All(customerManager.instance.customerList, c => Assert.True(c.GetComponent<customer>().IsKare()));
            game.Do("wait 1");
            while (Game.Find("Canvas-workAchievement").activeSelf) game.Do("tap Canvas-workAchievement/DocumentRoot/BUTTON_receive");
            SpriteRenderer leaving = customerManager.instance.customerList[0].GetComponent<SpriteRenderer>();
            // The tapped customer is no longer IsKare, and its alpha holding still over 0.5 s
            // shows the fading has stopped.
            game.Do("tap Canvas-customer/customer(Clone)");
            Assert.False(leaving.GetComponent<customer>().IsKare());
            float alpha = leaving.color.a;
            game.Do("wait 0.5");
            Assert.Equal(alpha, leaving.color.a);
        }

        [Fact]
        public void AutoPlayPlaysWithoutATap()
        {
            Game game = Play(debug: true);
            Debug(game, 18);
            bool ad = false, work = false, reward = false;
            bool Played() => facilityManager.instance.GetBuildFacilityCount() > 0 && bookManager.instance.HowManyGet(bookManager.CATEGORY.GACHA) > 0 && goodsManager.instance.GetTotalTouchCount() > 0;
            // Up to 900 rounds of 2 s each, until an ad, a work offer and a reward window have all
            // been seen and Played holds.
            for (int i = 0, adOpen = 0; i < 900 && !(ad && work && reward && Played()); i++)
            {
                string s = game.Do("wait 2 0.1") + game.Do("screen");
                ad |= s.Contains("ShowRewardedInterstitial");
                work |= s.Contains("== Canvas-workStart");
                reward |= s.Contains("== Canvas-workAchievement");
                // Counts dumps in a row with the ad window open; five in a row fails the test.
                adOpen = s.Contains("== Canvas-windowAd") ? adOpen + 1 : 0;
                Assert.True(adOpen < 5, "stuck on the ad window");
            }
            Assert.True(ad && work && reward && Played());
        }

        [Fact]
        public void AutoPlayActsOnlyAfterItsWaitAndOnlyInADevelopmentBuild()
        {
            Game game = Play(debug: true);
            debugManager dm = debugManager.instance;
            // Right after the wait is set, no action may happen yet.
            dm.autoActionTime = 10f;
            Assert.False(dm.canAutoAction());
            dm.StartAutoPlay();
            int actions = 0;
            float before = dm.autoActionTime;
            // 3000 frames of 0.1 s, 300 s in all.
            for (int i = 0; i < 3000; i++)
            {
                Player.Frame(0.1f);
                // A drop in autoActionTime means an action reset it; the frame that ran the action
                // must have brought it to at least 6.
                if (dm.autoActionTime < before) { Assert.True(before + 0.1f >= 6f); actions++; }
                before = dm.autoActionTime;
            }
            Assert.InRange(actions, 5, 50);

            // A plain game refuses auto actions even with the flag and the wait set.
            Play();
            debugManager.instance.isAutoPlay = true;
            debugManager.instance.autoActionTime = 10f;
            Assert.False(debugManager.instance.canAutoAction());
        }

        [Fact]
        public void TestSceneShowsSecondsInBackgroundAndLoadsExecManager()
        {
            // Preloads ExecManager's saved index, duration, span and loop flag so the test scene
            // loads them.
            File.WriteAllText(prefs, "{\"ints\":{\"ExecManagerExecIndex\":0},\"floats\":{\"ExecManagerExecDuration\":100,\"ExecManagerExecSpan\":10},\"strings\":{\"ExecManagerExecLoop\":\"False\"}}");
            Game game = Start(scene: "test");
            game.Do("pause");
            Assert.True(PlayerPrefs.HasKey("TimeManagertime"));
            // Sleeps 1.1 s of real time so the background time is at least one second.
            Thread.Sleep(1100);
            Assert.Matches("sleepSecText: \"バックグラウンドにいた秒数 : [12](\\.\\d+)?\"", game.Do("resume") + game.Do("screen"));
            // Time away is added to the ExecManager's elapsed time.
            Assert.InRange(Object.FindObjectOfType<ExecManager>().nowParam.elapsedTime, 1f, 3f);
            // The key is deleted so that the check after quit shows quitting saves again.
            PlayerPrefs.DeleteKey("TimeManagertime");
            game.Do("quit");
            Assert.True(PlayerPrefs.HasKey("TimeManagertime"));
        }

        [Fact]
        public void DOTweenSamplesMoveTheirCubes()
        {
            Game game = Start(scene: "samples");
            Transform a = Game.Find("CubeA").transform, b = Game.Find("CubeB").transform, cube = Game.Find("Cube").transform;
            // At 0.95 s CubeA is near (-2, 2, 0) with CubeB on it, and Cube is at x 2, y 2, turned
            // 135° on y.
            game.Do("wait 0.95");
            Assert.True(Vector3.Distance(a.position, new Vector3(-2, 2, 0)) < 0.1f && Vector3.Distance(b.position, a.position) < 0.01f);
            Assert.True(Mathf.Abs(cube.position.y - 2) < 0.1f && Mathf.Abs(cube.eulerAngles.y - 135) < 5 && Mathf.Abs(cube.position.x - 2) < 0.1f);
            game.Do("wait 1");
            Assert.True(a.position.magnitude < 0.1f);
            Assert.True(Mathf.Abs(cube.localScale.y - 0.2f) < 0.05f && Mathf.Abs(cube.position.x - 4) < 0.1f);
            game.Do("wait 1");
            Assert.True(cube.localScale.y > 0.9f && Mathf.Abs(cube.position.y - 2) < 0.1f);
            game.Do("wait 6");
            // After 10.95 s Cube is back at the origin at full scale, and it stays there 2 s
            // later.
            Assert.True(cube.position.magnitude < 0.01f && Mathf.Abs(cube.localScale.y - 1) < 0.01f);
            game.Do("wait 2");
            Assert.True(cube.position.magnitude < 0.01f);
            Assert.True(Vector3.Distance(a.position, new Vector3(-2, 2, 0)) < 0.1f);
        }

        [Fact]
        public void MenuLightsPulsingArrowsAndConfetti()
        {
            Game game = Play(debug: true);
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_stock");
            Transform light = Game.Find("Canvas-stock/DocumentRoot/IMAGE_light01").transform;
            game.Do("wait 0.2");
            float z1 = light.eulerAngles.z;
            game.Do("wait 0.2");
            // The light's z angle changes between the two reads, and after 10 s it settles within
            // 1° of 0.
            Assert.NotEqual(z1, light.eulerAngles.z);
            game.Do("wait 10 0.1");
            Assert.True(Mathf.Abs(Signed(light.eulerAngles.z)) < 1f);
            game.Do("tap Canvas-stock/DocumentRoot/BUTTON_back");

            // Function 10 completes the book, so opening it spawns 100 confetti objects.
            Debug(game, 10);
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_book");
            Assert.Equal(100, Player.Roots().Count(r => r.name == "confetti(Clone)"));
            Transform arrow = Game.Find("Canvas-book/DocumentRoot/BUTTON_arrowRight/btn_arrowRight").transform;
            game.Do("wait 0.45");
            // The arrow pulses above 1.05 scale, then falls back below it.
            Assert.True(arrow.localScale.x > 1.05f);
            game.Do("wait 0.5");
            Assert.True(arrow.localScale.x < 1.05f);
            game.Do("wait 20 0.1");
            // Destroyed objects are skipped by the null check; no confetti remains after 20 s.
            Assert.DoesNotContain(Player.Roots(), r => r != null && r.name == "confetti(Clone)");
        }

        [Fact]
        public void DebugToolsAndSystemComponents()
        {
            // Both values are reset before Play so the checks below show the game setting them.
            ApplicationChrome.navigationBarState = ApplicationChrome.States.Unknown;
            Application.targetFrameRate = -1;
            Game game = Play(debug: true);
            Assert.Equal(ApplicationChrome.States.Visible, ApplicationChrome.navigationBarState);
            Assert.Equal(new Vector3(Screen.width, Screen.height, 1), Game.Find("Game/BG_fill").transform.localScale);
            // An orthographic size of half the screen height gives one world unit per pixel.
            Assert.Equal(Screen.height / 2f, Camera.main.orthographicSize);
            Assert.Contains("[CloudMessaging] Awake end", game.Do("screen"));
            Transform needle = Game.Find("Canvas-Debug/DocumentRoot/IMAGE_clock/secNeedle").transform;
            float z = needle.eulerAngles.z;
            game.Do("wait 2");
            // Two seconds at 6° per second turns the second needle −12° on z.
            Assert.True(Mathf.Abs(Signed(needle.eulerAngles.z - z) + 12) < 0.5f);
            Assert.Contains("OnApplicationPause pauseStatus=True", game.Do("pause") + game.Do("resume"));
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Null(Game.Find("performanceManager"));

            // A 20-pixel drag on the slider sets the time scale to 3.
            Pointer.Drag(Game.Find("Canvas-Debug/DocumentRoot/SLIDER_timeScale"), new Vector2(20, 0));
            Assert.Equal(3f, Time.timeScale);
            Assert.Contains("SoundVolumeDebugMenu (shown)", game.Do("tap Canvas-Debug/DocumentRoot/BUTTON_sound") + game.Do("show Canvas-Debug/SoundVolumeDebugMenu"));
            Game.Find("Canvas-Debug/DebugLog/TEXT_log").GetComponent<Text>().text = "log";
            game.Do("tap Canvas-Debug/DebugLog/BUTTON_clearLog");
            Assert.Equal("", Game.Find("Canvas-Debug/DebugLog/TEXT_log").GetComponent<Text>().text);

            Assert.Contains("currentActivity.showrelax()", game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_relax"));
            Assert.Contains("[TalkingDataGA] DoCallTap", game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_option") + game.Do("tap Canvas-option/DocumentRoot/BUTTON_recommend"));
            game.Do("tap Canvas-option/DocumentRoot/BUTTON_back");
            // Sending CY_ShowReward starts fever mode.
            Game.Find("CYReceiver").SendMessage("CY_ShowReward");
            Assert.True(GameManager.instance.isFeverNow());

            GameObject quit = Game.Find("Canvas-quitGame");
            quit.SetActive(true);
            Assert.Contains("Canvas-quitGame (hidden)", game.Do("tap Canvas-quitGame/DocumentRoot/BUTTON_back") + game.Do("show Canvas-quitGame"));
            // Back hid the window, so it is shown again before quit is tapped.
            quit.SetActive(true);
            game.Do("tap Canvas-quitGame/DocumentRoot/BUTTON_quitGame");
            Assert.True(Player.QuitRequested);
        }
    }
}
