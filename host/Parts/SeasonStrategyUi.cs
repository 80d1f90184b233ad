// Main-scene part of the months and seasons, the front screen, the rainbow balls, the strategies, the options and the small UI components.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using static Host.Scene;

namespace Host
{
    /// <summary>
    /// Builds the main scene's season, rainbow-ball, strategy, option, share and dialog wiring by
    /// adding components at scene paths, filling their reference fields and hooking persistent
    /// listeners; Build is the only public member and calls each part builder in turn.
    /// </summary>
    public static class SeasonStrategyUi
    {
        // one month of game time; one rainbow-ball tick is 8 hours (rainbowManager.GetFinishTime assumes 28800 s)
        const int MonthMinutes = 3;
        const int RainbowHours = 8;

        /// <summary>
        /// Managers and the camera come first, then the part builders, then menuStatusManager,
        /// which looks up stockManager by name. Hiding the pop-up canvases is the last step, after
        /// every builder has put its components under them.
        /// </summary>
        public static void Build()
        {
            LocalizeManager localize = Scene.Add<LocalizeManager>("LocalizeManager");
            // The `as` cast leaves the field null instead of throwing when the asset is missing or
            // of another type; the setting asset on the next line works the same way.
            localize.localizeTextData = Resources.Load("MasterData/LocalizeText") as Entity_LocalizeText;
            Scene.Set(localize, "localizeSettingObj", Resources.Load("MasterData/localizeSetting") as localizeSetting);

            Scene.Add<LightControlManager>("LightControlManager");
            Scene.Add<swipeManager>("swipeManager");
            Scene.Add<performanceManager>("performanceManager");
            Scene.Add<strategyManager>("strategyManager");

            GameObject cam = Scene.Obj("Main Camera");
            // The MainCamera tag is what Unity's Camera.main looks up.
            cam.tag = "MainCamera";
            Comp<Camera>(cam).orthographic = true;
            Comp<FillBG_Camera>(cam);
            Scene.Add<FillBG>("Game/BG_fill");

            BuildFront();
            BuildSeason();
            BuildRainbow();
            BuildStrategy();
            BuildOption();
            BuildSns();

            // the timers that stop while a menu is open: the stock's (no customer comes behind a menu)
            Scene.Add<menuStatusManager>("menuStatusManager").execManagerList = new[] { Scene.Obj("stockManager") };

            // review window (GameManager.reviewWindow)
            Scene.Add<Canvas>("Canvas-review");
            reviewViewObserver review = Scene.Add<reviewViewObserver>("Canvas-review/ViewObserver");
            Btn("Canvas-review/DocumentRoot/BUTTON_ok");
            Btn("Canvas-review/DocumentRoot/BUTTON_later");
            // refButtonImage takes the arrow image's GameObject, not the Image component.
            review.refButtonImage = Scene.Add<Image>("Canvas-review/DocumentRoot/IMAGE_arrow").gameObject;

            // quit dialog
            Scene.Add<Canvas>("Canvas-quitGame");
            Scene.Add<quitGameViewObserver>("Canvas-quitGame/ViewObserver");
            Btn("Canvas-quitGame/DocumentRoot/BUTTON_back");
            Btn("Canvas-quitGame/DocumentRoot/BUTTON_quitGame");
            Scene.Add<Image>("Canvas-quitGame/DocumentRoot/BUTTON_quitGame/btn_gray");

            // debug log panel's clear button (inspector: onClick -> ClearLog)
            LogClearButton clear = Scene.Add<LogClearButton>("Canvas-Debug/DebugLog/BUTTON_clearLog");
            clear.textUI = Scene.Add<Text>("Canvas-Debug/DebugLog/TEXT_log");
            Btn("Canvas-Debug/DebugLog/BUTTON_clearLog").onClick.AddPersistentListener(clear.ClearLog);

            // Only these seven canvases are switched off here; others added above, such as
            // Canvas-work, Canvas-gacha, Canvas-help and the two transition canvases, keep
            // whatever active state they had.
            foreach (string menu in new[] { "Canvas-rainbowBall", "Canvas-timeWarp", "Canvas-strategy", "Canvas-option", "Canvas-review", "Canvas-screenShot", "Canvas-quitGame" })
                Scene.Obj(menu).SetActive(false);
        }


