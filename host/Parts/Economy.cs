// Main-scene part of GameManager, coins, goods, the menu icons, facilities, the shop and IAP, the stock and the fever screen.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;

using static Host.Scene;

namespace Host
{
    public static class Economy
    {
        /// <summary>
        /// Order matters here: the icons (and their globalViewObserver) are added before
        /// GameManager, the coin and goods managers before the section builders, and the five menu
        /// canvases are turned off only at the very end, after every builder has added its objects
        /// under them.
        /// </summary>
        public static void Build()
        {
            Scene.Add<constantParam>("constantParam");
            // the price colours of the facility and strategy lists (Orange, Red: the class's defaults)
            Scene.Add<TemplateFontReference>("TemplateFontReference");

            // bottom menu icons: 0 stock, 1 facility, 2 gacha, 3 book, 4 shop. Before GameManager: globalViewObserver.Start hides
            // the new marks, then GameManager.Start loads the book and shows the mark of what is new.
            Scene.Add<Canvas>("Canvas-global");
            globalViewObserver global = Scene.Add<globalViewObserver>("Canvas-global/ViewObserver");
            string[] icons = { "BUTTON_stock", "BUTTON_facility", "BUTTON_gacha", "BUTTON_book", "BUTTON_shop" };
            string[] menus = { "Canvas-stock", "Canvas-facility", "Canvas-gacha", "Canvas-book", "Canvas-shop" };
            // Icon i pairs icons[i] with menus[i], so both arrays must stay the same length and
            // order; i = 2, for example, ties BUTTON_gacha to Canvas-gacha.
            global.iconList = new globalViewObserver.Icon[icons.Length];
            for (int i = 0; i < icons.Length; i++)
            {
                global.iconList[i].refIcon = Btn("Canvas-global/DocumentRoot/" + icons[i]);
                global.iconList[i].activateCanvas = Scene.Add<Canvas>(menus[i]);
                // Every icon gets its own IMAGE_new child, and all of them share the "icon_new"
                // sprite.
                Image newMark = Scene.Add<Image>("Canvas-global/DocumentRoot/" + icons[i] + "/IMAGE_new");
                newMark.sprite = Scene.Sprite("icon_new");
                global.iconList[i].newMark = newMark.gameObject;
            }

            // GameManager
            GameManager gm = Scene.Add<GameManager>("GameManager");
            // GameManager keeps the fever canvas, the notification component and the review
            // canvas; the fever and review canvases are switched off at the end of Build.
            gm.refFeverCanvas = Scene.Add<Canvas>("Canvas-fever");
            gm.localNotification = Scene.Add<Pririmex.LocalNotification>("LocalNotification");
            gm.reviewWindow = Scene.Add<Canvas>("Canvas-review");

            // coins and goods fly over their own canvas to the front's counters and the book icon
            Canvas coinCanvas = Scene.Add<Canvas>("Canvas-coin");
            // Coins fly on coinCanvas. Kinds 0 and 1 both head for SECTION_coin on the front,
            // while the gacha coin heads for SECTION_gachaCoin.
            coinManager coins = Scene.Add<coinManager>("coinManager");
            coins.rootCanvas = coinCanvas;
            coins.coinObj = CoinPrefab("coin", "Canvas-main_front/DocumentRoot/SECTION_coin", 0);
            coins.kareCoinObj = CoinPrefab("kareCoin", "Canvas-main_front/DocumentRoot/SECTION_coin", 1);
            coins.gachaCoinObj = CoinPrefab("gachaCoin", "Canvas-main_front/DocumentRoot/SECTION_gachaCoin", 2);

            goodsManager goods = Scene.Add<goodsManager>("goodsManager");
            goods.rootCanvas = coinCanvas;
            GameObject goodsObj = Scene.Prefab("goods");
            // Goods use the same flying canvas as the coins.
            GoodsMove goodsMove = goodsObj.AddComponent<GoodsMove>();
            goodsMove.image = goodsObj.AddComponent<Image>();
            // The goal is a path string. It has to match the book icon's path built above
            // ("Canvas-global/DocumentRoot/" + "BUTTON_book"), or the goods lose their target.
            goodsMove.goalObjectName = "Canvas-global/DocumentRoot/BUTTON_book";
            goods.goodsObj = goodsObj;

            BuildFacility();
            BuildShop(gm);
            BuildStock();
            BuildFever();

            foreach (string menu in new[] { "Canvas-stock", "Canvas-facility", "Canvas-shop", "Canvas-fever", "Canvas-review" })
                Scene.Obj(menu).SetActive(false);
        }


