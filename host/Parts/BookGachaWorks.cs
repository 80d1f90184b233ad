// Scene part: picture book, profiles and letters, gacha, works, help, information toasts, the letter icon, init.
using UnityEngine;
using UnityEngine.UI;

using static Host.Scene;

namespace Host
{
    /// <summary>
    /// Each Build step creates objects by path through Scene, then fills the observers' and
    /// managers' reference fields from them.
    /// </summary>
    public static class BookGachaWorks
    {
        public static void Build()
        {
            // The init component sits at its own root, added before any menu.
            Scene.Add<init>("init");
            BuildInformation();
            BuildBookProfile();
            BuildBook();
            BuildGacha();
            BuildWorks();
            BuildHelp();
            BuildInside();

            // Menus start hidden (globalViewObserver, mainFrontViewObserver and the rainbow menu open the canvases).
            Scene.Obj("Canvas-book").SetActive(false);
            Scene.Obj("Canvas-bookProfile").SetActive(false);
            Scene.Obj("Canvas-gacha").SetActive(false);
            Scene.Obj("Canvas-work").SetActive(false);
            Scene.Obj("Canvas-workStart").SetActive(false);
            Scene.Obj("Canvas-workAchievement").SetActive(false);
            // The help starts shown: at the first start it is the tutorial, later helpManager.OnEnable hides it at once.
            Scene.Obj("Canvas-help").SetActive(true);
        }

        // UI objects sit on a RectTransform, as in Unity.

        static void BuildInformation()
        {
            Scene.Add<Canvas>("Canvas-information");
            informationViewObserver info = Scene.Add<informationViewObserver>("Canvas-information/ViewObserver");
            // The toast order fixes refInformationImage's indexes: 0 letter up to 5 work.
            string[] toasts = { "IMAGE_letter", "IMAGE_customer", "IMAGE_goods", "IMAGE_rainbowBall", "IMAGE_facility", "IMAGE_work" };
            info.refInformationImage = new GameObject[toasts.Length];
            for (int i = 0; i < toasts.Length; i++)
            {
                // A toast is a picture: its placeholder sprite names it on the screen.
                Image toast = Img("Canvas-information/DocumentRoot/" + toasts[i]);
                // Substring(6) drops the six-letter "IMAGE_" prefix, so "IMAGE_letter" gets the
                // sprite "information_letter".
                toast.sprite = Scene.Sprite("information_" + toasts[i].Substring(6));
                info.refInformationImage[i] = toast.gameObject;
            }
            Image complete = Img("Canvas-information/DocumentRoot/IMAGE_complete");
            complete.sprite = Scene.Sprite("information_complete");
            // The complete toast starts hidden; only the six toasts start active.
            complete.gameObject.SetActive(false);
            info.refComplete = complete.gameObject;
        }