        /// <summary>
        /// Builds a span of whole hours and minutes with zero days and seconds. All four fields are
        /// set because a struct local can only be returned once it is definitely assigned.
        /// ExecManager turns Span(8, 0) into 8 * 60 * 60 = 28800 seconds.
        /// </summary>
        static ExecManager.TIME Span(int hour, int min)
        {
            ExecManager.TIME t;
            t.Day = 0;
            t.Hour = hour;
            t.Min = min;
            t.Sec = 0;
            return t;
        }

        static void BuildFront()
        {
            const string root = "Canvas-main_front/DocumentRoot/";
            Scene.Add<Canvas>("Canvas-main_front");
            mainFrontViewObserver front = Scene.Add<mainFrontViewObserver>("Canvas-main_front/ViewObserver");
            front.refRainbowWindow = Scene.Add<Canvas>("Canvas-rainbowBall");
            front.refWorkWindow = Scene.Add<Canvas>("Canvas-work");
            front.refOptionindow = Scene.Add<Canvas>("Canvas-option");
            Btn(root + "BUTTON_back");
            Btn(root + "BUTTON_rainbowBall");
            Scene.Add<Text>(root + "BUTTON_rainbowBall/TEXT_rainbowBallNumber/text_rainbowBallNumber");
            Btn(root + "BUTTON_work");
            Btn(root + "BUTTON_option");
            Btn(root + "BUTTON_screenShot");
            Scene.Add<Image>(root + "SECTION_coin");
            Scene.Add<Text>(root + "SECTION_coin/TEXT_coinNumber/text_coinNumber");
            Scene.Add<Image>(root + "SECTION_gachaCoin");
            Scene.Add<Text>(root + "SECTION_gachaCoin/TEXT_gachaCoinNumber/text_gachaCoinNumber");

            // the background switch: BgTransitionManager's change event -> ChangeBG
            Scene.Add<Canvas>("Canvas-bgTransition");
            BgTransitionManager bgTransition = Scene.Add<BgTransitionManager>("BgTransitionManager");
            bgTransition.transitionObj = Scene.Add<Image>("Canvas-bgTransition/IMAGE_transition").gameObject;
            bgTransition.onChange.AddPersistentListener(front.ChangeBG);

            // the two sides: the camera goes to the shown side's base point (shop at x 0, road one screen to the right)
            BGManager bg = Scene.Add<BGManager>("BGManager");
            // The array order is SHOP then ROAD, and the next line reads the road point through
            // (int)BGManager.BG.ROAD, so this order has to stay in step with that enum's values.
            bg.basePoint = new[] { Scene.Obj("Game/BG/basePoint_SHOP"), Scene.Obj("Game/BG/basePoint_ROAD") };
            // Only the road point is moved; the shop point keeps its scene position.
            bg.basePoint[(int)BGManager.BG.ROAD].transform.position = new Vector3(640f, 0f, 0f);
        }

