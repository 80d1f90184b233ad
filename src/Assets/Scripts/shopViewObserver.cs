/*
 * Shop menu for three paid products in fixed slots 0 to 2. On its first enable it finds each
 * slot's buy button and bought marker under the parent's DocumentRoot, wires the buy buttons,
 * shows owned slots as bought, and fills prices from IAPManager. Every enable sets the light
 * panels and checks network and IAP readiness, closing the menu if either is missing. Buy methods
 * disable the slot's button and request the purchase by index. The Close methods and OnRestore
 * switch slots to bought, and OnDisable makes all buy buttons clickable again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class shopViewObserver : menuViewObserver
{
    /// <summary>
    /// Cached during first initialization and fetched again in OnRestore; the buy methods call
    /// BuyProductIndex on it, so OnEnable must have run first.
    /// </summary>
    IAPManager IAPManagerScript;

    //ライトパネルを配列で取得
    public new GameObject[] refLight = new GameObject[3];

    //購入するボタンをを配列で取得
    GameObject[] boughtButton = new GameObject[3];
    /// <summary>
    /// Parallel to boughtButton: index n is product slot n, and both arrays are filled from scene
    /// paths on the first OnEnable.
    /// </summary>
    GameObject[] buyButton = new GameObject[3];

    //価格を配列で取得
    public Text[] refPriceText = new Text[3];

    bool canPress = true;

    // Init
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
    }

    void OnEnable()
    {
        base.OnEnable();

        //ボタンの色反映
        UniqueObject<LightControlManager>.instance.SetMove(refLight[0], 0);
        UniqueObject<LightControlManager>.instance.SetMove(refLight[1], 1);
        UniqueObject<LightControlManager>.instance.SetMove(refLight[2], 2);

        // isInitialized is set at the end of this block, so the scene lookups and listener wiring
        // happen once per object.
        if (!isInitialized)
        {
            // 初期化
            Transform t;
            // Bought markers start hidden; the ownership checks below show them only for items
            // already owned.
            t = transform.parent.Find("DocumentRoot/SECTION_rainbowBall/SECTION_bought01");
            boughtButton[0] = t.gameObject;
            t.gameObject.SetActive(false);

            t = transform.parent.Find("DocumentRoot/SECTION_rainbowBall/BUTTON_buy01");
            buyButton[0] = t.gameObject;
            // RemoveAllListeners clears any listeners already on the button, so a click calls only
            // the purchase method added next.
            t.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            t.gameObject.GetComponent<Button>().onClick.AddListener(() => BuyRainbowBall());

            t = transform.parent.Find("DocumentRoot/SECTION_beckoningCat/SECTION_bought02");
            boughtButton[1] = t.gameObject;
            t.gameObject.SetActive(false);

            t = transform.parent.Find("DocumentRoot/SECTION_beckoningCat/BUTTON_buy02");
            buyButton[1] = t.gameObject;
            t.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            t.gameObject.GetComponent<Button>().onClick.AddListener(() => BuyNeko());

            t = transform.parent.Find("DocumentRoot/SECTION_sevenLukyGots/SECTION_bought03");
            boughtButton[2] = t.gameObject;
            t.gameObject.SetActive(false);

            t = transform.parent.Find("DocumentRoot/SECTION_sevenLukyGots/BUTTON_buy03");
            buyButton[2] = t.gameObject;
            t.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            t.gameObject.GetComponent<Button>().onClick.AddListener(() => BuyGod());

            // Slot 0 ownership comes from rainbowManager, while slots 1 and 2 map to
            // facilityManager paid items 0 and 1, one less than the slot index.
            if (UniqueObject<rainbowManager>.instance.HasRainbowItem()) {
                boughtButton[0].SetActive(true);
                buyButton[0].SetActive(false);
            }
            if (UniqueObject<facilityManager>.instance.hasPaidItem(0)) {
                boughtButton[1].SetActive(true);
                buyButton[1].SetActive(false);
            }
            if (UniqueObject<facilityManager>.instance.hasPaidItem(1)) {
                boughtButton[2].SetActive(true);
                buyButton[2].SetActive(false);
            }

            initButton("BUTTON_rule", OnClickTermsOfService);
            initButton("BUTTON_specificCommercial ", OnClickSpecifiedCommercial);
            initButton("BUTTON_restora", OnRestore);
            // The restore button is wired to OnRestore but hidden straight away.
            hideButton("BUTTON_restora");

            IAPManagerScript = GameObject.Find("IAPManager").GetComponent<IAPManager>();
            // Price text n shows IAPManager's price for product index n, so refPriceText needs
            // three entries assigned.
            for (int i = 0; i < 3; i++)
            {
                refPriceText[i].text = IAPManagerScript.GetPrice(i);
            }
            isInitialized = true;
        }

        // Checked on every enable, not only the first: when offline or when IAP is not ready, the
        // error dialog is raised through SendMessage and the menu closes at once.
        if (Application.internetReachability == NetworkReachability.NotReachable || !(GameObject.Find("IAPManager").GetComponent<IAPManager>().IsInitialized()))
        {
            GameObject.Find("IAPManager").SendMessage("ShowConnectErrorDialog");
            OnCLickCloseButton();
        }
    }

    public void BuyRainbowBall()
    {
        // Each buy method repeats the readiness check because connectivity can change while the
        // shop is open; on failure it returns before disabling the button.
        if (Application.internetReachability == NetworkReachability.NotReachable || !(GameObject.Find("IAPManager").GetComponent<IAPManager>().IsInitialized()))
        {
            Debug.Log("NetworkReachability.NotReachable or IAP not Initialized");
            GameObject.Find("IAPManager").SendMessage("ShowConnectErrorDialog");
            return;
        }

		Debug.LogError ("shop--------------------09-28-------------");

        //七色の玉を購入した時の処理
        DisableButton(0);
        // The button was disabled just before this call so a second tap cannot start another
        // purchase; it becomes clickable again only through EnableButton when the shop is
        // disabled.
        IAPManagerScript.BuyProductIndex(0);
    }

    public void BuyNeko()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable || !(GameObject.Find("IAPManager").GetComponent<IAPManager>().IsInitialized()))
        {
            Debug.Log("NetworkReachability.NotReachable or IAP not Initialized");
            GameObject.Find("IAPManager").SendMessage("ShowConnectErrorDialog");
            return;
        }

        //招き猫を購入した時の処理
        DisableButton(1);
        IAPManagerScript.BuyProductIndex(1);
    }

    public void BuyGod()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable || !(GameObject.Find("IAPManager").GetComponent<IAPManager>().IsInitialized()))
        {
            Debug.Log("NetworkReachability.NotReachable or IAP not Initialized");
            GameObject.Find("IAPManager").SendMessage("ShowConnectErrorDialog");
            return;
        }

        //七福神を購入した時の処理
        DisableButton(2);
        IAPManagerScript.BuyProductIndex(2);
    }

    /// <summary>
    /// Shows slot 0 as owned by swapping the buy button for the bought marker; the next two methods
    /// do the same for slots 1 and 2.
    /// </summary>
    public void CloseRainbowButton()
    {
        boughtButton[0].SetActive(true);
        buyButton[0].SetActive(false);
    }

    public void CloseNekoButton()
    {
        boughtButton[1].SetActive(true);
        buyButton[1].SetActive(false);
    }

    public void CloseGodButton()
    {
        boughtButton[2].SetActive(true);
        buyButton[2].SetActive(false);
    }


    public void OnRestore()
    {
        // Fetched again here instead of relying on the cached field, then restore is requested.
        IAPManagerScript = GameObject.Find("IAPManager").GetComponent<IAPManager>();
        IAPManagerScript.RestorePurchases();

        // Ownership is read right after RestorePurchases returns, so the slots reflect whatever
        // the managers hold at that moment.
        if (UniqueObject<rainbowManager>.instance.HasRainbowItem()) {
            boughtButton[0].SetActive(true);
            buyButton[0].SetActive(false);
        }
        if (UniqueObject<facilityManager>.instance.hasPaidItem(0)) {
            boughtButton[1].SetActive(true);
            buyButton[1].SetActive(false);
        }
        if (UniqueObject<facilityManager>.instance.hasPaidItem(1)) {
            boughtButton[2].SetActive(true);
            buyButton[2].SetActive(false);
        }
    }

    void OnDisable()
    {
        base.OnDisable();
        // Re-enables all three buy buttons, so a slot disabled during a purchase is clickable the
        // next time the shop opens; buyButton must already be filled by OnEnable.
        EnableButton();

    }

    void OnClickTermsOfService()
    {
        // Both legal links are localized strings, so each language can point to its own page.
        Application.OpenURL(UniqueObject<LocalizeManager>.instance.GetString("TermsOfService"));
    }
    void OnClickSpecifiedCommercial()
    {
        Application.OpenURL(UniqueObject<LocalizeManager>.instance.GetString("SpecifiedCommercial"));
    }

    //ボタンの無効化
    public void DisableButton(int index)
    {
        // index must be 0, 1 or 2, matching the slot order used by the buy methods.
        buyButton[index].GetComponent<Button>().interactable = false;
    }

    //ボタンの有効化
    public void EnableButton()
    {
        buyButton[0].GetComponent<Button>().interactable = true;
        buyButton[1].GetComponent<Button>().interactable = true;
        buyButton[2].GetComponent<Button>().interactable = true;
    }
}