        static void BuildBookProfile()
        {
            // The canvas is kept so bookManager can open and close the whole profile.
            Canvas canvas = Scene.Add<Canvas>("Canvas-bookProfile");
            bookProfileViewObserver view = Scene.Add<bookProfileViewObserver>("Canvas-bookProfile/ViewObserver");
            const string doc = "Canvas-bookProfile/DocumentRoot/";
            Btn(doc + "BUTTON_close");
            Btn(doc + "BUTTON_share");
            view.refCaptionText = Txt(doc + "TEXT_caption/text_caption");
            view.refDescriptionText = Txt(doc + "TEXT_description/text_description");
            view.refImage = Img(doc + "IMAGE_picture/image_picture");

            // refSection by bookManager.CATEGORY: GOODS, GACHA, CUSTOMER, LETTER.
            view.refSection = new GameObject[4];
            // Indexes 0 to 2 are set here; 3, the letter, is filled further down once its section
            // exists.
            view.refSection[0] = Scene.Obj(doc + "SECTION_goods");
            view.refSection[1] = Scene.Obj(doc + "SECTION_gacha");
            view.refSection[2] = Scene.Obj(doc + "SECTION_customer");
            view.gachaStar = new GameObject[5];
            view.customerStar = new GameObject[5];
            // Five stars for each section, named IMAGE_star01 to IMAGE_star05 from i + 1.
            for (int i = 0; i < 5; i++)
            {
                Image star = Img(doc + "SECTION_gacha/SECTION_star/IMAGE_star0" + (i + 1));
                star.sprite = Scene.Sprite("icon_star");
                view.gachaStar[i] = star.gameObject;
                star = Img(doc + "SECTION_customer/SECTION_star/IMAGE_star0" + (i + 1));
                star.sprite = Scene.Sprite("icon_star");
                view.customerStar[i] = star.gameObject;
            }
            view.refGachaMonthText = new Text[2];
            // Two month texts for gacha, three for customers, numbered from 01.
            for (int i = 0; i < 2; i++) view.refGachaMonthText[i] = Txt(doc + "SECTION_gacha/TEXT_month0" + (i + 1) + "/text_month0" + (i + 1));
            view.refCustomerMonthText = new Text[3];
            for (int i = 0; i < 3; i++) view.refCustomerMonthText[i] = Txt(doc + "SECTION_customer/TEXT_month0" + (i + 1) + "/text_month0" + (i + 1));

            // The letter sits beside DocumentRoot (hidden for letters); its close button closes the whole canvas (its parent).
            Image letterImage = Img("Canvas-bookProfile/SECTION_letter");
            // The letter section gets a RectTransform and letterViewer on the same object its
            // Image was made on.
            Scene.Add<RectTransform>("Canvas-bookProfile/SECTION_letter");
            letterViewer letter = Scene.Add<letterViewer>("Canvas-bookProfile/SECTION_letter");
            Button close = Btn("Canvas-bookProfile/SECTION_letter/BUTTON_close");
            // A persistent listener, so the close button calls letter.OnClick on every click.
            close.onClick.AddPersistentListener(letter.OnClick);
            letter.refCloseButton = close.gameObject;
            letter.refEndingButton = Btn("Canvas-bookProfile/SECTION_letter/BUTTON_ending").gameObject;
            Image ending = Img("Canvas-bookProfile/SECTION_letter/IMAGE_ending");
            ending.sprite = Scene.Sprite("ending");
            letter.refEndingImage = ending.gameObject;
            // The ending button and image start hidden.
            letter.refEndingButton.SetActive(false);
            letter.refEndingImage.SetActive(false);
            // The letter section outside DocumentRoot becomes CATEGORY LETTER's section.
            view.refSection[3] = letterImage.gameObject;

            // bookManager is a root object, reached through its references, not through the
            // canvas.
            bookManager book = Scene.Add<bookManager>("bookManager");
            book.refBookProfile = canvas;
            book.refBookProfileDocument = Scene.Obj("Canvas-bookProfile/DocumentRoot");
        }

