// Scene part: customers (customerManager, customer prefab), the cat, effects (confetti), the debug manager and the debug menu (Canvas-Debug).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using static Host.Scene;

namespace Host
{
    public static class CustomersCatDebug
    {
        public static void Build()
        {
            // The weighted draw that customerManager and catManager (and bookManager, workManager) use.
            Scene.Add<RandomEntry>("RandomEntry");
            BuildCustomers();
            BuildCat();
            BuildEffects();
            BuildDebug();
        }


        // The x of a side's base point (BGManager moves the camera there; the front part sets them).
        static float SideX(BGManager.BG side)
        {
            return Scene.Get<BGManager>("BGManager").basePoint[(int)side].transform.position.x;
        }

        static GameObject Point(string path, float x, float y)
        {
            GameObject go = Scene.Obj(path);
            go.transform.position = new Vector3(x, y, 0f);
            return go;
        }

        static void BuildCustomers()
        {
            Scene.Add<Canvas>("Canvas-customer");

            // The customer prefab: sprite, collider for OnMouseOver, tag for the debug "wither all".
            GameObject prefab = Scene.Prefab("customer");
            prefab.tag = "Customer";
            SpriteRenderer sr = prefab.AddComponent<SpriteRenderer>();
            prefab.AddComponent<BoxCollider2D>();
            customer c = prefab.AddComponent<customer>();
            c.spriteRenderer = sr;
            c.moveState = customerManager.MOVE_STATE.CREATE;

            customerManager m = Scene.Add<customerManager>("customerManager");
            m.customerBase = prefab;

            // World units are pixels: customers walk between y -240 and -70; grp1 is the road side, grp2 the shop side.
            float road = SideX(BGManager.BG.ROAD), shop = SideX(BGManager.BG.SHOP);
            float[] xs = { -200f, -100f, 0f, 100f, 200f };
            float[] ys = { -220f, -150f, -90f };
            List<GameObject> g1 = new List<GameObject>(), g2 = new List<GameObject>();
            int n = 0;
            foreach (float y in ys)
                foreach (float x in xs)
                {
                    g1.Add(Point("customerManager/movePointRoad/point" + n, road + x, y));
                    g2.Add(Point("customerManager/movePointShop/point" + n, shop + x, y));
                    n++;
                }
            m.randomMovePointGrpObj1 = g1.ToArray();
            m.randomMovePointGrpObj2 = g2.ToArray();

            // Exits: off the left, off the right, and below the screen (index 2: type E keeps its y).
            float left = Mathf.Min(road, shop) - 500f, right = Mathf.Max(road, shop) + 500f;
            m.randomGoOutPointObj = new GameObject[]
            {
                Point("customerManager/goOutPoint/point0", left, -200f),
                Point("customerManager/goOutPoint/point1", right, -200f),
                Point("customerManager/goOutPoint/point2", (left + right) / 2f, -600f),
            };

            // Entry points, offset by the camera's x: two above and two below, at the left and right edges.
            m.randomEntryPoint = new GameObject[]
            {
                Point("customerManager/entryPoint/point0", -300f, 60f),
                Point("customerManager/entryPoint/point1", 300f, 60f),
                Point("customerManager/entryPoint/point2", -300f, -360f),
                Point("customerManager/entryPoint/point3", 300f, -360f),
            };

            m.rare2weight = new int[] { 100, 50, 20, 8, 3 };

            // One move info a customer. Speeds are pixels per second, except where the code uses them as durations
            // (create F, go-out C/D/E): there they are seconds.
            m.charaInfoList = new customerManager.CharaInfo[48];
            for (int i = 0; i < 48; i++)
            {
                customerManager.CharaInfo info = new customerManager.CharaInfo();
                info.createMoveType = (customerManager.CREATE_MOVE_TYPE)(i % 7);
                info.moveType = (customerManager.MOVE_TYPE)((i / 7 + i) % 7);
                info.goOutMoveType = (customerManager.GO_OUT_MOVE_TYPE)((i + 3) % 7);
                info.kareMoveType = (customerManager.KARE_MOVE_TYPE)(i % 5);
                info.createMoveSpeed = info.createMoveType == customerManager.CREATE_MOVE_TYPE.F ? 3f : 400f;
                info.moveSpeed = 80f;
                info.goOutMoveSpeed = (info.goOutMoveType == customerManager.GO_OUT_MOVE_TYPE.C
                    || info.goOutMoveType == customerManager.GO_OUT_MOVE_TYPE.D
                    || info.goOutMoveType == customerManager.GO_OUT_MOVE_TYPE.E) ? 1.5f : 400f;
                m.charaInfoList[i] = info;
            }
        }