        static void BuildSeason()
        {
            // the month timer: its ExecManager first, so it wakes before seasonManager uses it
            GameObject obj = Scene.Obj("seasonManager");
            ExecManager exec = Comp<ExecManager>(obj);
            seasonManager season = Comp<seasonManager>(obj);
            // Only the parameter table is filled here. ExecManager.Init is not called, so
            // nowParam.index keeps its default -1 and Advance fires nothing until something calls
            // Init or Load restores a saved index.
            exec.InitParam(1);
            // Span(0, MonthMinutes) is (0 * 60 + 3) * 60 = 180 seconds. Because the duration
            // equals the span and loop is on, GoToNextMonth runs every 180 seconds of active time
            // and the cycle restarts each time.
            exec.SetParam(0, Span(0, MonthMinutes), Span(0, MonthMinutes), true);
            exec.exec.AddPersistentListener(season.GoToNextMonth);
            // Ticks that ExecManager.Load replays for the time away go to GoToNextMonthFromLoad
            // instead of GoToNextMonth.
            exec.execFromLoad.AddPersistentListener(season.GoToNextMonthFromLoad);

            const string root = "Canvas-main_front/DocumentRoot/SECTION_month/";
            season.refMonth = Scene.Add<Text>(root + "TEXT_month/text_month");
            season.refMonthTime = Scene.Add<Text>(root + "TEXT_monthTime/text_monthTime");
            season.refSeasonImage = Scene.Add<Image>(root + "IMAGE_season/image_season");
            // Index i doubles as the SEASON value in the loop below and also picks the sprite
            // season_<name> and the object Game/SEASON/<name>, so this order has to follow that
            // enum.
            string[] names = { "spring", "summer", "autumn", "winter" };
            season.seasonSprite = new Sprite[4];
            season.ObjList = new seasonManager.OBJ[4];
            for (int i = 0; i < 4; i++)
            {
                season.seasonSprite[i] = Scene.Sprite("season_" + names[i]);
                season.ObjList[i].image = Scene.Obj("Game/SEASON/" + names[i]);
                season.ObjList[i].dispSeason = (seasonManager.SEASON)i;
                season.ObjList[i].facilityID = -1;
            }

            // the season change: petals of each season grow and shrink, the month's name shows meanwhile
            Scene.Add<Canvas>("Canvas-seasonTransition");
            Text transitionText = Scene.Add<Text>("Canvas-seasonTransition/TEXT_month/text_month");
            season.refTransitionText = transitionText;
            SeasonTransitionManager transition = Scene.Add<SeasonTransitionManager>("SeasonTransitionManager");
            transition.seasonGrpObj = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject group = Scene.Obj("Canvas-seasonTransition/GROUP_" + names[i]);
                // Each season gets six petal images named with a two-digit suffix: for spring, c =
                // 0 gives image_spring01 and c = 5 gives image_spring06, all using the sprite
                // transition_spring.
                for (int c = 0; c < 6; c++) Scene.Add<Image>(group, "image_" + names[i] + (c + 1).ToString("D2")).sprite = Scene.Sprite("transition_" + names[i]);
                transition.seasonGrpObj[i] = group;
            }
            // New events are created before the listeners go on, which drops whatever events the
            // component held.
            transition.onChange = new UnityEvent();
            transition.onEnd = new UnityEvent();
            transition.onChange.AddPersistentListener(season.transtionMax);
            transition.onEnd.AddPersistentListener(season.transitionEnd);
            // The groups and the transition text start hidden, after their images are in place.
            for (int i = 0; i < 4; i++) transition.seasonGrpObj[i].SetActive(false);
            transitionText.gameObject.SetActive(false);
        }

