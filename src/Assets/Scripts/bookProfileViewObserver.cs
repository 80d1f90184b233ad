/*
 * Fills the book's profile screen for one entry: InitProfile shows the section for the category,
 * fills name, description, months and rarity stars from the category's manager, and loads the
 * entry's picture. Entries not yet collected in bookManager keep their picture shape but show
 * "???", no description and a black tint. The share button posts to social media, closing the
 * screen re-enables the gacha view if present, and debug auto-play closes it automatically.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

/// <summary>
/// 図鑑プロフィールView操作
/// </summary>
public class bookProfileViewObserver : menuViewObserver {

    public Text refCaptionText;		// 見出しテキスト
    public Text refDescriptionText;	// 説明テキスト

    /// <summary>
    /// Indexed by the bookManager.CATEGORY value, so the order must be goods, gacha, customer,
    /// letter.
    /// </summary>
    public GameObject[] refSection = new GameObject[4];		// セクション

    /// <summary>
    /// Rarity stars; a rarity above five would index past the array.
    /// </summary>
    public GameObject[] gachaStar = new GameObject[5];		// ガチャ ランク表示用の星

    public GameObject[] customerStar = new GameObject[5];		// 顧客ランク表示用の星
    public Text[] refCustomerMonthText = new Text[3];		// 顧客出没月

    public Text[] refGachaMonthText = new Text[2];		// ガチャ販売月
    public Image refImage;

    public Text refStrategyText;    // 攻略テキスト

    private bookManager.CATEGORY category;			// カテゴリー
    private int ID = new int();						// ID


    // Use this for initialization
    void Awake () {
        base.Awake();
    }
	
    void Start () {
        base.Start();
    }

	// Update is called once per frame
	void Update () {
		base.Update();

        // オートプレイ中はタップで閉じる
        if (Debug.isDebugBuild) {
            if (debugManager.instance.isAutoPlay)
            {
                if (debugManager.instance.canAutoAction())
                {
                    debugManager.instance.resetActionWait();
                    OnCLickCloseButton();
                    // Auto-play also hides the gacha canvas so the next automatic action is not
                    // blocked by it.
                    if (GameObject.Find("Canvas-gacha"))
                    {
                        GameObject.Find("Canvas-gacha").gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void OnEnable()
    {
        base.OnEnable();

        // The share button is bound only on the first enable so repeated openings do not add
        // duplicate handlers.
        if (!isInitialized)
        {
            initButton("BUTTON_share", OnClick);
        }
        isInitialized = true;

    }


    void OnDisable()
    {
        base.OnDisable();

        // Closing the profile hands control back to the gacha screen when it is open.
        if (GameObject.Find("Canvas-gacha/ViewObserver"))
        {
            GameObject.Find("Canvas-gacha/ViewObserver").gameObject.GetComponent<gachaViewObserver>().EnableGacha();
        }

    }


    private void OnClick()
    {

        SoundManager.instance.PlaySE(SoundData.SE.BUTTON_OK);


        SnsManager.instance.PostSNSWithImage();
    }

	/// <summary>
	/// プロフィールの初期化
	/// <param name='aCategory'> カテゴリー </param>
	/// <param name='aID'> ID </param>
	/// </summary>
    public void InitProfile(bookManager.CATEGORY aCategory, int aID)
    {
        category = aCategory;
        ID = aID;

        refSection[0].SetActive(false);
        refSection[1].SetActive(false);
        refSection[2].SetActive(false);
        refSection[3].SetActive(false);
        // All sections are hidden first so only the current category's section stays visible.
        refSection[(int)category].SetActive(true);

        switch (category)
        {
        case bookManager.CATEGORY.CUSTOMER:     // 顧客プロフィール
			refCaptionText.text = customerManager.instance.GetName(ID);
			refDescriptionText.text = customerManager.instance.GetDescription(ID);

            for (int i = 0; i < 3; ++i)
            {
                // A month of -1 means no further appearance month, and that slot's text is
                // cleared.
                int entry = customerManager.instance.GetEntryMonth(ID, i);
                if (entry != -1)
                {
                    refCustomerMonthText[i].text = LocalizeManager.instance.GetString("STR_MONTH" + entry);
                }
                else
                {
                    refCustomerMonthText[i].text = string.Empty;
                }
            }

            break;

        case bookManager.CATEGORY.GACHA:        // ガチャ景品プロフィール
            refCaptionText.text = gachaManager.instance.GetName(ID);
            refDescriptionText.text = gachaManager.instance.GetDescription(ID);

            refGachaMonthText[0].text = LocalizeManager.instance.GetString( "STR_MONTH" + gachaManager.instance.GetMonth(ID, 0));
            // The first sale month is always shown; the second only when it is not -1.
            if (gachaManager.instance.GetMonth(ID, 1) != -1)
            {
                refGachaMonthText[1].text = LocalizeManager.instance.GetString("STR_MONTH" + gachaManager.instance.GetMonth(ID, 1));
            }
            else
            {
                refGachaMonthText[1].text = string.Empty;
            }
            break;

        case bookManager.CATEGORY.GOODS:		// 商品プロフィール
            refCaptionText.text = goodsManager.instance.GetName(ID);
            refDescriptionText.text = goodsManager.instance.GetDescription(ID);
            break;

        case bookManager.CATEGORY.LETTER:		// 手紙プロフィール
            break;
        }

        string categoryStr = "customer";
        switch (category)
        {
        case bookManager.CATEGORY.CUSTOMER:	    categoryStr = "customer";	    break;
        case bookManager.CATEGORY.GACHA:	    categoryStr = "gacha";	    break;
        case bookManager.CATEGORY.GOODS:	    categoryStr = "goods";	    break;
        case bookManager.CATEGORY.LETTER:	    categoryStr = "letter_icon";	break;
        }

        if (category == bookManager.CATEGORY.LETTER)
        {
            refSection[3].GetComponent<letterViewer>().Init(aID);
        }
        else
        {
            // Picture names use a two-digit 1-based id; example: goods id 4 loads
            // "Textures/goods05".
            Sprite source = Resources.Load<Sprite>("Textures/" + categoryStr + (aID + 1).ToString("D2"));
            refImage.sprite = Sprite.Create(source.texture, new Rect(0, 0, source.texture.width, source.texture.height), Vector2.zero);
            // Resets the tint to white, since an earlier uncollected entry may have left it black.
            refImage.color = new Color(1, 1, 1);

            if (category == bookManager.CATEGORY.GACHA) {
                int rare = gachaManager.instance.GetRarity(aID);

                // All five stars are hidden, then the first "rare" ones are shown; example: rarity
                // 3 lights stars 0 to 2.
                for( int i = 0; i < 5; ++i) {
					gachaStar[ i ].SetActive(false);
                }
                for (int i = 0; i < rare; ++i) {
					gachaStar[i].SetActive(true);
                }

            }

            if (category == bookManager.CATEGORY.CUSTOMER) {
                int rare = customerManager.instance.GetRarity(aID);

                for (int i = 0; i < 5; ++i) {
                    customerStar[i].SetActive(false);
                }
                for (int i = 0; i < rare; ++i) {
                    customerStar[i].SetActive(true);
                }

            }

            // 未取得の場合は画像を隠す
            int index = bookManager.instance.CategoryIndexToBookIndex(category, aID);
            // Checked after the text is filled, so uncollected entries overwrite name and
            // description and hide the picture by tinting it black.
            if (bookManager.instance.isGet[index] == false)
            {
                refCaptionText.text = "???";
                refDescriptionText.text = string.Empty;
                refImage.color = new Color(0, 0, 0);
            }
        }

    }
}