        static void BuildCat()
        {
            Scene.Add<Canvas>("Canvas-cat");
            catManager cat = Scene.Add<catManager>("catManager");

            // 16 spots: 0..4 on the shop side, 5..15 on the road side (DAY). Each spot's image sits at local 0 under its place.
            catManager.TYPE[] types = { catManager.TYPE.SLEEP, catManager.TYPE.YAWN, catManager.TYPE.TAIL, catManager.TYPE.HIGH };
            cat.info = new catManager.Info[16];
            float road = SideX(BGManager.BG.ROAD), shop = SideX(BGManager.BG.SHOP);
            for (int i = 0; i < 16; i++)
            {
                bool shopSide = i < 5;
                int k = shopSide ? i : i - 5;
                string place = "Canvas-cat/CatPos" + i.ToString("D2");
                Point(place, (shopSide ? shop : road) - 250f + k * 50f, -60f + (k % 3) * 40f);
                Image image = Img(place + "/cat");
                cat.info[i].position = image.gameObject;
                cat.info[i].side = shopSide ? BGManager.BG.SHOP : BGManager.BG.ROAD;
                cat.info[i].type = types[i % 4];
                cat.info[i].isFlip = i % 2 == 1;
            }

            cat.jumpImage = Scene.Sprite("cat_jump");
            cat.sleepImage = Sprites("cat_sleep", 3);
            cat.sleepIdleAnimIndex = new int[] { 1, 1, 2, 2, 3, 3, 2, 2 };
            cat.sleepActionAnimIndex = new int[] { 1, 2, 3, 2, 1 };
            cat.yawnImage = Sprites("cat_yawn", 3);
            cat.yawnIdleAnimIndex = new int[] { 1, 1, 1, 1, 2, 2 };
            cat.yawnActionAnimIndex = new int[] { 1, 2, 3, 3, 3, 2, 1 };
            cat.tailImage = Sprites("cat_tail", 3);
            cat.tailIdleAnimIndex = new int[] { 1, 2, 1, 2 };
            cat.tailActionAnimIndex = new int[] { 1, 2, 3, 2, 3, 2, 1 };
            cat.highImage = Sprites("cat_high", 3);
            cat.highIdleAnimIndex = new int[] { 1, 1, 2, 2 };
            cat.highActionAnimIndex = new int[] { 1, 2, 3, 3, 2, 1 };
            cat.respawnWaitTime = 60f;
        }

        static Sprite[] Sprites(string name, int count)
        {
            Sprite[] s = new Sprite[count];
            for (int i = 0; i < count; i++) s[i] = Scene.Sprite(name + (i + 1).ToString("D2"));
            return s;
        }

        static void BuildEffects()
        {
            // Effects spawn under the effectManager's parent.
            effectManager effects = Scene.Add<effectManager>("Game/effectManager");

            GameObject build = Scene.Prefab("effect_facilityBuild");
            build.AddComponent<SpriteRenderer>().sprite = Scene.Sprite("effect_facilityBuild");

            // GRATS: confetti over the screen (CreateConfetti makes 100 Confetti, each destroys itself below y -600).
            GameObject confetti = Scene.Prefab("confetti");
            confetti.AddComponent<SpriteRenderer>();
            confetti.AddComponent<Confetti>().colorSprite = Sprites("confetti", 5);
            GameObject grats = Scene.Prefab("effect_GRATS");
            grats.AddComponent<CreateConfetti>().confettiObj = confetti;

            effects.effectList = new GameObject[] { build, grats };
        }

        static void BuildDebug()
        {
            const string doc = "Canvas-Debug/DocumentRoot/";
            // Canvas-Debug stays active while building: debugMenuCreator.Awake finds it, and hides it in a release build.
            Scene.Add<Canvas>("Canvas-Debug");

            // The debug button opens and closes the list of debug functions; holding the screen 3 s hides or shows it.
            GameObject scroll = Scene.Obj(doc + "ScrollView");
            DebugFunctionListCreator list = Scene.Add<DebugFunctionListCreator>(doc + "ScrollView/Viewport/Content");
            Button debugButton = Btn(doc + "BUTTON_debug");
            Txt(doc + "BUTTON_debug/text_debug").text = "DEBUG";
            DebugMenuOnOff onOff = Scene.Add<DebugMenuOnOff>(doc + "BUTTON_debug");
            onOff.refScrollView = scroll;
            debugButton.onClick.AddPersistentListener(onOff.OnToggle);
            Text debugText = Txt(doc + "TEXT_debug");
            debugText.text = "DEBUG MODE";

            // A debug function button (debugFunctionViewObserver): DebugFunctionListCreator clones it into Content.
            GameObject template = Scene.Prefab("debugFunction");
            template.AddComponent<Image>();
            Button execute = template.AddComponent<Button>();
            debugFunctionViewObserver fn = template.AddComponent<debugFunctionViewObserver>();
            fn.refExecuteButton = execute;
            fn.refDescriptionText = Scene.Obj(template, "text_description").AddComponent<Text>();
            list.refTemplate = template;

            debugMenuCreator creator = Scene.Add<debugMenuCreator>("Canvas-Debug/debugMenuCreator");
            creator.refDebugFunctionContent = list.gameObject;

            debugMenuCount count = Scene.Add<debugMenuCount>(doc + "TEXT_menuCount");
            count.text = Txt(doc + "TEXT_menuCount");

            // The error window and the progress (auto-play) window.
            debugManager dm = Scene.Add<debugManager>("debugManager");
            dm.debugButton = debugButton.gameObject;
            dm.debugText = debugText.gameObject;
            dm.refErrorWindow = Img(doc + "WINDOW_error").gameObject;
            dm.refErrorText = Txt(doc + "WINDOW_error/text_error").gameObject;
            dm.refErrorDescription = Txt(doc + "WINDOW_error/text_description").gameObject;
            const string auto = doc + "WINDOW_autoPlay/";
            dm.refAutoPlayWindow = Img(doc + "WINDOW_autoPlay").gameObject;
            dm.refCaption = Txt(auto + "text_caption");
            dm.refCaption.text = "オートプレイ中";
            dm.refPlayTime = Txt(auto + "text_playTime");
            dm.refGoodsComp = Txt(auto + "text_goodsComp");
            dm.refGachaComp = Txt(auto + "text_gachaComp");
            dm.refCustomerComp = Txt(auto + "text_customerComp");
            dm.refLetterComp = Txt(auto + "text_letterComp");
            dm.refCustomerTap = Txt(auto + "text_customerTap");
            dm.refBookWork = Txt(auto + "text_bookWork");
            dm.compTime = new string[] { "", "", "", "", "" };
            dm.isComp = new bool[5];

            scroll.SetActive(false);
            dm.refErrorWindow.SetActive(false);
            dm.refAutoPlayWindow.SetActive(false);
        }
    }
}