        static void BuildRainbow()
        {
            GameObject obj = Scene.Obj("rainbowManager");
            ExecManager exec = Comp<ExecManager>(obj);
            rainbowManager rainbow = Comp<rainbowManager>(obj);
            exec.InitParam(1);
            // This follows the same table pattern as the month timer: one looping entry whose
            // duration and span are both RainbowHours.
            exec.SetParam(0, Span(RainbowHours, 0), Span(RainbowHours, 0), true);
            exec.exec.AddPersistentListener(rainbow.AddFromExecManager);
            // Live ticks and ticks replayed for the time away call the same AddFromExecManager,
            // unlike the month timer.
            exec.execFromLoad.AddPersistentListener(rainbow.AddFromExecManager);

            // the rainbow-ball menu
            const string root = "Canvas-rainbowBall/DocumentRoot/";
            Scene.Add<Canvas>("Canvas-rainbowBall");
            menuRainbowBallObserver menu = Scene.Add<menuRainbowBallObserver>("Canvas-rainbowBall/ViewObserver");
            Btn(root + "BUTTON_back");
            Btn(root + "SECTION_list01/BUTTON_timeWarp");
            Scene.Add<Image>(root + "SECTION_list01/BUTTON_timeWarp/btn_timeWarp");
            Btn(root + "SECTION_list02/BUTTON_use01");
            Scene.Add<Image>(root + "SECTION_list02/BUTTON_use01/btn_use");
            Btn(root + "SECTION_list04/BUTTON_use03");
            Scene.Add<Image>(root + "SECTION_list04/BUTTON_use03/btn_use");
            menu.TimeGroup = Scene.Obj(root + "SECTION_time");
            menu.time = Scene.Add<Text>(root + "SECTION_time/TEXT_time/text_time");
            menu.gachaText = Scene.Add<Text>(root + "SECTION_list04/TEXT_gacha/text_gacha");
            // Use and cantUse are parallel arrays: entry 0 is the time-warp button sprite and
            // entry 1 the use button sprite, each with its gray counterpart at the same index.
            menu.Use = new[] { Scene.Sprite("btn_timeWarp"), Scene.Sprite("btn_use") };
            menu.cantUse = new[] { Scene.Sprite("btn_timeWarp_gray"), Scene.Sprite("btn_use_gray") };
            menu.refGacha = Scene.Add<Canvas>("Canvas-gacha");
            menu.refTimeWarpPopup = Scene.Add<Canvas>("Canvas-timeWarp");

            // the month picker
            const string warp = "Canvas-timeWarp/DocumentRoot/";
            Scene.Add<popupTimeWarpObserver>("Canvas-timeWarp/ViewObserver");
            Btn(warp + "BUTTON_back");
            Text[] labels = new Text[12];
            for (int i = 0; i < 12; i++)
            {
                // The paths use two digits but the key does not: i = 0 gives
                // SECTION_01/BUTTON_01/text_01 with the text STR_MONTH1, and i = 11 gives
                // SECTION_12 with STR_MONTH12.
                string m = (i + 1).ToString("D2");
                Scene.Add<Image>(warp + "SECTION_" + m + "/IMAGE_now" + m);
                Scene.Add<Image>(warp + "SECTION_" + m + "/SECTION_select" + m);
                Btn(warp + "SECTION_" + m + "/BUTTON_" + m);
                // the month names are localize keys that localizedText replaces when the popup first opens
                labels[i] = Scene.Add<Text>(warp + "SECTION_" + m + "/BUTTON_" + m + "/text_" + m);
                labels[i].text = "STR_MONTH" + (i + 1);
            }
            // The twelve labels go to the localizedText on the popup's DocumentRoot in month
            // order, 1 to 12.
            Scene.Add<localizedText>("Canvas-timeWarp/DocumentRoot").textList = labels;
            Btn(warp + "BUTTON_use");
        }

        /// <summary>
        /// Builds the strategy list screen with a single NODE_strategy under the scroll content,
        /// which is handed to the view as refNode, and loads nine icon textures and nine
        /// caption-background textures.
        /// </summary>
        static void BuildStrategy()
        {
            const string root = "Canvas-strategy/DocumentRoot/";
            Scene.Add<Canvas>("Canvas-strategy");
            strategyViewObserver view = Scene.Add<strategyViewObserver>("Canvas-strategy/ViewObserver");
            Btn(root + "BUTTON_back");
            Scene.Add<VerticalLayoutGroup>(root + "VSCROLL_list/VIEWPORT/CONTENT");
            GameObject node = Scene.Obj(root + "VSCROLL_list/VIEWPORT/CONTENT/NODE_strategy");
            view.refNode = Comp<RectTransform>(node);
            Scene.Add<Image>(node, "IMAGE_listIcon/image_listIcon01");
            Scene.Add<Image>(node, "IMAGE_listCaptionBg/image_listCaptionBg01");
            Scene.Add<Text>(node, "TEXT_listCaption/text_listCaption");
            Scene.Add<Text>(node, "TEXT_listCaption/TEXT_coinNumber/text_coinNumber");
            Scene.Add<Text>(node, "TEXT_listInfo/text_listInfo");
            Btn(node, "BUTTON_start");
            Scene.Add<Image>(node, "BUTTON_execute").sprite = Scene.Sprite("strategy_execute");
            // The execute image starts hidden, while the no-money and recommend images keep their
            // state.
            Scene.Obj(node, "BUTTON_execute").SetActive(false);
            Scene.Add<Image>(node, "BUTTON_nomoney").sprite = Scene.Sprite("strategy_nomoney");
            Scene.Add<Image>(node, "IMAGE_recommend/image_recommend").sprite = Scene.Sprite("strategy_recommend");
            view.Spacing = 14;
            // The two texture arrays are parallel and nine long: i = 0 loads Textures/strategy01
            // and Textures/strategy_caption01, and Resources.Load leaves null for a missing
            // texture.
            view.strategyImageList = new Texture2D[9];
            view.strategyCaptionBGImageList = new Texture2D[9];
            for (int i = 0; i < 9; i++)
            {
                view.strategyImageList[i] = Resources.Load<Texture2D>("Textures/strategy" + (i + 1).ToString("D2"));
                view.strategyCaptionBGImageList[i] = Resources.Load<Texture2D>("Textures/strategy_caption" + (i + 1).ToString("D2"));
            }
        }

