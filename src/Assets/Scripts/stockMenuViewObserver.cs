/*
 * Menu for starting one of five stocks. Each enable sets the light panels, finds the five start
 * buttons and execute markers under the parent's DocumentRoot, wires the buttons, and shows the
 * marker of the running stock. It also wires the strategy popup and refreshes the strategy label,
 * image and money. A start click hands the index to stockManager.DoStock, finishes the PLAY_STOCK
 * job and closes the menu; debug builds can click for themselves in autoplay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class stockMenuViewObserver : menuViewObserver
{
    public new GameObject[] refLight = new GameObject[5];

    public Canvas strategyCanvas;
    public Button strategyPopup;

    /// <summary>
    /// Index i is stock index i, while scene names are one-based with two digits: i = 0 finds
    /// BUTTON_start01 and SECTION_execute01.
    /// </summary>
    GameObject[] stockExecuteButtonList = new GameObject[5];
    Button[] stockStockButtonList = new Button[5];
    public Text refMoneyText;

	/// <summary>
	/// Indexed by strategyManager.strategyID, so every ID in use needs a texture here.
	/// </summary>
	public Texture2D[] strategyImageList = new Texture2D[strategyViewObserver.STRATEGYMAX];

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

		//AutoPlay
		if(Debug.isDebugBuild && UniqueObject<debugManager>.instance.isAutoPlay && UniqueObject<debugManager>.instance.canAutoAction())
		{
			UniqueObject<debugManager>.instance.resetActionWait ();
			// The integer Random.Range excludes its upper bound, so autoplay starts only stock 0
			// or 1.
			OnClickStock(Random.Range(0,2));
		}
    }

    void OnEnable()
    {
        base.OnEnable();

        //ボタンの色反映
		UniqueObject<LightControlManager>.instance.SetMove (refLight[0], 0);
		UniqueObject<LightControlManager>.instance.SetMove (refLight[1], 1);
		UniqueObject<LightControlManager>.instance.SetMove (refLight[2], 2);
		UniqueObject<LightControlManager>.instance.SetMove (refLight[3], 3);
		UniqueObject<LightControlManager>.instance.SetMove (refLight[4], 4);

        // 初期化
        GameObject parentGO = transform.parent.gameObject;

        // All four loops take their length from stockExecuteButtonList, which also bounds
        // stockStockButtonList; both hold five entries.
        for (int i = 0; i < stockExecuteButtonList.GetLength(0); i++)
        {
            stockStockButtonList[i] = parentGO.transform.Find("DocumentRoot/BUTTON_start" + (i + 1).ToString("D2")).gameObject.GetComponent<Button>();

        }

        for (int i = 0; i < stockExecuteButtonList.GetLength(0); i++)
        {
            stockExecuteButtonList[i] = parentGO.transform.Find("DocumentRoot/SECTION_execute" + (i + 1).ToString("D2")).gameObject;

        }

        for (int i = 0; i < stockExecuteButtonList.GetLength(0); i++)
        {
            stockStockButtonList[i].onClick.RemoveAllListeners();
            // Copying the loop variable gives each listener its own index; capturing i itself
            // would leave every listener with the final value 5.
            int index = i;
            stockStockButtonList[i].onClick.AddListener(() => OnClickStock(index));
        }

        for (int i = 0; i < stockExecuteButtonList.GetLength(0); i++)
        {
            stockExecuteButtonList[i].SetActive(false);
        }
        // The running stockID is used directly as a marker index, so it must be below five.
        if (UniqueObject<stockManager>.instance.stockID != -1)
        {
            stockExecuteButtonList[UniqueObject<stockManager>.instance.stockID].SetActive(true);
        }


        strategyPopup.onClick.RemoveAllListeners();
        strategyPopup.onClick.AddListener(() => OnClickStrategy());

        Refresh();
        isInitialized = true;
    }

    void OnDisable()
    {
        base.OnDisable();
    }

    public void OnClickStock(int stockIndex)
    {
        //ストックを購入した時の処理
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUY);

        if (UniqueObject<stockManager>.instance.stockID != -1)
        {
            // The previous stock's marker is hidden before the new one is shown, keeping one
            // marker visible.
            stockExecuteButtonList[UniqueObject<stockManager>.instance.stockID].SetActive(false);
        }

        stockExecuteButtonList[stockIndex].SetActive(true);
        UniqueObject<stockManager>.instance.DoStock(stockIndex);

        UniqueObject<workManager>.instance.FinishJob("PLAY_STOCK", -1, -1);
        // Disables the whole parent menu, which runs this object's OnDisable.
        transform.parent.gameObject.SetActive(false);
    }

    public void OnClickStrategy()
    {
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);
        strategyCanvas.gameObject.SetActive(true);
    }

    public void Refresh()
    {
        RefreshStrategyButton();
        refMoneyText.text = UniqueObject<GameManager>.instance.GetMoney().ToString();
    }

    public void RefreshStrategyButton()
    {
        GameObject parentGO = transform.parent.gameObject;
        parentGO.transform.Find("DocumentRoot/BUTTON_strategy/TEXT_strategy/text_strategy").gameObject.GetComponent<Text>().text = UniqueObject<strategyManager>.instance.GetName(UniqueObject<strategyManager>.instance.strategyID);
		Image image = parentGO.transform.Find("DocumentRoot/BUTTON_strategy/IMAGE_strategy/image_strategy").gameObject.GetComponent<Image>();
		// A new sprite is built from the full texture with its pivot at the bottom-left corner
		// (Vector2.zero) each time the strategy is refreshed.
		image.sprite = Sprite.Create(strategyImageList[UniqueObject<strategyManager>.instance.strategyID], new Rect(0f, 0f, strategyImageList[UniqueObject<strategyManager>.instance.strategyID].width, strategyImageList[UniqueObject<strategyManager>.instance.strategyID].height), Vector2.zero);
	}
}