        /// <summary>
        /// Places the object at a world position and gives its SpriteRenderer the sprite named
        /// after the GameObject's own name, so every object placed here needs a sprite of the same
        /// name.
        /// </summary>
        static GameObject Place(string path, float x, float y)
        {
            GameObject go = Scene.Obj(path);
            go.transform.position = new Vector3(x, y, 0f);
            Comp<SpriteRenderer>(go).sprite = Scene.Sprite(go.name);
            return go;
        }

        // kind: 0 coin, 1 kare coin, 2 gacha coin; finish is wired on the prefab to its own reward hook
        static GameObject CoinPrefab(string name, string goal, int kind)
        {
            GameObject coin = Scene.Prefab(name);
            CoinMove move = coin.AddComponent<CoinMove>();
            move.image = coin.AddComponent<Image>();
            move.image.sprite = Scene.Sprite(name);
            move.goalObjectName = goal;
            // Each prefab gets a fresh event with exactly one persistent listener. Any kind other
            // than 0 or 1 falls through to AddGachaCoin.
            move.finish = new UnityEvent();
            if (kind == 0) move.finish.AddPersistentListener(move.AddCoin);
            else if (kind == 1) move.finish.AddPersistentListener(move.AddKareCoin);
            else move.finish.AddPersistentListener(move.AddGachaCoin);
            return coin;
        }

        static void BuildFacility()
        {
            // the facilities on the map (0,1,3,4,5,6,7,9 in the shop, the rest on the road), bench and beckoning cat by season
            facilityManager fm = Scene.Add<facilityManager>("facilityManager");
            // (the shop side is around x 0, the road side around x 640: BGManager's base points)
            fm.facilityObj = new GameObject[15];
            for (int i = 0; i < 15; i++)
            {
                // Worked example: i = 7 is a shop facility, so x = 0 - 200 + (7 % 5) * 100 = 0 and
                // y = -100 + (7 / 5) * 80 = -20. i = 12 is on the road, giving x = 640 - 200 + 200
                // = 640 and y = 60. Its object is named facility13.
                bool shop = i == 0 || i == 1 || i == 3 || i == 4 || i == 5 || i == 6 || i == 7 || i == 9;
                fm.facilityObj[i] = Place("Game/FACILITY/facility" + (i + 1).ToString("D2"), (shop ? 0f : 640f) - 200f + (i % 5) * 100f, -100f + (i / 5) * 80f);
            }
            fm.benchObj = new GameObject[4];
            fm.manekinekoObj = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // All four bench variants share one spot at (700, -200), and all four
                // beckoning-cat variants share (540, -150).
                fm.benchObj[i] = Place("Game/FACILITY/bench" + (i + 1).ToString("D2"), 700f, -200f);
                fm.manekinekoObj[i] = Place("Game/FACILITY/manekineko" + (i + 1).ToString("D2"), 540f, -150f);
            }
            fm.paidObject = new GameObject[2];
            // Index 1 holds the gold beckoning cat, placed on the shop side.
            fm.paidObject[1] = Place("Game/FACILITY/goldManekineko", 150f, -150f);

