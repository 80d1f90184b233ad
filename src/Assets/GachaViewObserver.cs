/*
 * Runs a capsule-draw screen in two modes: a single paid draw started from the turn image or the
 * tap button, and an eleven-capsule mode started by StartGacha11Move. OnClick checks the animation
 * flag, canGacha and the coin balance, shakes the box balls, deducts the cost and sets
 * isAnimState. Update then steps the turn sprites at eight frames per second. Five frames before
 * the end it either calls DropGachaMove, which tweens a capsule down and then calls DoGacha(true),
 * or starts spawning drop prefabs for eleven mode, where each capsule tap calls DoGacha(false) and
 * records the result itself. The flags isAnimState, isContinuityGacha, isDropGacha and canGacha
 * decide which steps may run next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class gachaViewObserver : menuViewObserver
{
    public GameObject caption;
    public GameObject info;
    public GameObject tapButton;

    public Text gachaNameText;
    public Text gachaCoinText;
    public Text gachaGetText;
    public Text gachaMonthText;

    public GameObject[] boxBall;

    public GameObject dropBall;
    public Image dropBallImage;
    public Sprite[] dropBallImageList = new Sprite[3];

    /// <summary>
    /// One shake sequence per box ball. It is sized in Awake and must exist before OnClick or
    /// InitGacha11Move store into it; DropGachaMove kills these when the capsule lands.
    /// </summary>
    Sequence[] seq;
    Sequence dropballSeq;
    Tween tw1;
    Tween tw2;

    public Image trunGachaImage;
    public Sprite[] turnGachaAnim;
    /// <summary>
    /// True while the turn animation plays. Update advances frames only while it is set, and
    /// OnClick ignores taps until it clears.
    /// </summary>
    bool isAnimState = false;
    /// <summary>
    /// Seconds into the current turn animation; Update turns it into a frame index by multiplying
    /// by 8.
    /// </summary>
    private float animTime = 0f;
    /// <summary>
    /// Marks that the drop (or capsule spawning) has already been triggered in this run, so it
    /// fires once per animation; it is cleared when the animation ends.
    /// </summary>
    private bool isDropGacha = false;
    /// <summary>
    /// Selects Update's eleven-mode branch. InitGacha11Move sets it when its fade-in ends, and it
    /// is cleared when that turn animation finishes.
    /// </summary>
    private bool isContinuityGacha = false;

    public GameObject gachaTitleForbidden;
    public Image gachaTitleHighlight;

    public GameObject dropGachaPrefab;
    public GameObject bgObj;

    /// <summary>
    /// Number of drop prefabs spawned in the current eleven-mode burst, running from 0 to 6.
    /// </summary>
    private int continuityDropCount = 0;
    private float continuityDropTime = 0;
    private bool isCreatContinuityCapsule = false;
    public Button[] capsuleButton;
    public Image[] continuityGachaImage;

    public Image[] touchEffect1;
    public Image[] touchEffect2;
    public Image[] touchEffect3;
    public Image capsuleTouchTitleHighlight;

    public GameObject Gacha11Grp;
    public Animation gacha11Anim;
    /// <summary>
    /// Capsule taps since StartGacha11Move; the eleventh finished tap restores the menu buttons.
    /// </summary>
    private int capsuleTapNum = 0;

    public Button backButton;

    public GameObject kirakiraEffectObj;

    public Canvas refRainbowCanvas;

    /// <summary>
    /// Lock that lets only one capsule tap be processed at a time; released in that tap's fade-out
    /// callback.
    /// </summary>
    bool isCapsule11Tap = false;

    public bool isDirectionMove = false;
    public Button[] menuIconButton;
    public GameObject compImage;

    /// <summary>
    /// Cleared by OnClick; set again only in OnEnable, EnableGacha and DoGacha(false).
    /// </summary>
    private bool canGacha = true;

	/// <summary>
	/// Prepares the drop capsule, scatters the box balls and adds a PointerClick EventTrigger so
	/// the turn image, which has no Button here, routes taps through OnClickHandle to OnClick.
	/// </summary>
	void Awake () {
        base.Awake();
        InitDropCapsule();

        for (int i=0; i<boxBall.Length; ++i)
        {
            // A random Z angle in [-360, 360) makes the balls look piled at random.
            boxBall[i].transform.rotation = Quaternion.Euler(0, 0, Random.Range(-360f, 360f));
        }

        seq = new Sequence[boxBall.Length];

        trunGachaImage.sprite = turnGachaAnim[0];

        trunGachaImage.gameObject.AddComponent<EventTrigger>();

        EventTrigger trigger = trunGachaImage.GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();

        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener(OnClickHandle);
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// Resets the falling capsule: a new random spin on its child, and local y back to -20 after
    /// DropGachaMove has sent it to world y -640. It also clears isDirectionMove.
    /// </summary>
    void InitDropCapsule()
    {
        isDirectionMove = false;  
        dropBall.transform.GetChild(0).rotation = Quaternion.Euler(0, 0, Random.Range(-360f, 360f));

        dropBall.transform.localPosition = new Vector3(
            dropBall.transform.localPosition.x,
            -20,
            dropBall.transform.localPosition.z);
    }

	/// <summary>
	/// Wires the back and capsule buttons and starts two endless idle tweens.
	/// </summary>
	void Start () {
        base.Start();
        backButton.onClick.AddListener(() => { TapBackButton(); });
        for (int i=0; i<capsuleButton.Length; i++)
        {
            // Copied per iteration because all lambdas would otherwise share i and see
            // capsuleButton.Length when tapped.
            int index_ = i;
            capsuleButton[i].onClick.AddListener(() => { TapCapsuleButton(index_); });
        }

        // Endless blink: on each loop wait 1 s, fade the highlight to full alpha in 0.08 s, then
        // back to 0 in 0.08 s.
        Sequence titleSequence = DOTween.Sequence();
        titleSequence.Append(DOTween.ToAlpha(() => capsuleTouchTitleHighlight.color, color => capsuleTouchTitleHighlight.color = color, 1.0f, 0.08f).SetDelay(1));
        titleSequence.Append(DOTween.ToAlpha(() => capsuleTouchTitleHighlight.color, color => capsuleTouchTitleHighlight.color = color, 0, 0.08f));
        titleSequence.SetLoops(-1);

        for (int i=0; i<capsuleButton.Length; i++)
        {
            Sequence capseq = DOTween.Sequence();
            // Each capsule shakes 10 px sideways for 0.5 s, joined with a rotation back to zero
            // whose random duration and delay keep the buttons out of step.
            capseq.Append(capsuleButton[i].transform.DOPunchPosition(new Vector3(10, 0, 0), 0.5f, 10, 1f, false));
            capseq.Join(capsuleButton[i].transform.DORotate(Vector3.zero, Random.Range(0.5f, 6.0f)).SetDelay(Random.Range(0f, 5f)));
            capseq.SetLoops(-1);
        }
    }

    /// <summary>
    /// Enters eleven mode: locks the back button and menu icons and hides the single-draw UI. It
    /// shows the group and resets every capsule button to tappable and opaque but inactive, hides
    /// the result images and their badges, and clears the rotating glow, then starts
    /// InitGacha11Move.
    /// </summary>
    public void StartGacha11Move()
    {
        disactiveButton("BUTTON_back");
        OffMenuButton();
        compImage.SetActive(false);
        for (int i=0; i<menuIconButton.Length; i++)
        {
            menuIconButton[i].enabled = false;
        }

        isDirectionMove = true;
        caption.SetActive(false);
        info.SetActive(false);
        tapButton.SetActive(false);
        refRainbowCanvas.gameObject.SetActive(false);

        Gacha11Grp.SetActive(true);
        // Reset so the eleven-tap check in TapCapsuleButton counts from zero.
        capsuleTapNum = 0;
        for (int i=0; i<capsuleButton.Length; i++)
        {
            capsuleButton[i].GetComponent<Image>().raycastTarget = true;
            capsuleButton[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
            capsuleButton[i].gameObject.SetActive(false);
            continuityGachaImage[i].gameObject.SetActive(false);
            continuityGachaImage[i].transform.GetChild(0).gameObject.SetActive(false);
            touchEffect3[i].color = new Color(1, 1, 1, 0);
        }

        bgObj.SetActive(false);

        kirakiraEffectObj.SetActive(false);
        capsuleTouchTitleHighlight.transform.parent.gameObject.SetActive(false);

        // Parked here while tapping; after the eleventh tap it slides to (-222, -222).
        backButton.transform.localPosition = new Vector3(-418.0f, -222.0f, 0.0f);

        InitGacha11Move();
        backButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Gives each capsule a random scale from 0.9 to 1.2, then stamps the title in from 6x to 1x
    /// while fading it in over 0.1 s. When that ends it sets isAnimState and isContinuityGacha, so
    /// Update runs the eleven-mode branch, and it shakes the box balls as OnClick does, but without
    /// charging coins.
    /// </summary>
    void InitGacha11Move()
    {
        for (int i=0; i<capsuleButton.Length; i++)
        {
            float random = Random.Range(0.9f, 1.2f);
            capsuleButton[i].transform.localScale = new Vector3(random,random,random);
        }

        gachaTitleForbidden.transform.localScale = new Vector3(6,6,6);
        gachaTitleForbidden.transform.DOScale(new Vector3(1f,1f,1f), 0.1f).SetEase(Ease.Linear);
        gachaTitleForbidden.GetComponent<Image>().color = new Color(1,1,1,0);

        DOTween.ToAlpha(() => gachaTitleForbidden.GetComponent<Image>().color, color => gachaTitleForbidden.GetComponent<Image>().color = color, 1f, 0.1f).SetEase(Ease.Linear)
        .OnComplete(()=> 
            {
            isAnimState = true;  
            UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GATYA_TAP);

            for (int i = 0; i < boxBall.Length; ++i)
            {
                // Rotation punch of 25 to 40 degrees, sign flipped half the time; for example 30
                // may become -30.
                float power = Random.Range(25f, 40f);
                if (Random.Range(0.0f, 100.0f) < 50.0f)
                {
                    power *= (-1.0f);
                }
                seq[i] = DOTween.Sequence();
                seq[i].Append(
                    boxBall[i].transform.DOPunchRotation(
                        new Vector3(0, 0, power),                         // 見た目の値　x,y,z
                        Random.Range(0.2f, 0.3f),                              // 動作の時間
                        10,                                 // 震える回数   10
                        10
                    ).SetLoops(2).SetDelay(Random.Range(0.35f, 0.6f)).SetEase(Ease.InOutBounce));

                // Position punch of 4 to 8 px on each axis, with each sign chosen separately.
                float power_rand_x = Random.Range(4f, 8f);
                if (Random.Range(0, 100) < 50)
                {
                    power_rand_x *= -1;
                }
                float power_rand_y = Random.Range(4f, 8f);
                if (Random.Range(0, 100) < 50)
                {
                    power_rand_y *= -1;
                }
                seq[i].Join(
                    boxBall[i].transform.DOPunchPosition(
                        new Vector3(power_rand_x, power_rand_y, 0),                         // 見た目の値　x,y,z
                        Random.Range(0.48f, 0.68f),                              // 動作の時間
                        10,                                 // 震える回数   10　
                        1f, // 弾性感
                        false               // スナップかバイブレーションか
                    ).SetLoops(2).SetDelay(Random.Range(0.35f, 0.6f)).SetEase(Ease.InOutBounce));
            }
            isContinuityGacha = true;

            // Blinks the title highlight three times at 0.08 s per fade.
            Sequence titleSequence = DOTween.Sequence();
            titleSequence.Append(DOTween.ToAlpha(() => gachaTitleHighlight.color, color => gachaTitleHighlight.GetComponent<Image>().color = color, 1.0f, 0.08f));
            titleSequence.Append(DOTween.ToAlpha(() => gachaTitleHighlight.color, color => gachaTitleHighlight.GetComponent<Image>().color = color, 0, 0.08f));
            
            titleSequence.SetLoops(3).OnComplete(()=> 
            {
            });
        });
    }

    void TapBackButton()
    {
        OnCLickCloseButton();
    }

    /// <summary>
    /// Acts only while the eleven group is visible: restores the single-draw UI, hides the back
    /// button and clears isDirectionMove. OnDisable calls it.
    /// </summary>
    void DeleteGacha11Grp()
    {
        if (Gacha11Grp.activeInHierarchy)
        {
            Gacha11Grp.SetActive(false);
            caption.SetActive(true);
            info.SetActive(true);
            tapButton.SetActive(true);
            backButton.gameObject.SetActive(false);
            isDirectionMove = false;
        }
    }

    /// <summary>
    /// Handles one capsule tap at a time. The capsule grows 1.5x and fades out in 0.4 s, and then
    /// DoGacha(false) draws a result. Because DoGacha(false) does not record it, this method checks
    /// isGet first and then calls bookManager.Add, so a first-time result gets a badge, the
    /// profile, the celebration effect and the new-item sound.
    /// </summary>
    void TapCapsuleButton(int index)
    {
        if (isCapsule11Tap)
        {
            return;
        }
        isCapsule11Tap = true;
        capsuleTapNum++;

        // Turning off raycasts keeps the same capsule from being tapped again after the lock is
        // released.
        capsuleButton[index].GetComponent<Image>().raycastTarget = false;

        capsuleButton[index].transform.DOScale(capsuleButton[index].transform.localScale*1.5f, 0.4f).SetEase(Ease.InBack);
        DOTween.ToAlpha(() => capsuleButton[index].GetComponent<Image>().color, color => capsuleButton[index].GetComponent<Image>().color = color, 0f, 0.4f).SetEase(Ease.InBack)
        .OnComplete(()=> 
        { 
            capsuleButton[index].gameObject.SetActive(false);
            int type_ = DoGacha(false);
            UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GATYA_GET);

            // The sprite name uses a 1-based, two-digit number; for example, type 4 loads
            // "Textures/gacha05".
            continuityGachaImage[index].sprite = Resources.Load<Sprite>("Textures/gacha"+ (type_ + 1).ToString("D2"));

            continuityGachaImage[index].gameObject.SetActive(true);

            bool gratsFlg = true;
            // Must be read before Add below, or every result would count as already owned.
            if (UniqueObject<bookManager>.instance.isGet[UniqueObject<bookManager>.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.GACHA, type_)])
            {
                gratsFlg = false;
            }

            UniqueObject<bookManager>.instance.Add(bookManager.CATEGORY.GACHA,
             type_);
            UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GATYA_GET);
            
            if (gratsFlg)
            {
                continuityGachaImage[index].transform.GetChild(0).gameObject.SetActive(true);
                UniqueObject<bookManager>.instance.OpenBookProfile( bookManager.CATEGORY.GACHA, type_, false);
                UniqueObject<effectManager>.instance.Create(effectManager.TYPE.GRATS, Vector3.zero);
                UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GATYA_NEW);
            }

            // Released only after the result is shown, so taps made during the 0.4 s fade are
            // dropped.
            isCapsule11Tap = false;
            // The eleventh finished tap gives back the menu icons and slides the back button into
            // view.
            if (capsuleTapNum >= 11)
            {
                OnMenuButton();
                backButton.transform.DOLocalMove(new Vector3(-222f, -222f, 0f), 0.5f, false);
            }
        });


        // Three touch effects play together: effect1 grows from 0.7 to 0.77 and fades over 0.4 s,
        // effect2 grows from 0.7 to 1.19 and fades in 0.1 s, and effect3 fades in over 0.3 s and
        // then spins once every 6 s forever.
        touchEffect1[index].color = new Color(1, 1, 1, 1);
        touchEffect1[index].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        touchEffect1[index].transform.DOScale(touchEffect1[index].transform.localScale*1.1f, 0.4f).SetEase(Ease.Linear);
        DOTween.ToAlpha(() => touchEffect1[index].GetComponent<Image>().color, color => touchEffect1[index].GetComponent<Image>().color = color, 0f, 0.4f).SetEase(Ease.InBack)
        .OnComplete(()=> 
        { 

        });
        touchEffect2[index].color = new Color(1, 1, 1, 1);
        touchEffect2[index].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        touchEffect2[index].transform.DOScale(touchEffect2[index].transform.localScale*1.7f, 0.1f).SetEase(Ease.Linear);
        DOTween.ToAlpha(() => touchEffect2[index].GetComponent<Image>().color, color => touchEffect2[index].GetComponent<Image>().color = color, 0f, 0.1f).SetEase(Ease.InBack)
        .OnComplete(()=> 
        { 

        });
        touchEffect3[index].color = new Color(1, 1, 1, 0);
        DOTween.ToAlpha(() => touchEffect3[index].GetComponent<Image>().color, color => touchEffect3[index].GetComponent<Image>().color = color, 1f, 0.3f).SetEase(Ease.InBack)
        .OnComplete(()=> 
        { 

        });
        // Killing earlier tweens stops a second endless rotation from stacking on the same
        // transform.
        touchEffect3[index].transform.DOKill();
        touchEffect3[index].transform.DORotate(touchEffect3[index].transform.rotation.eulerAngles + new Vector3(0.0f, 0.0f, 360.0f),6f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);


        Debug.Log("ボタンindex==="+index);
    }

    /// <summary>
    /// Besides the base update, this handles Escape, the debug auto-play, the turn-sprite animation
    /// for both modes and the timed prefab spawning in eleven mode.
    /// </summary>
    void Update()
    {
        base.Update();
        // Escape closes only while the first menu icon is enabled, which OffMenuButton prevents
        // during a draw, and when no popup is open. The return means the animation does not
        // advance on that frame.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (menuIconButton[0].enabled)
            {
                if (!UniqueObject<menuStatusManager>.instance.isPopupOpen())
                {
                    EnableGacha();
                    OnCLickCloseButton();
                }
            }
            return;
        }

        /// Debug時の自動進行 /////////////////////////////////////////
        if (Debug.isDebugBuild && UniqueObject<debugManager>.instance.isAutoPlay && !isAnimState && UniqueObject<menuStatusManager>.instance.menuOpenCount == 1 && UniqueObject<debugManager>.instance.canAutoAction())
        {
            UniqueObject<debugManager>.instance.resetActionWait ();
            if (!isComplete())
            {
                OnClick();
            }
            else
            {
                OnCLickCloseButton();
            }
        }


        if (isAnimState && !isContinuityGacha)
        {
            // The index is taken before animTime grows, so the first frame shown is 0. For
            // example, with 20 sprites the drop starts at index 15 (1.875 s) and the reset happens
            // at 20 (2.5 s).
            float animPartNum = animTime*8.0f;
            animTime += Time.deltaTime;

            if (animPartNum >= turnGachaAnim.Length-5 && !isDropGacha)
            {
                DropGachaMove();
                isDropGacha = true;
            }

            if (animPartNum >= turnGachaAnim.Length)
            {
                // Resetting to 0 keeps the index used below inside the sprite array.
                animPartNum = 0;
                animTime    = 0f;

                isAnimState = false;
                isDropGacha = false;
            }

            trunGachaImage.sprite = turnGachaAnim[(int)animPartNum];
        }else if(isAnimState && isContinuityGacha)
        {
            float animPartNum = animTime*8.0f;
            animTime += Time.deltaTime;
            if (animPartNum >= turnGachaAnim.Length-5 && !isDropGacha)
            {
                // Same timing as the single draw, but it starts the prefab burst instead of
                // DropGachaMove.
                isCreatContinuityCapsule = true;
                isDropGacha = true;
            }
            if (animPartNum >= turnGachaAnim.Length)
            {
                animPartNum = 0;
                animTime    = 0f;

                isAnimState = false;
                isDropGacha = false;

                isContinuityGacha = false;
            }

            trunGachaImage.sprite = turnGachaAnim[(int)animPartNum];
        }

        // Every time more than 0.15 s has built up, one prefab is spawned at the drop ball and
        // parented to it. Spawns happen while the count is 0 to 5, so six in total, and the tick
        // after the sixth ends the burst. The white-out animation and sound start right after the
        // fifth spawn.
        if (isCreatContinuityCapsule)
        {
            continuityDropTime += Time.deltaTime;
            if(continuityDropTime > 0.15f)
            {
                
                if (continuityDropCount < 6)
                {
                    GameObject dropGach = Instantiate (dropGachaPrefab) as GameObject;
                    dropGach.transform.position = dropBall.transform.position;;
                    dropGach.transform.SetParent(dropBall.transform);
                    
                    continuityDropCount++;
                    continuityDropTime = 0;
                    
                    if(continuityDropCount==5)
                    {
                    gacha11Anim.Play();
                    UniqueObject<SoundManager>.instance.PlaySE (SoundData.SE.GACHAx11_WHITEOUT);
                    }
                }
                else
                {
                    isCreatContinuityCapsule = false;
                    continuityDropCount = 0;
                }
            }
        }
    }

    /// <summary>
    /// Binds the tap button every time the view is enabled and allows drawing again. It builds the
    /// tap-button pulse only the first time, since that sequence loops forever.
    /// </summary>
    void OnEnable()
    {
        base.OnEnable();

        initButton ("BUTTON_tap", OnClick);

        if (!isInitialized)
        {
            Sequence seqTap = DOTween.Sequence();   // ボタン遷移
            // Moving to the current x is a 0.8 s timer; each completion toggles the scale between
            // 1.02 and 1.0.
            seqTap.Append(tapButton.transform.DOLocalMoveX(tapButton.transform.localPosition.x, 0.8f, false).OnComplete(() => { tapButton.transform.localScale = new Vector3(1.02f, 1.02f, 1.02f); }));
            seqTap.Append(tapButton.transform.DOLocalMoveX(tapButton.transform.localPosition.x, 0.8f, false).OnComplete(() => { tapButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); }));
            seqTap.SetLoops (-1);
        }

        Refresh();

        isInitialized = true;
        canGacha = true;
    }

    /// <summary>
    /// Shows the coin balance, group name, "N / 11" progress and month label. For example, month 0
    /// reads the key "STR_MONTH1".
    /// </summary>
    public void Refresh()
    {
        gachaCoinText.text = UniqueObject<GameManager>.instance.GetGachaCoin().ToString();
        gachaNameText.text = UniqueObject<gachaManager>.instance.GetGachaGroupName(UniqueObject<seasonManager>.instance.month);
        gachaGetText.text = UniqueObject<gachaManager>.instance.HowManyGachaGotInThisMonth(UniqueObject<seasonManager>.instance.month).ToString()
            + " / 11";
        gachaMonthText.text = UniqueObject<LocalizeManager>.instance.GetString("STR_MONTH"+(UniqueObject<seasonManager>.instance.month+1).ToString());

        // This only turns interactability on when coins cover the cost; it never turns it off
        // here.
        if (UniqueObject<GameManager>.instance.GetGachaCoin() >= UniqueObject<constantParam>.instance.GetIntValue ("GachaPlayCost"))
        {
            tapButton.GetComponent<Button>().interactable = true;
        }

        // The complete mark shows only when all 11 are owned and eleven mode is not on screen.
        if (isComplete()&&!Gacha11Grp.activeInHierarchy)
        {
            compImage.SetActive(true);
        }else{
            compImage.SetActive(false);
        }
    }

    public void EnableGacha()
    {
        canGacha = true;
        activeButton("BUTTON_back");
    }

    /// <summary>
    /// True only when exactly 11 of this month's items are owned.
    /// </summary>
    bool isComplete()
    {
        if (UniqueObject<gachaManager>.instance.HowManyGachaGotInThisMonth (UniqueObject<seasonManager>.instance.month) == 11)
        {
            return true;
        }

        return false;
    }

    private void OnClickHandle(BaseEventData eventData)
    {
        OnClick();
    }

    /// <summary>
    /// The guards run in order: animation running, drawing locked, not enough coins. After them it
    /// locks the back button and menu icons and starts the shake. The cost is deducted last and
    /// Refresh updates the coin text.
    /// </summary>
    void OnClick()
    {
        if (isAnimState)
        {
            return;
        }

        if (!canGacha)
        {
            return;
        }

        if (UniqueObject<GameManager>.instance.GetGachaCoin() < UniqueObject<constantParam>.instance.GetIntValue ("GachaPlayCost"))
        {
            return;
        }
        canGacha = false;
        disactiveButton("BUTTON_back");
        OffMenuButton();

        isDirectionMove = true;
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GATYA_TAP);
        isAnimState = true;
        for (int i = 0; i < boxBall.Length; ++i)
        {
            float power = Random.Range(25f, 40f);
            if (Random.Range(0.0f, 100.0f) < 50.0f)
            {
                power *= (-1.0f);
            }
            seq[i] = DOTween.Sequence();
            seq[i].Append(
                boxBall[i].transform.DOPunchRotation(
                    new Vector3(0, 0, power),                         // 見た目の値　x,y,z
                    Random.Range(0.2f, 0.3f),                              // 動作の時間
                    10,                                 // 震える回数   10
                    10
                ).SetLoops(2).SetDelay(Random.Range(0.35f, 0.6f)).SetEase(Ease.InOutBounce));

            float power_rand_x = Random.Range(4f, 8f);
            if (Random.Range(0, 100) < 50)
            {
                power_rand_x *= -1;
            }
            float power_rand_y = Random.Range(4f, 8f);
            if (Random.Range(0, 100) < 50)
            {
                power_rand_y *= -1;
            }
            seq[i].Join(
                boxBall[i].transform.DOPunchPosition(
                    new Vector3(power_rand_x, power_rand_y, 0),                         // 見た目の値　x,y,z
                    Random.Range(0.48f, 0.68f),                              // 動作の時間
                    10,                                 // 震える回数   10　
                    1f, // 弾性感
                    false                               // スナップかバイブレーションか
                ).SetLoops(2).SetDelay(Random.Range(0.35f, 0.6f)).SetEase(Ease.InOutBounce));
        }
        UniqueObject<GameManager>.instance.SubGachaCoin(UniqueObject<constantParam>.instance.GetIntValue ("GachaPlayCost"));
        Refresh();
    }

    private void PlayGachaBallSound()
    {
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GATYA_DROP);
    }

    /// <summary>
    /// Started by Update five frames before the turn animation ends, so the drop overlaps the last
    /// frames.
    /// </summary>
    void DropGachaMove()
    {
        // Invoke finds the sound method by its name string, so renaming PlayGachaBallSound would
        // silence the drop.
        Invoke("PlayGachaBallSound", 0.5f);
        // Picks a random sprite but sizes the rect from the first entry's texture, with pivot at
        // zero.
        dropBallImage.sprite = Sprite.Create(dropBallImageList[Random.Range(0,dropBallImageList.Length)].texture, new Rect(0, 0, dropBallImageList[0].texture.width, dropBallImageList[0].texture.height), Vector2.zero);

        // Both tweens loop forever, so the landing callback must kill them.
        tw1 = dropBall.transform.GetChild(0).transform.DOPunchPosition(
                    new Vector3(18, 0, 0),                         // 見た目の値　x,y,z
                    0.48f,                              // 動作の時間
                    10,                                 // 震える回数   10
                    1f, // 弾性感
                    false                               // スナップかバイブレーションか
                ).SetLoops(-1).SetDelay(0.05f).SetEase(Ease.InOutBounce);

        tw2 = dropBall.transform.GetChild(0).transform.DORotate(dropBall.transform.GetChild(0).rotation.eulerAngles + new Vector3(0.0f, 0.0f, 360.0f),0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);

        // The capsule falls to world y -640 in 1 s. On landing it restores the menu, stops the
        // shakes, resets the child's punch offset and capsule position, and then draws with
        // DoGacha(true).
        dropBall.transform.DOMove(new Vector3(dropBall.transform.position.x, -640, dropBall.transform.position.z), 1f, false).SetEase(Ease.InQuint).OnComplete(()=>
        {
            OnMenuButton();
            tw1.Kill();
            tw2.Kill();
            for (int i=0; i<boxBall.Length; i++)
            {
                seq[i].Kill();
            }
            dropBall.transform.GetChild(0).transform.localPosition = Vector3.zero;
            InitDropCapsule();
            DoGacha (true);
        });
    }

    /// <summary>
    /// Draws one item for the current month and returns its type. With isOpen true (single draw) it
    /// records the item, celebrates a new one and opens its profile. With false (eleven mode) the
    /// caller does that, and this only unlocks canGacha and the back button. Both paths report the
    /// job and refresh the complete mark and count text.
    /// </summary>
    int DoGacha(bool isOpen)
    {
        bool gratsFlg = true;
        int type = 0;
        type = UniqueObject<gachaManager>.instance.GetGacha (UniqueObject<seasonManager>.instance.month);
        // Checked before Add, so gratsFlg reflects ownership before this draw.
        if (UniqueObject<bookManager>.instance.isGet[UniqueObject<bookManager>.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.GACHA, type)])
        {
            gratsFlg = false;
        }

        if (isOpen)
        {
            UniqueObject<bookManager>.instance.Add(bookManager.CATEGORY.GACHA,
             type);
        }
            
        UniqueObject<workManager>.instance.FinishJob ("PLAY_GACHA", -1, -1);

        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GATYA_GET);

        if (isOpen)
        {
            if (gratsFlg)
            {
                UniqueObject<effectManager>.instance.Create(effectManager.TYPE.GRATS, Vector3.zero);
                UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GATYA_NEW);
            }

            UniqueObject<bookManager>.instance.OpenBookProfile( bookManager.CATEGORY.GACHA, type, false);
        }else{
            canGacha = true;
            activeButton ("BUTTON_back");
        }

        if (isComplete() && !Gacha11Grp.activeInHierarchy)
        {
            compImage.SetActive(true);
        }else{
            compImage.SetActive(false);
        }
        gachaGetText.text = UniqueObject<gachaManager>.instance.HowManyGachaGotInThisMonth (UniqueObject<seasonManager>.instance.month).ToString()
            + " / 11";

        return type;
    }

    /// <summary>
    /// Escape handling reads menuIconButton[0].enabled, so these two helpers also decide whether
    /// Escape works.
    /// </summary>
    void OffMenuButton()
    {
        for (int i=0; i<menuIconButton.Length; i++)
        {
            menuIconButton[i].enabled = false;
        }
    }
    void OnMenuButton()
    {
        for (int i=0; i<menuIconButton.Length; i++)
        {
            menuIconButton[i].enabled = true;
        }
    }

    /// <summary>
    /// Leaves eleven mode when the view is disabled, so it reopens on the single-draw layout.
    /// </summary>
    void OnDisable()
    {
        base.OnDisable();
        DeleteGacha11Grp();
    }
}