        static void BuildBook()
        {
            Scene.Add<Canvas>("Canvas-book");
            bookViewObserver view = Scene.Add<bookViewObserver>("Canvas-book/ViewObserver");
            const string doc = "Canvas-book/DocumentRoot/";
            Btn(doc + "BUTTON_back");
            view.refRightArrow = Btn(doc + "BUTTON_arrowRight").gameObject;
            Img(doc + "BUTTON_arrowRight/btn_arrowRight");
            view.refLeftArrow = Btn(doc + "BUTTON_arrowLeft").gameObject;
            Img(doc + "BUTTON_arrowLeft/btn_arrowLeft");

            view.refLight = new GameObject[3];
            // Three lights, IMAGE_light01 to IMAGE_light03.
            for (int i = 0; i < 3; i++) view.refLight[i] = Img(doc + "IMAGE_light0" + (i + 1)).gameObject;

            // Section tabs 0 customers, 1 goods, 2 gacha, 3 letters: the lit one, the unlit one and its new mark.
            string[] tabs = { "customer", "goods", "gacha", "letter" };
            view.warpList = new bookViewObserver.WARP[4];
            view.warpListOff = new bookViewObserver.WARP[4];
            view.newIconList = new GameObject[4];
            // cats follows the tab order, customers first, not refSection's order, which starts
            // with goods.
            bookManager.CATEGORY[] cats = { bookManager.CATEGORY.CUSTOMER, bookManager.CATEGORY.GOODS, bookManager.CATEGORY.GACHA, bookManager.CATEGORY.LETTER };
            for (int i = 0; i < 4; i++)
            {
                view.warpList[i].button = Btn(doc + "SECTION_tab/BUTTON_" + tabs[i] + "On").gameObject;
                view.warpList[i].caterogy = cats[i];
                view.warpListOff[i].button = Btn(doc + "SECTION_tab/BUTTON_" + tabs[i] + "Off").gameObject;
                view.warpListOff[i].caterogy = cats[i];
                // The tab marks are IMAGE_new01 to IMAGE_new04; the page marks below start at 05
                // so no names clash.
                Image mark = Img(doc + "SECTION_tab/IMAGE_new0" + (i + 1));
                mark.sprite = Scene.Sprite("icon_new");
                view.newIconList[i] = mark.gameObject;
            }

            Scene.Add<RectTransform>(doc + "SCROLLBAR_page").sizeDelta = new Vector2(608, 20); // a drag of 32 turns a page
            view.refScrollBar = Scene.Add<Scrollbar>(doc + "SCROLLBAR_page").gameObject;
            view.collectionRateText = Txt(doc + "TEXT_collectionRate/text_collectionRate");
            Image complete = Img(doc + "IMAGE_complete");
            complete.sprite = Scene.Sprite("book_complete");
            view.completeObj = complete.gameObject;

            // The page template; its parent is the container that slides by 640 a page.
            GameObject page = Scene.Obj(doc + "SECTION_page/NODE_page");
            // Twelve slots a page: n = 0 gives IMAGE_new05 and IMAGE_question01, n = 11 gives
            // IMAGE_new16 and IMAGE_question12.
            for (int n = 0; n < 12; n++)
            {
                Image mark = Img(doc + "SECTION_page/NODE_page/IMAGE_new" + (n + 5).ToString("D2"));
                mark.sprite = Scene.Sprite("icon_new");
                // Each page mark gets a CanvasGroup, so at alpha 0 Game.Describe leaves it off the
                // screen.
                Scene.Add<CanvasGroup>(doc + "SECTION_page/NODE_page/IMAGE_new" + (n + 5).ToString("D2"));
                Img(doc + "SECTION_page/NODE_page/IMAGE_question" + (n + 1).ToString("D2") + "/image_question").sprite = Scene.Sprite("book_question");
            }
            view.refPageNode = page;
        }