            // the facility menu (its observer is spelled "viewObserver")
            const string root = "Canvas-facility/DocumentRoot/";
            Scene.Add<Canvas>("Canvas-facility");
            facilityMenuViewObserver view = Scene.Add<facilityMenuViewObserver>("Canvas-facility/viewObserver");
            Btn(root + "BUTTON_back");
            // the list scrolls in steps of a node (195) and its spacing (14); the view shows 615 from the content's left edge (pivot) at -307.5
            ScrollRect scroll = Scene.Add<ScrollRect>(root + "HSCROLL_list");
            // With the pivot on the left edge, -307.5 is half of the 615 viewport width, which
            // puts the content's left edge at the viewport's left edge.
            scroll.content = Scene.Add<RectTransform>(root + "HSCROLL_list/VIEWPORT/CONTENT");
            scroll.content.pivot = new Vector2(0f, 0.5f);
            scroll.content.anchoredPosition = new Vector2(-307.5f, 0f);
            scroll.viewport = Scene.Add<RectTransform>(root + "HSCROLL_list/VIEWPORT");
            scroll.viewport.sizeDelta = new Vector2(615f, 300f);
            Scene.Add<HorizontalLayoutGroup>(root + "HSCROLL_list/VIEWPORT/CONTENT");
            scroll.horizontalScrollbar = Scene.Add<Scrollbar>(root + "HSCROLL_list/HBAR");
            Btn(root + "BUTTON_arrowRight");
            Scene.Add<Image>(root + "BUTTON_arrowRight/btn_arrow");
            Btn(root + "BUTTON_arrowLeft");
            Scene.Add<Image>(root + "BUTTON_arrowLeft/btn_arrow");
            Btn(root + "SECTION_warp/BUTTON_warpCandy");
            Btn(root + "SECTION_warp/BUTTON_warpToy");
            Btn(root + "SECTION_warp/BUTTON_warpEtc");

            // The facility node is the row template. Its 195 width is the scroll step mentioned
            // above, and its 300 height matches the viewport.
            GameObject node = Scene.Obj(root + "HSCROLL_list/VIEWPORT/CONTENT/NODE_facility");
            view.refNode = Comp<RectTransform>(node);
            view.refNode.sizeDelta = new Vector2(195f, 300f);
            Scene.Add<Text>(node, "TEXT_captionList/text_captionList");
            Scene.Add<Text>(node, "SECTION_coin/TEXT_coinNumber/text_coinNumber");
            Scene.Add<Text>(node, "TEXT_listInfo/text_listInfo");
            Scene.Add<Image>(node, "IMAGE_listBG/image_listBG01");
            Scene.Add<Image>(node, "IMAGE_facility/image_facility01");
            Btn(node, "BUTTON_buy");
            // The bought and gray-out overlays have fixed sprites. The list background and
            // facility image children get no sprite here.
            Scene.Add<Image>(node, "IMAGE_bought").sprite = Scene.Sprite("facility_bought");
            Scene.Add<Image>(node, "IMAGE_ButtonGrayOut").sprite = Scene.Sprite("facility_grayOut");
            // the lock panel lies over the whole row, its buy button too
            Scene.Add<Image>(node, "SECTION_lock").rectTransform.sizeDelta = view.refNode.sizeDelta;
            Scene.Add<Text>(node, "SECTION_lock/TEXT_releaseInfo/text_releaseInfo");

            view.refReverseArrow = Scene.Obj(root + "BUTTON_arrowLeft/btn_arrow");
            view.refMoneyText = Scene.Add<Text>(root + "SECTION_coin/TEXT_coinNumber/text_coinNumber");
            view.Spacing = 14f;
            view.facilityBoughtImage = new Sprite[15];
            // Index i uses "facility" plus i + 1 in two digits, the same names as the map objects
            // above; index 0 is facility01.
            for (int i = 0; i < 15; i++) view.facilityBoughtImage[i] = Scene.Sprite("facility" + (i + 1).ToString("D2"));
            // Three backgrounds in the order food, toy, etc., alongside the three warp buttons for
            // candy, toy and etc.
            view.listBG = new[] { Scene.Sprite("list_bg_food"), Scene.Sprite("list_bg_toy"), Scene.Sprite("list_bg_etc") };
            view.refLight = new GameObject[3];
            for (int i = 0; i < 3; i++) view.refLight[i] = Scene.Add<Image>(root + "IMAGE_light" + (i + 1).ToString("D2")).gameObject;
        }