        static void BuildOption()
        {
            const string root = "Canvas-option/DocumentRoot/";
            Scene.Add<Canvas>("Canvas-option");
            optionViewObserver view = Scene.Add<optionViewObserver>("Canvas-option/ViewObserver");
            view.refHelpCanvas = Scene.Add<Canvas>("Canvas-help");
            Btn(root + "BUTTON_back");
            // Each section name appears twice, once for its on button and once for its off button,
            // while the numbering runs 01 to 06 across all six.
            string[] sections = { "SECTION_bgm", "SECTION_bgm", "SECTION_se", "SECTION_se", "SECTION_push", "SECTION_push" };
            for (int i = 0; i < 6; i++)
            {
                string n = (i + 1).ToString("D2");
                // Even i means on and odd i means off: i = 0 gives
                // SECTION_bgm/SECTION_on01/BUTTON_on01, i = 1 gives
                // SECTION_bgm/SECTION_off02/BUTTON_off02, and i = 4 gives
                // SECTION_push/SECTION_on05/BUTTON_on05.
                string onOff = i % 2 == 0 ? "on" : "off";
                Btn(root + sections[i] + "/SECTION_" + onOff + n + "/BUTTON_" + onOff + n);
            }
            Btn(root + "SECTION_help/BUTTON_look");
            Btn(root + "BUTTON_rule");
            Btn(root + "BUTTON_specificCommercial ");
            Btn(root + "BUTTON_privacy");

            // the other-apps icon (inspector: onClick -> Tap)
            RecommendIcon recommend = Scene.Add<RecommendIcon>(root + "BUTTON_recommend");
            Btn(root + "BUTTON_recommend").onClick.AddPersistentListener(recommend.Tap);
        }

        static void BuildSns()
        {
            // screenshot -> share window (ScreenShot.takenScreenShotEvent -> SnsManager.OnTakenScreenShot)
            GameObject obj = Scene.Obj("SnsManager");
            SnsManager sns = Comp<SnsManager>(obj);
            sns.screenShot = Comp<Pririmex.ScreenShot>(obj);
            sns.postSNS = Comp<Pririmex.PostSNS>(obj);
            // A new ScreenShotEvent is created first, so OnTakenScreenShot is the one listener
            // added to it here.
            sns.screenShot.takenScreenShotEvent = new Pririmex.ScreenShotEvent();
            sns.screenShot.takenScreenShotEvent.AddPersistentListener(sns.OnTakenScreenShot);

            Scene.Add<Canvas>("Canvas-screenShot");
            Scene.Add<screenShotViewObserver>("Canvas-screenShot/ViewObserver");
            Btn("Canvas-screenShot/DocumentRoot/BUTTON_back");
            Btn("Canvas-screenShot/DocumentRoot/BUTTON_share");
            // refCameraWindow points at the share canvas added just above.
            sns.refCameraWindow = Scene.Get<Canvas>("Canvas-screenShot");
        }
    }
}