        static void BuildGacha()
        {
            Scene.Add<Canvas>("Canvas-gacha");
            gachaViewObserver view = Scene.Add<gachaViewObserver>("Canvas-gacha/ViewObserver");
            const string doc = "Canvas-gacha/DocumentRoot/";
            Btn(doc + "BUTTON_back");
            Button tap = Btn(doc + "BUTTON_tap");
            tap.interactable = false; // Refresh only enables it once the coins are enough.
            view.tapButton = tap.gameObject;

            view.caption = Scene.Obj(doc + "SECTION_caption");
            view.gachaNameText = Txt(doc + "SECTION_caption/TEXT_gachaName/text_gachaName");
            view.gachaMonthText = Txt(doc + "SECTION_caption/TEXT_month/text_month");
            view.info = Scene.Obj(doc + "SECTION_info");
            view.gachaGetText = Txt(doc + "SECTION_info/TEXT_get/text_get");
            view.gachaCoinText = Txt(doc + "SECTION_info/TEXT_gachaCoin/text_gachaCoin");
            Image comp = Img(doc + "IMAGE_complete");
            comp.sprite = Scene.Sprite("gacha_complete");
            view.compImage = comp.gameObject;

            // The machine: the balls inside, the turning handle frames, the ball that drops out.
            view.boxBall = new GameObject[10];
            // Ten balls, IMAGE_ball01 to IMAGE_ball10.
            for (int i = 0; i < view.boxBall.Length; i++) view.boxBall[i] = Img(doc + "SECTION_machine/IMAGE_ball" + (i + 1).ToString("D2")).gameObject;
            view.trunGachaImage = Img(doc + "SECTION_machine/IMAGE_machine");
            view.turnGachaAnim = new Sprite[12];
            // Twelve handle frames, gacha_turn01 to gacha_turn12.
            for (int i = 0; i < view.turnGachaAnim.Length; i++) view.turnGachaAnim[i] = Scene.Sprite("gacha_turn" + (i + 1).ToString("D2"));
            view.dropBall = Scene.Obj(doc + "SECTION_machine/IMAGE_dropBall");
            view.dropBallImage = Img(doc + "SECTION_machine/IMAGE_dropBall/image_dropBall");
            view.dropBallImageList = new Sprite[3];
            // The three capsule sprites gacha_ball01 to 03 are also used by the falling capsule
            // and the eleven buttons.
            for (int i = 0; i < 3; i++) view.dropBallImageList[i] = Scene.Sprite("gacha_ball" + (i + 1).ToString("D2"));

            // The falling capsule of the eleven draw (DropGachaObj prefab).
            GameObject drop = Scene.Prefab("DropGachaObj");
            // The prefab's component points at its own image_ball child.
            DropGachaObj dropObj = drop.AddComponent<DropGachaObj>();
            dropObj.refImage = Scene.Add<Image>(drop, "image_ball");
            dropObj.imageList = new Sprite[3];
            for (int i = 0; i < 3; i++) dropObj.imageList[i] = Scene.Sprite("gacha_ball" + (i + 1).ToString("D2"));
            view.dropGachaPrefab = drop;

            // The eleven draw: its group, titles, capsules and the back button of that screen, on a canvas of their own
            // (closing Canvas-gacha takes the group down only while it is shown by itself).
            Scene.Add<Canvas>("Canvas-gacha11");
            const string grp = "Canvas-gacha11/Gacha11Grp";
            view.Gacha11Grp = Scene.Obj(grp);
            view.gacha11Anim = Scene.Add<Animation>(grp);
            view.bgObj = Img(grp + "/IMAGE_bg").gameObject;
            view.kirakiraEffectObj = Img(grp + "/IMAGE_kirakira").gameObject;
            Image forbidden = Img(grp + "/IMAGE_titleForbidden");
            forbidden.sprite = Scene.Sprite("gacha11_title");
            view.gachaTitleForbidden = forbidden.gameObject;
            view.gachaTitleHighlight = Img(grp + "/IMAGE_titleHighlight");
            Img(grp + "/SECTION_touchTitle").sprite = Scene.Sprite("gacha11_touchTitle");
            view.capsuleTouchTitleHighlight = Img(grp + "/SECTION_touchTitle/IMAGE_touchTitleHighlight");
            // The five arrays run in parallel: index i belongs to SECTION_capsule with number i +
            // 1.
            view.capsuleButton = new Button[11];
            view.continuityGachaImage = new Image[11];
            view.touchEffect1 = new Image[11];
            view.touchEffect2 = new Image[11];
            view.touchEffect3 = new Image[11];
            for (int i = 0; i < 11; i++)
            {
                string cap = grp + "/SECTION_capsule" + (i + 1).ToString("D2") + "/";
                view.capsuleButton[i] = Btn(cap + "BUTTON_capsule");
                // Sprites cycle by i % 3: capsules 1, 4, 7 and 10 get gacha_ball01, capsules 2, 5,
                // 8 and 11 get gacha_ball02.
                view.capsuleButton[i].GetComponent<Image>().sprite = Scene.Sprite("gacha_ball" + (i % 3 + 1).ToString("D2"));
                view.continuityGachaImage[i] = Img(cap + "IMAGE_gacha");
                Img(cap + "IMAGE_gacha/IMAGE_new").sprite = Scene.Sprite("icon_new");
                view.touchEffect1[i] = Img(cap + "IMAGE_effect1");
                view.touchEffect2[i] = Img(cap + "IMAGE_effect2");
                view.touchEffect3[i] = Img(cap + "IMAGE_effect3");
            }
            // What the gacha11Anim clip switches on (nothing in the code does): the capsules, and the background,
            // glitter and "tap a capsule" title that StartGacha11Move switches off.
            view.gacha11Anim.turnsOn.Add(view.bgObj);
            view.gacha11Anim.turnsOn.Add(view.kirakiraEffectObj);
            view.gacha11Anim.turnsOn.Add(view.capsuleTouchTitleHighlight.transform.parent.gameObject);
            for (int i = 0; i < 11; i++) view.gacha11Anim.turnsOn.Add(view.capsuleButton[i].gameObject);
            // The group is hidden only after the clip's list is filled.
            view.Gacha11Grp.SetActive(false);

            Button back11 = Btn("Canvas-gacha11/BUTTON_back11");
            // The eleven draw's back button starts hidden.
            back11.gameObject.SetActive(false);
            view.backButton = back11;

            view.refRainbowCanvas = Scene.Add<Canvas>("Canvas-rainbowBall");
            // The bottom menu icons of Canvas-global (globalViewObserver.iconList[i].refIcon).
            view.menuIconButton = new Button[5];
            // Buttons are added on the global icon paths, in GlobalIconPath's order, index 0 to 4.
            for (int i = 0; i < 5; i++) view.menuIconButton[i] = Scene.Add<Button>(GlobalIconPath(i));

            gachaManager manager = Scene.Add<gachaManager>("gachaManager");
            manager.refBoxGacha = new GameObject[12];
            // Twelve boxes, BoxGacha01 to BoxGacha12, children of gachaManager at index m.
            for (int m = 0; m < 12; m++)
            {
                BoxGacha box = Scene.Add<BoxGacha>("gachaManager/BoxGacha" + (m + 1).ToString("D2"));
                manager.refBoxGacha[m] = box.gameObject;
            }
        }