        static void BuildShop(GameManager gm)
        {
            // the store: items 0/1/2 grant through GameManager
            IAPManager iap = Scene.Add<IAPManager>("IAPManager");
            // The ids and grants pair up by index. "manekineko" is granted through BuyNekoFinish
            // and "goldmanekineko" through BuyGodFinish.
            string[] ids = { "rainbowball", "manekineko", "goldmanekineko" };
            UnityAction[] grants = { gm.BuyRainbowBallFinish, gm.BuyNekoFinish, gm.BuyGodFinish };
            iap.IAPItemList = new IAPManager.IAPItem[3];
            for (int i = 0; i < 3; i++)
            {
                // Every item is non-consumable. Its cancel event starts empty and gets no listener
                // here.
                iap.IAPItemList[i].type = ProductType.NonConsumable;
                iap.IAPItemList[i].ID = ids[i];
                iap.IAPItemList[i].buyFunction = new UnityEvent();
                iap.IAPItemList[i].cancelFunction = new UnityEvent();
                iap.IAPItemList[i].buyFunction.AddPersistentListener(grants[i]);
            }

            const string root = "Canvas-shop/DocumentRoot/";
            Scene.Add<Canvas>("Canvas-shop");
            shopViewObserver view = Scene.Add<shopViewObserver>("Canvas-shop/ViewObserver");
            Btn(root + "BUTTON_back");
            string[] sections = { "SECTION_rainbowBall", "SECTION_beckoningCat", "SECTION_sevenLukyGots" };
            view.refLight = new GameObject[3];
            view.refPriceText = new Text[3];
            for (int i = 0; i < 3; i++)
            {
                // Children are numbered from 01. For i = 1 this gives
                // SECTION_beckoningCat/BUTTON_buy02 and TEXT_price02/text_price02, so refPriceText
                // follows the same order as IAPItemList.
                string n = (i + 1).ToString("D2");
                Scene.Add<Image>(root + sections[i] + "/SECTION_bought" + n);
                Btn(root + sections[i] + "/BUTTON_buy" + n);
                view.refPriceText[i] = Scene.Add<Text>(root + sections[i] + "/TEXT_price" + n + "/text_price" + n);
                view.refLight[i] = Scene.Add<Image>(root + "IMAGE_light" + n).gameObject;
            }
            // These three buttons get no listeners in this file.
            Btn(root + "BUTTON_rule");
            Btn(root + "BUTTON_specificCommercial ");
            Btn(root + "BUTTON_restora");
        }

