/*
 * Drives a paged collection book. Nineteen page nodes are cloned from a template into a row 640
 * units apart, and their shared parent is tweened sideways to show one page at a time. Arrows,
 * swipes, the scrollbar and the category warp buttons all call pageRefresh to redraw the target
 * page's twelve slots from bookManager, then start a DOTween move whose completion callback
 * releases the lock and refreshes the arrows. The isMoving flag is shared by every navigation path
 * so only one move runs at a time, and isSwipe keeps one swipe from turning several pages. Tapping
 * a slot opens its profile through bookManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class bookViewObserver : menuViewObserver
{
    /// <summary>
    /// Only the button field is read here. The array position decides which button is lit in
    /// pageRefresh: 0 customer, 1 goods, 2 gacha, 3 letter.
    /// </summary>
    [System.Serializable]
    public struct WARP
    {
        public GameObject button;
        public bookManager.CATEGORY caterogy;
    }

    public GameObject[] refLight = new GameObject[3];
    public GameObject refPageNode;
    /// <summary>
    /// Category new-badges, indexed 0 customer, 1 goods, 2 gacha, 3 letter, and toggled in
    /// pageRefresh from bookManager.hasNew.
    /// </summary>
    public GameObject[] newIconList = new GameObject[4];
    public GameObject refScrollBar;
    public GameObject refRightArrow;
    public GameObject refLeftArrow;
    public WARP[] warpList = new WARP[4];
    /// <summary>
    /// Unselected counterparts of warpList. pageRefresh turns all of these on and lights the
    /// warpList button that matches the current page's category.
    /// </summary>
    public WARP[] warpListOff = new WARP[4];
    public Text collectionRateText;
    public GameObject completeObj;


    /// <summary>
    /// Cloned page nodes indexed by page number. They are filled once in OnEnable and read by
    /// pageRefresh.
    /// </summary>
    GameObject[] nodeList = new GameObject[bookViewObserver.PAGEMAX];
    /// <summary>
    /// Page currently shown. Arrow moves update it when the tween completes, but warps set it
    /// immediately; the arrow bounds checks read it.
    /// </summary>
    int nowPage = 0;
    bool isMoving = false;
    bool isSwipe = false;
    /// <summary>
    /// Direction of the running arrow tween. +1 moves the row right to reveal the previous page and
    /// -1 reveals the next; OnComplete subtracts it from nowPage.
    /// </summary>
    int moveDirc = 0;


    /// <summary>
    /// Spacing between page nodes, which is also the distance of a one-page move, in local units.
    /// </summary>
    const int pageWidth = 640;
    public const int PAGEMAX = 19;
    string spriteName;
    void Awake()
    {
        base.Awake();

    }
    void Start()
    {
        base.Start();
    }
    void Update()
    {
        base.Update();

        // A right swipe maps to the previous page and a left swipe to the next, like dragging the
        // row. isSwipe is set before the call and cleared when the move finishes or is refused, so
        // a swipe that keeps reporting a direction turns only one page.
        string dirc = UniqueObject<swipeManager>.instance.CheckSwipe(-180.0f, 180.0f + 235.0f);
        if ( dirc == "right" && isSwipe == false)
        {
            isSwipe = true;
            OnLeftArrow();
        }
        if (dirc == "left" && isSwipe == false)
        {
            isSwipe = true;
            OnRightArrow();
        }

    }
    void OnEnable()
    {
        base.OnEnable();
        LightShake();

        // All page clones share the template's parent, and that parent is the object tweened to
        // scroll.
        Transform pageParent = refPageNode.transform.parent;
        // One-time setup: the clones, listeners and scrollbar configuration would be duplicated if
        // this ran on every enable.
        if (isInitialized == false)
        {
            initButton("BUTTON_arrowRight", OnRightArrow);
            GameObject btn = transform.parent.Find("DocumentRoot/BUTTON_arrowRight/btn_arrowRight").gameObject;
            btn.AddComponent<smoothScale>();

            initButton("BUTTON_arrowLeft", OnLeftArrow);
            btn = transform.parent.Find("DocumentRoot/BUTTON_arrowLeft/btn_arrowLeft").gameObject;
            btn.AddComponent<smoothScale>();

            // Page i sits at x = i*640; for example, page 3 is at 1920, so showing it needs the
            // parent at -1920.
            for (int i = 0; i < bookViewObserver.PAGEMAX; i++)
            {
                GameObject pageNode = GameObject.Instantiate<GameObject>(refPageNode, Vector3.zero, Quaternion.identity, pageParent);
                nodeList[i] = pageNode;
                // Each page holds twelve slots. New badges are named IMAGE_new05 to IMAGE_new16
                // and question images IMAGE_question01 to IMAGE_question12, so slot n maps to n+5
                // and n+1.
                for (int n = 0; n < 12; n++)
                {
                    GameObject gi = nodeList[i].transform.Find("IMAGE_new" + (n + 5).ToString("D2")).gameObject;
                    gi.GetComponent<CanvasGroup>().alpha = 0.0f;

                    GameObject go = nodeList[i].transform.Find("IMAGE_question" + (n + 1).ToString("D2") + "/image_question").gameObject;
                    go.AddComponent<EventTrigger>();
                    EventTrigger trigger = nodeList[i].transform.Find("IMAGE_question" + (n + 1).ToString("D2") + "/image_question").GetComponent<EventTrigger>();
                    EventTrigger.Entry entry = new EventTrigger.Entry();
                    entry.eventID = EventTriggerType.PointerClick;
                    entry.callback.AddListener(OnClick);
                    trigger.triggers.Add(entry);
                }
                Vector3 nodePosition = Vector3.zero;
                nodePosition.x = i * bookViewObserver.pageWidth;
                pageNode.transform.localPosition = nodePosition;
            }

            for (int i = 0; i < warpList.Length; i++)
            {
                warpList[i].button.GetComponent<Button>().onClick.RemoveAllListeners();
                // Declared inside the loop so each lambda captures its own value. Warp buttons 0
                // to 3 target pages 0, 4, 11 and 17.
                int pageIndex = 0;
                switch (i)
                {
                    case 0:
                        break;
                    case 1:
                        pageIndex = 4;
                        break;
                    case 2:
                        pageIndex = 11;
                        break;
                    case 3:
                        pageIndex = 17;
                        break;
                }
                warpList[i].button.GetComponent<Button>().onClick.AddListener(() => OnClickWarpButton(pageIndex));
                warpListOff[i].button.GetComponent<Button>().onClick.AddListener(() => OnClickWarpOffButton(pageIndex));
            }


            //// ScrollBar
            refScrollBar.GetComponent<Scrollbar>().value = 0;
            // One handle per page and 19 discrete steps, so values snap to multiples of 1/18.
            refScrollBar.GetComponent<Scrollbar>().size = 1.0f / bookViewObserver.PAGEMAX; //0.05263158f
            refScrollBar.GetComponent<Scrollbar>().numberOfSteps = bookViewObserver.PAGEMAX;
            refScrollBar.GetComponent<Scrollbar>().onValueChanged.RemoveAllListeners();
            refScrollBar.GetComponent<Scrollbar>().onValueChanged.AddListener(OnValueChaneScrollBar);

            //// Arrow
            refreshArrow();

            //// Closer
            completeObj.AddComponent<EventTrigger>();
            EventTrigger completeTrigger = completeObj.GetComponent<EventTrigger>();
            EventTrigger.Entry completeEntry = new EventTrigger.Entry();
            completeEntry.eventID = EventTriggerType.PointerClick;
            completeEntry.callback.AddListener(OnClickComplete);
            completeTrigger.triggers.Add(completeEntry);
        }
        // The completion marker is re-evaluated on every enable, not just the first.
        completeObj.SetActive(false);
        if (UniqueObject<bookManager>.instance.isComplete())
        {
            completeObj.SetActive(true);
        }

        collectionRateText.text = UniqueObject<bookManager>.instance.GetCollectionCount().ToString() + "/" + 228.ToString();

        // The template is hidden after cloning so only the clones show. pageRefresh(nowPage)
        // redraws the current page without touching the scrollbar, since the page is unchanged.
        refPageNode.SetActive(false);
        pageRefresh(nowPage);
        isInitialized = true;

        // The GameManager flag makes the completion popup and effect fire only on the first enable
        // after the book is complete. Later views just show completeObj, which reopens the popup
        // when tapped.
        if (UniqueObject<bookManager>.instance.isComplete() && UniqueObject<GameManager>.instance.isAlreadyComplete == false)
        {
            UniqueObject<GameManager>.instance.isAlreadyComplete = true;

            GameObject informationGO = GameObject.Find("Canvas-information/ViewObserver");
            informationViewObserver infoObserver = informationGO.GetComponent<informationViewObserver>();
            infoObserver.ShowComplete();
            UniqueObject<effectManager>.instance.Create(effectManager.TYPE.GRATS, Vector3.zero);

        }
    }
    void OnDisable()
    {
        base.OnDisable();
    }

    void LightShake()
    {
        UniqueObject<LightControlManager>.instance.SetMove(refLight[0], 0);
        UniqueObject<LightControlManager>.instance.SetMove(refLight[1], 1);
        UniqueObject<LightControlManager>.instance.SetMove(refLight[2], 2);
    }

    public void OnLeftArrow()
    {
        // Page turning is blocked while a profile canvas is open. isSwipe is still cleared so the
        // next swipe can be handled.
        if (GameObject.Find("Canvas-bookProfile"))
        {
            isSwipe = false;
            return;
        }
        if (isMoving == true || nowPage == 0)
        {
            isSwipe = false;
            return;
        } 
        // isMoving must be set before pageRefresh. pageRefresh moves the scrollbar, and its change
        // listener returns early only while isMoving is true; otherwise that listener would start
        // a competing warp.
        isMoving = true;
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE_ZUKAN);
        // The target page is drawn before the tween so its contents are ready as it slides in;
        // nowPage itself changes in OnComplete.
        pageRefresh(nowPage - 1);
        SetupTween(1);
        LightShake();
    }
    public void OnRightArrow()
    {
        if (GameObject.Find("Canvas-bookProfile"))
        {
            isSwipe = false;
            return;
        }
        if (isMoving == true || nowPage == bookViewObserver.PAGEMAX - 1)
        {
            isSwipe = false;
            return;
        }
        isMoving = true;
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE_ZUKAN);
        pageRefresh(nowPage + 1);
        SetupTween(-1);
        LightShake();


    }
    /// <summary>
    /// Shifts the parent by one page width from its current position over 0.5 s. For example, dirc
    /// -1 from x -1280 ends at -1920, which shows page 3.
    /// </summary>
    void SetupTween(int dirc)
    {
        moveDirc = dirc;
        Vector3 add = refPageNode.transform.parent.localPosition;
        add.x += moveDirc * bookViewObserver.pageWidth;
        refPageNode.transform.parent.DOLocalMove(add, 0.5f).OnComplete(OnComplete);

    }
    void OnComplete()
    {
        // For dirc -1 nowPage grows by one, and for +1 it shrinks. This also releases the isMoving
        // and isSwipe locks taken by the arrow and swipe paths.
        nowPage += moveDirc * -1;
        isMoving = false;
        isSwipe = false;
        refreshArrow();
    }

    /// <summary>
    /// Warps set nowPage before tweening, so completion only releases the locks and refreshes the
    /// arrows.
    /// </summary>
    void OnWarpComplete()
    {
        isMoving = false;
        isSwipe = false;
        refreshArrow();

    }
    /// <summary>
    /// A page of -1 means the current page. The scrollbar is written only when the page changes, so
    /// redraws of the current page (from OnEnable and slot taps) leave it alone.
    /// </summary>
    void pageRefresh(int page = -1)
    {

        bool isUpdateScroll = true;
        int chkPage = page;
        if (chkPage == -1)
            chkPage = nowPage;
        if (nowPage == chkPage)
        {
            isUpdateScroll = false;
        }

        if (UniqueObject<bookManager>.instance.hasNew(bookManager.CATEGORY.CUSTOMER))
        {
            newIconList[0].SetActive(true);
        }
        else
        {
            newIconList[0].SetActive(false);
        }

        if (UniqueObject<bookManager>.instance.hasNew(bookManager.CATEGORY.GOODS))
        {
            newIconList[1].SetActive(true);
        }
        else
        {
            newIconList[1].SetActive(false);
        }
        if (UniqueObject<bookManager>.instance.hasNew(bookManager.CATEGORY.GACHA))
        {
            newIconList[2].SetActive(true);
        }
        else
        {
            newIconList[2].SetActive(false);
        }
        if (UniqueObject<bookManager>.instance.hasNew(bookManager.CATEGORY.LETTER))
        {
            newIconList[3].SetActive(true);
        }
        else
        {
            newIconList[3].SetActive(false);
        }

        // Book indices are page*12 + slot; for example, page 2 slot 3 is index 27. The badge alpha
        // is reset first so stale marks from an earlier draw disappear.
        for (int i = 0; i < 12; i++)
        {
            GameObject gi = nodeList[chkPage].transform.Find("IMAGE_new" + (i + 5).ToString("D2")).gameObject;
            gi.GetComponent<CanvasGroup>().alpha = 0.0f;
            if (UniqueObject<bookManager>.instance.isNew[chkPage * 12 + i])
            {
                gi.GetComponent<CanvasGroup>().alpha = 1.0f;
            }


            // Only opened entries get a picture; unopened slots keep whatever sprite they already
            // have.
            if (UniqueObject<bookManager>.instance.isOpen(chkPage * 12 + i))
            {
                bookManager.CATEGORY ctg = UniqueObject<bookManager>.instance.BookIndexToCategory(chkPage * 12 + i);
                int ctgIndex = UniqueObject<bookManager>.instance.BookIndexToCategoryIndex(chkPage * 12 + i);

                switch (ctg)
                {
                    case bookManager.CATEGORY.CUSTOMER:
                        spriteName = "customer";
                        break;
                    case bookManager.CATEGORY.GACHA:
                        spriteName = "gacha";
                        break;
                    case bookManager.CATEGORY.GOODS:
                        spriteName = "goods";
                        break;
                    case bookManager.CATEGORY.LETTER:
                        spriteName = "letter_icon";
                        break;
                }

                // Sprites are loaded by category prefix plus a 1-based two-digit index. For
                // example, category index 2 of CUSTOMER loads Textures/customer03.
                Sprite pictureSprite = Resources.Load<Sprite>("Textures/" + spriteName +  (ctgIndex+1).ToString("D2"));

                GameObject questionImage = nodeList[chkPage].transform.Find("IMAGE_question" + (i + 1).ToString("D2") + "/image_question").gameObject;
                questionImage.GetComponent<Image>().sprite = pictureSprite;
            }
        }

        //Hide All Button
        warpList[0].button.SetActive(false);
        warpList[1].button.SetActive(false);
        warpList[2].button.SetActive(false);
        warpList[3].button.SetActive(false);

        warpListOff[0].button.SetActive(true);
        warpListOff[1].button.SetActive(true);
        warpListOff[2].button.SetActive(true);
        warpListOff[3].button.SetActive(true);


        // The page's category is taken from its first slot, so each page is treated as belonging
        // to a single category.
        bookManager.CATEGORY category = UniqueObject<bookManager>.instance.BookIndexToCategory(chkPage * 12);
        switch (category)
        {
            case bookManager.CATEGORY.CUSTOMER:
                warpList[0].button.SetActive(true);
                break;
            case bookManager.CATEGORY.GOODS:
                warpList[1].button.SetActive(true);
                break;
            case bookManager.CATEGORY.GACHA:
                warpList[2].button.SetActive(true);
                break;
            case bookManager.CATEGORY.LETTER:
                warpList[3].button.SetActive(true);
                break;

        }

        if (isUpdateScroll)
        {
            // Maps the page to 0..1; for example, page 9 gives 9/18 = 0.5. Every caller that
            // changes the page has already set isMoving, so the scrollbar listener ignores this
            // change.
            refScrollBar.GetComponent<Scrollbar>().value = chkPage * 1.0f / (bookViewObserver.PAGEMAX - 1);
        }
    }

    void OnClick(BaseEventData eventData)
    {
        PointerEventData pointerData = (PointerEventData)eventData;
        
        // The tapped object's parent name carries the slot number: IMAGE_question07 becomes 7,
        // which gives slot index 6.
        string imageName = pointerData.pointerPress.transform.parent.name.Replace("IMAGE_question", string.Empty);
        int index = int.Parse(imageName) - 1;

        // Converts the book index to an index within its category. As in pageRefresh, the category
        // comes from the page's first slot.
        index = UniqueObject<bookManager>.instance.BookIndexToCategoryIndex(nowPage * 12 + index);
        bookManager.CATEGORY category = UniqueObject<bookManager>.instance.BookIndexToCategory(nowPage * 12);

        if ( category == bookManager.CATEGORY.LETTER )
        {
            if (UniqueObject<bookManager>.instance.isAlreadyGet(category, index) == false ) //手紙でまだなら
            {
                return;
            }
        }

        UniqueObject<bookManager>.instance.OpenBookProfile(category,index, false);

        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        // Redraws the current page without moving the scrollbar, so the badges reflect bookManager
        // state after the profile opens.
        pageRefresh(-1);
    }

    void OnClickComplete(BaseEventData eventData)
    {

        GameObject informationGO = GameObject.Find("Canvas-information/ViewObserver");
        informationViewObserver infoObserver = informationGO.GetComponent<informationViewObserver>();
        infoObserver.ShowComplete();
    }

    /// <summary>
    /// Jumps straight to pageIndex over 1 s. nowPage is set up front, and the parent goes to
    /// -640*pageIndex while keeping y and z; OnWarpComplete then releases the lock.
    /// </summary>
    void OnClickWarpButton(int pageIndex)
    {
        if (isMoving == true) return;
        isMoving = true;
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE_ZUKAN);
        pageRefresh(pageIndex);
        nowPage = pageIndex;
        Vector3 endPoint = new Vector3(-bookViewObserver.pageWidth * pageIndex, refPageNode.transform.parent.localPosition.y, refPageNode.transform.parent.localPosition.z);
        refPageNode.transform.parent.DOLocalMove(endPoint, 1.0f).OnComplete(OnWarpComplete);

        LightShake();
    }
    /// <summary>
    /// Same jump as OnClickWarpButton, wired to the unselected warp buttons.
    /// </summary>
    void OnClickWarpOffButton(int pageIndex)
    {
        if (isMoving == true) return;
        isMoving = true;
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE_ZUKAN);
        pageRefresh(pageIndex);
        nowPage = pageIndex;
        Vector3 endPoint = new Vector3(-bookViewObserver.pageWidth * pageIndex, refPageNode.transform.parent.localPosition.y, refPageNode.transform.parent.localPosition.z);
        refPageNode.transform.parent.DOLocalMove(endPoint, 1.0f).OnComplete(OnWarpComplete);

        LightShake();
    }
    void OnValueChaneScrollBar(float newValue)
    {
        // Ignored during moves, which includes scrollbar writes made by pageRefresh, and while a
        // profile is open.
        if (isMoving == true) return;
        if (GameObject.Find("Canvas-bookProfile"))
        {
            return;
        }
        
        // Divides by the step 1/18 and truncates; for example, a value of 0.5 gives 9.0 and page
        // 9. Any result past the last page is clamped to 18.
        float rate = refScrollBar.GetComponent<Scrollbar>().value / (1.0f / (bookViewObserver.PAGEMAX - 1));
        int newPage = (int)rate;

        if (Debug.isDebugBuild)
        {
            Debug.Log("NewValue : " + newValue + ", newPage : " + newPage );
        }
        if (newPage >= bookViewObserver.PAGEMAX) newPage = (bookViewObserver.PAGEMAX - 1);
        // Dragging the bar reuses the warp path, so it gets the same lock and 1 s tween.
        if (nowPage != newPage)
        {
            OnClickWarpButton(newPage);
        }

    }

    /// <summary>
    /// Hides the left arrow on page 0 and the right arrow on page 18; both show on every other
    /// page.
    /// </summary>
    void refreshArrow()
    {
        refRightArrow.SetActive(true);
        refLeftArrow.SetActive(true);
        if (nowPage == 0)
        {
            refLeftArrow.SetActive(false);
        }

        if (nowPage == bookViewObserver.PAGEMAX - 1)
        {
            refRightArrow.SetActive(false);
        }

    }
}