        // Where the economy part puts globalViewObserver's icon buttons.
        static string GlobalIconPath(int i)
        {
            // The array order fixes the icon index: 0 stock, 1 facility, 2 gacha, 3 book, 4 shop;
            // any other index throws.
            string[] icons = { "BUTTON_stock", "BUTTON_facility", "BUTTON_gacha", "BUTTON_book", "BUTTON_shop" };
            return "Canvas-global/DocumentRoot/" + icons[i];
        }

        static void BuildWorks()
        {
            // Work list (front BUTTON_work → mainFrontViewObserver.refWorkWindow).
            Scene.Add<Canvas>("Canvas-work");
            workViewObserver list = Scene.Add<workViewObserver>("Canvas-work/ViewObserver");
            const string doc = "Canvas-work/DocumentRoot/";
            Btn(doc + "BUTTON_close");
            list.refHasWork = Scene.Obj(doc + "SECTION_list");
            Image noWork = Img(doc + "IMAGE_noWork");
            noWork.sprite = Scene.Sprite("work_none");
            list.refNoWork = noWork.gameObject;
            // node is the list row template that refNode points to.
            const string node = doc + "SECTION_list/NODE_list/";
            Txt(node + "TEXT_listInfo/text_listInfo");
            Scene.Add<Slider>(node + "SECTION_gauge/HSLIDER_gauge");
            Txt(node + "SECTION_gauge/TEXT_gauge/text_gauge");
            Txt(node + "TEXT_listCaption/text_listCaption");
            Img(node + "IMAGE_gachaCoin/image_gachaCoin").sprite = Scene.Sprite("icon_gachaCoin");
            Img(node + "IMAGE_listIcon/image_listIcon");
            // refNode takes the row's RectTransform, added after its children.
            list.refNode = Scene.Add<RectTransform>(doc + "SECTION_list/NODE_list");

            // Work offer popup (the telephone).
            Canvas start = Scene.Add<Canvas>("Canvas-workStart");
            Scene.Add<workStartObserver>("Canvas-workStart/ViewObserver");
            const string sdoc = "Canvas-workStart/DocumentRoot/";
            Btn(sdoc + "BUTTON_close");
            Btn(sdoc + "BUTTON_start");
            Txt(sdoc + "SECTION_contents/TEXT_contentsInfo/text_contentsInfo");
            Txt(sdoc + "SECTION_reward/TEXT_rewardName/text_rewardName");
            Img(sdoc + "SECTION_reward/IMAGE_rewardIcon/image_rewardIcon");
            Img(sdoc + "SECTION_reward/IMAGE_gachaCoin/image_gachaCoin").sprite = Scene.Sprite("icon_gachaCoin");

            // Work finished popup: no close button, the reward is received.
            Canvas achievement = Scene.Add<Canvas>("Canvas-workAchievement");
            // The finished popup's observer; its canvas is kept for workManager.workAchievement.
            Scene.Add<workAchievementObserver>("Canvas-workAchievement/ViewObserver");
            const string adoc = "Canvas-workAchievement/DocumentRoot/";
            Txt(adoc + "TEXT_caption/text_caption");
            Txt(adoc + "TEXT_listInfo/text_listInfo");
            Txt(adoc + "TEXT_itemName/text_itemName");
            Img(adoc + "IMAGE_itemIcon/image_itemIcon");
            Img(adoc + "IMAGE_gachaCoin/image_gachaCoin").sprite = Scene.Sprite("icon_gachaCoin");
            Btn(adoc + "BUTTON_receive");

            workManager manager = Scene.Add<workManager>("workManager");
            manager.workStart = start;
            manager.workAchievement = achievement;
            // workMenu is looked up by the same path as the list canvas above.
            manager.workMenu = Scene.Add<Canvas>("Canvas-work");
            // The telephone sits under the Game root, which OffScreen measures from the camera.
            telephoneAnim phone = Scene.Add<telephoneAnim>("Game/telephonAnim");
            Scene.Add<Canvas>("Game/telephonAnim"); // the UI is drawn only under a Canvas
            phone.refPhone = Btn("Game/telephonAnim/BUTTON_telephone").gameObject;
            phone.refPhone.GetComponent<Image>().sprite = Scene.Sprite("telephone");
            manager.refTelephone = phone.gameObject;
        }