        static void BuildStock()
        {
            // the stock timer: its ExecManager (before stockManager, so it wakes first) ends through stockManager.Finish
            GameObject obj = Scene.Obj("stockManager");
            ExecManager exec = Comp<ExecManager>(obj);
            stockManager stock = Comp<stockManager>(obj);
            // The listener is persistent, so it is stored with the ExecManager's execEnd event.
            exec.execEnd.AddPersistentListener(stock.Finish);

            // the front's countdown
            stock.refMainStockSlider = Scene.Add<Slider>("Canvas-main_front/DocumentRoot/SECTION_stock/HSLIDER_stock");
            stock.refMainStockTimeText = Scene.Add<Text>("Canvas-main_front/DocumentRoot/SECTION_stock/TEXT_stockTime/text_stockTime");

            // the goods on the shelves (shown when a stock starts): the plain shelf (4 images), then shelves that come with a facility
            int[] facility = { -1, 0, 5 };
            int[] count = { 4, 2, 2 };
            stock.stockObjList = new stockManager.StockObj[facility.Length];
            for (int i = 0; i < facility.Length; i++)
            {
                stock.stockObjList[i].facilityID = facility[i];
                stock.stockObjList[i].stockImage = new Image[count[i]];
                stock.stockObjList[i].isFade = new bool[count[i]];
                for (int j = 0; j < count[i]; j++)
                {
                    Image image = Scene.Add<Image>("Canvas-stockShelf/SECTION_shelf" + i.ToString("D2") + "/IMAGE_stock" + (j + 1).ToString("D2"));
                    image.sprite = Scene.Sprite("stock" + i.ToString("D2") + "_" + (j + 1).ToString("D2"));
                    stock.stockObjList[i].stockImage[j] = image;
                    // Every stock image and every shelf starts inactive.
                    image.gameObject.SetActive(false);
                }
                Scene.Obj("Canvas-stockShelf/SECTION_shelf" + i.ToString("D2")).SetActive(false);
            }
            Scene.Add<Canvas>("Canvas-stockShelf");

            // the stock menu
            const string root = "Canvas-stock/DocumentRoot/";
            Scene.Add<Canvas>("Canvas-stock");
            stockMenuViewObserver view = Scene.Add<stockMenuViewObserver>("Canvas-stock/ViewObserver");
            Btn(root + "BUTTON_back");
            view.refLight = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                string n = (i + 1).ToString("D2");
                Btn(root + "BUTTON_start" + n);
                // All five execute sections share the "stock_execute" sprite, and each start
                // button has a light numbered like it.
                Scene.Add<Image>(root + "SECTION_execute" + n).sprite = Scene.Sprite("stock_execute");
                view.refLight[i] = Scene.Add<Image>(root + "IMAGE_light" + n).gameObject;
            }
            view.strategyPopup = Btn(root + "BUTTON_strategy");
            Scene.Add<Text>(root + "BUTTON_strategy/TEXT_strategy/text_strategy");
            Scene.Add<Image>(root + "BUTTON_strategy/IMAGE_strategy/image_strategy");
            view.strategyCanvas = Scene.Add<Canvas>("Canvas-strategy");
            view.refMoneyText = Scene.Add<Text>(root + "SECTION_coin/TEXT_coinNumber/text_coinNumber");
            view.strategyImageList = new Texture2D[9];
            // Nine strategy textures, Textures/strategy01 to strategy09, are loaded from
            // Resources. Resources.Load returns null for any file that is missing.
            for (int i = 0; i < 9; i++) view.strategyImageList[i] = Resources.Load<Texture2D>("Textures/strategy" + (i + 1).ToString("D2"));
        }

        static void BuildFever()
        {
            const string root = "Canvas-fever/DocumentRoot/";
            Scene.Add<Canvas>("Canvas-fever");
            feverViewObserver view = Scene.Add<feverViewObserver>("Canvas-fever/ViewObserver");
            view.refGauge = Scene.Add<Image>(root + "IMAGE_gauge/image_gauge");
            view.refLightObject = new[] { Scene.Add<Image>(root + "IMAGE_light01").gameObject, Scene.Add<Image>(root + "IMAGE_light02").gameObject };
            view.refFeverBG = new[] { Scene.Add<Image>(root + "IMAGE_feverBG01").gameObject, Scene.Add<Image>(root + "IMAGE_feverBG02").gameObject };
            view.text = new GameObject[3];
            // Three texts: the first and third both read "FEVER", and the second reads "ULTRA".
            string[] words = { "FEVER", "ULTRA", "FEVER" };
            for (int i = 0; i < 3; i++)
            {
                Text t = Scene.Add<Text>(root + "TEXT_fever" + (i + 1).ToString("D2"));
                t.text = words[i];
                view.text[i] = t.gameObject;
            }
            // This is the same self-ad icon object that SdkGlue.BuildAds sets up.
            view.AdIcon = Scene.Obj("Canvas-main_front/DocumentRoot/BUTTON_adIcon");
        }
    }
}