        static void BuildHelp()
        {
            // Shown at the first start (helpManager hides it again once "viewTutorial" is saved) and from the options.
            Scene.Add<Canvas>("Canvas-help");
            helpManager help = Scene.Add<helpManager>("Canvas-help/ViewObserver");
            help.refImage = Img("Canvas-help/ViewObserver/IMAGE_help");
            help.refHelpImage = new Sprite[4];
            // Four help pages, help01 to help04, each sized 640 by 1136.
            for (int i = 0; i < help.refHelpImage.Length; i++) help.refHelpImage[i] = Scene.Sprite("help" + (i + 1).ToString("D2"), 640, 1136);
        }

        static void BuildInside()
        {
            // The letter icon on the main screen.
            Scene.Add<Canvas>("Canvas-inside");
            insideViewObserver inside = Scene.Add<insideViewObserver>("Canvas-inside/ViewObserver");
            // The letter icon's button and its image are created on one path and kept apart in
            // refLetterIcon and refLetterIconImage.
            inside.refLetterIcon = Btn("Canvas-inside/DocumentRoot/BUTTON_letter");
            inside.refLetterIconImage = Img("Canvas-inside/DocumentRoot/BUTTON_letter/btn_letter");
            inside.refLetterIconImage.sprite = Scene.Sprite("icon_letter");
        }
    }
}
