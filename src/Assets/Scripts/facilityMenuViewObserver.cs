/*
 * Drives the facility purchase menu, a horizontal scroll list with one node per facility. The
 * nodes are cloned from a template node the first time the menu is enabled. Each enable re-binds
 * the buy buttons and calls Refresh, which reads ownership, prerequisites and money from
 * facilityManager and GameManager. From these it sets each node's buy, bought and gray-out states
 * and its price colour. OnCreate records a purchase, charges its cost and closes the menu. Arrow
 * and jump buttons tween the list content with DOTween by fixed widths, and debug builds can buy
 * automatically.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class facilityMenuViewObserver : menuViewObserver
{
	/// <summary>
	/// Horizontal distance that one arrow press moves the list content; OnSkip also multiplies it
	/// by a node index.
	/// </summary>
	private const float SCROLL_WIDTH = 209.0f;

	public RectTransform refNode;
	public GameObject refReverseArrow;
	public Text refMoneyText;

	RectTransform scrollView;
	Scrollbar scrollBar;

	const float scrollDurationTime = 0.5f;
	/// <summary>
	/// Applied to the node parent's HorizontalLayoutGroup once, during the first enable.
	/// </summary>
	public float Spacing = 14f;

	//施設の画像
	public Sprite[] facilityBoughtImage = new Sprite[15];

	//施設のオブジェクト
	RectTransform[] nodeList = new RectTransform[15];
	//買うボタンのオブジェクト
	GameObject[] buyButtonList = new GameObject[15];
	//買ったボタンのオブジェクト
	GameObject[] boughtButtonList = new GameObject[15];
	//買ったボタンのオブジェクト上のグレーオーバーレイ
	GameObject[] boughtGrayOutList = new GameObject[15];

	/// <summary>
	/// Three lights are handed to LightControlManager with ids 0, 1 and 2 on every enable.
	/// </summary>
	public GameObject[] refLight = new GameObject[3];

	public Sprite[] listBG = new Sprite[3];

	private void Start()
	{
		base.Start();
	}

	private void Update()
	{
		base.Update();
		if(Debug.isDebugBuild)
		{
			if (UniqueObject<debugManager>.instance.isAutoPlay)
			{
				bool canBuyAny = false;
				for (int i = 0; i < UniqueObject<facilityManager>.instance.GetMax(); ++i)
				{
					// An active buy button means Refresh found the facility unowned and
					// affordable. The list is filled in OnEnable, so this relies on the menu
					// having been enabled.
					if (buyButtonList[i].activeSelf == true)
					{
						canBuyAny = true;
						// At most one purchase per action wait: the first active button found is
						// bought and the method returns; until the wait allows it, nothing
						// happens.
						if (UniqueObject<debugManager>.instance.canAutoAction() == true)
						{
							UniqueObject<debugManager>.instance.resetActionWait();
							OnCreate(i);

							return;
						}
					}
				}

				// With nothing buyable, the autoplay closes the menu.
				if(!canBuyAny)
				{
					OnCLickCloseButton();
				}
			}
		}
	}

	private void OnEnable()
	{
		base.OnEnable();
		UniqueObject<LightControlManager>.instance.SetMove(refLight[0], 0);
		UniqueObject<LightControlManager>.instance.SetMove(refLight[1], 1);
		UniqueObject<LightControlManager>.instance.SetMove(refLight[2], 2);
		Transform nodeParent = refNode.transform.parent;
		// Scene lookups, listener wiring and node cloning happen only on the first enable;
		// isInitialized is set at the end of this method.
		if (!isInitialized)
		{
			nodeParent.gameObject.GetComponent<HorizontalLayoutGroup>().spacing = Spacing;

			// Both paths are resolved from this object's parent, so the menu hierarchy must keep
			// these names.
			scrollView = gameObject.transform.parent.Find("DocumentRoot/HSCROLL_list/VIEWPORT/CONTENT").gameObject.GetComponent<RectTransform>();
			scrollBar = gameObject.transform.parent.Find("DocumentRoot/HSCROLL_list/HBAR").gameObject.GetComponent<Scrollbar>();

			{
				var tar = gameObject.transform.parent.Find("DocumentRoot/BUTTON_arrowRight");
				tar.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
				// Removing the existing listeners first keeps one handler per button.
				tar.gameObject.GetComponent<Button>().onClick.AddListener(() => { OnRightArrow(); });
			}
			{
				var tar = gameObject.transform.parent.Find("DocumentRoot/BUTTON_arrowRight/btn_arrow");
				tar.gameObject.AddComponent<smoothScale>();
			}
			{
				var tar = gameObject.transform.parent.Find("DocumentRoot/BUTTON_arrowLeft");
				tar.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
				tar.gameObject.GetComponent<Button>().onClick.AddListener(() => { OnLeftArrow(); });
			}
			{
				var tar = gameObject.transform.parent.Find("DocumentRoot/BUTTON_arrowLeft/btn_arrow");
				tar.gameObject.AddComponent<smoothScale>();
			}

			{
				var tar = gameObject.transform.parent.Find("DocumentRoot/SECTION_warp/BUTTON_warpCandy");
				tar.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
				// The jump buttons pass node indexes 0, 5 and 10, which OnSkip turns into list
				// offsets.
				tar.gameObject.GetComponent<Button>().onClick.AddListener(() => { OnSkip(0); });
			}
			{
				var tar = gameObject.transform.parent.Find("DocumentRoot/SECTION_warp/BUTTON_warpToy");
				tar.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
				tar.gameObject.GetComponent<Button>().onClick.AddListener(() => { OnSkip(5); });
			}
			{
				var tar = gameObject.transform.parent.Find("DocumentRoot/SECTION_warp/BUTTON_warpEtc");
				tar.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
				tar.gameObject.GetComponent<Button>().onClick.AddListener(() => { OnSkip(10); });
			}
		}

		//施設の数だけ
		for (int i = 0; i < UniqueObject<facilityManager>.instance.GetMax(); i++)
		{
			if (!isInitialized)
			{
				//ノード生成
				RectTransform node = GameObject.Instantiate<RectTransform>(refNode);
				node.SetParent(nodeParent, false);
				// nodeList is indexed by facility number, like the button arrays filled below.
				nodeList[i] = node;

				//ノード内項目設定

				//名前
				GameObject txName = node.transform.Find("TEXT_captionList/text_captionList").gameObject;
				txName.GetComponent<Text>().text = UniqueObject<facilityManager>.instance.GetName(i);
				//値段
				GameObject txCost = node.transform.Find("SECTION_coin/TEXT_coinNumber/text_coinNumber").gameObject;
				txCost.GetComponent<Text>().text = UniqueObject<facilityManager>.instance.GetCost(i).ToString();
				//説明文
				GameObject txDescription = node.transform.Find("TEXT_listInfo/text_listInfo").gameObject;
				txDescription.GetComponent<Text>().text = UniqueObject<facilityManager>.instance.GetDescription(i);

				//リストのカラー
				Image bg = node.transform.Find("IMAGE_listBG/image_listBG01").gameObject.GetComponent<Image>();
				// The type string picks the background sprite; any type other than food, toy or
				// etc keeps the template's sprite.
				switch (UniqueObject<facilityManager>.instance.GetType(i))
				{
					case "food":
						bg.sprite = listBG[0];
						break;
					case "toy":
						bg.sprite = listBG[1];
						break;
					case "etc":
						bg.sprite = listBG[2];
						break;
				}

				//買うボタンのオブジェクト取得
				buyButtonList[i] = node.transform.Find("BUTTON_buy").gameObject;
				boughtButtonList[i] = node.transform.Find("IMAGE_bought").gameObject;
				boughtGrayOutList[i] = node.transform.Find("IMAGE_ButtonGrayOut").gameObject;

				//施設のイメージ
				Image img = node.transform.Find("IMAGE_facility/image_facility01").gameObject.GetComponent<Image>();
				img.sprite = facilityBoughtImage[i];

				Text releaseInfo = node.transform.Find("SECTION_lock/TEXT_releaseInfo/text_releaseInfo").gameObject.GetComponent<Text>();

				if (UniqueObject<facilityManager>.instance.GetNeedFacility(i) == -1)
				{
					releaseInfo.text = UniqueObject<LocalizeManager>.instance.GetString("STR_FACILITY_NO_REQUEST");
				}
				else
				{
					// The prerequisite index is made one-based and zero-padded; for example,
					// prerequisite 4 gives the key STR_FACILITY_NAME05.
					releaseInfo.text = UniqueObject<LocalizeManager>.instance.GetString("STR_FACILITY_NAME" + (UniqueObject<facilityManager>.instance.GetNeedFacility(i) + 1).ToString("D2"));
				}
			}

			//ダイアログ中のfor文で使用するものは値をバッファ保持
			int index = i;
			//土地かったときの中身設定
			buyButtonList[i].GetComponent<Button>().onClick.RemoveAllListeners();
			// The lambda captures the copied index rather than i. A C# for-loop variable is one
			// variable shared by all iterations, so capturing i would make every button use its
			// final value.
			buyButtonList[i].GetComponent<Button>().onClick.AddListener(() =>
			{
				OnCreate(index);
			});
		}

		//各オブジェクトに購入済みか、足りているかを判定してオブジェクトを追加する処理
		Refresh();

		//ノードとりあえず非表示
		refNode.gameObject.SetActive(false);

		//リバースアローのscaleをマイナスにして反転
		refReverseArrow.transform.localScale = new Vector3(-1, 1, 1);

		Refresh();

		// Later enables skip node creation but still re-bind the buy buttons and refresh.
		isInitialized = true;
	}

	/// <summary>
	/// For an unowned facility, the buy button shows unless money is below cost; then the gray
	/// overlay shows instead. The lock section is hidden when there is no prerequisite (-1) or the
	/// prerequisite is owned, and otherwise keeps its current state. Buy-button visibility depends
	/// on money alone. Owned facilities show the bought image. Price text is red only when unowned
	/// and unaffordable; for example, cost 500 with 300 money is red, while an owned facility stays
	/// orange.
	/// </summary>
	public void Refresh()
	{
		//各オブジェクトに購入済みか、足りているかを判定してオブジェクトを追加する処理
		for (int i = 0; i < UniqueObject<facilityManager>.instance.GetMax(); i++)
		{
			//持ってなかったら
			if (UniqueObject<facilityManager>.instance.HasFacility(i) == false)
			{
				//買うボタンのオブジェクトアクティブ
				buyButtonList[i].SetActive(true);
				//買ったボタンのオブジェクトディスアクティブ
				boughtButtonList[i].SetActive(false);
				//黒オーバーレイをディスアクティブ
				boughtGrayOutList[i].SetActive(false);

				//施設が何も必要ないなら
				if (UniqueObject<facilityManager>.instance.GetNeedFacility(i) == -1)
				{
					//ノード説明を消す
					nodeList[i].transform.Find("SECTION_lock").gameObject.SetActive(false);
				}
				else
				{
					//前提施設持ってたら
					if (UniqueObject<facilityManager>.instance.HasFacility(UniqueObject<facilityManager>.instance.GetNeedFacility(i)) == true)
					{
						//ノード説明を消す
						nodeList[i].transform.Find("SECTION_lock").gameObject.SetActive(false);
					}
				}

				//足りなかったら
				if (UniqueObject<GameManager>.instance.GetMoney() < UniqueObject<facilityManager>.instance.GetCost(i))
				{
					//買うボタンのオブジェクトディスアクティブ
					buyButtonList[i].SetActive(false);
					//黒オーバーレイをアクティブにしておく
					boughtGrayOutList[i].SetActive(true);
				}
			}
			else
			{
				//ノード説明を消す
				nodeList[i].transform.Find("SECTION_lock").gameObject.SetActive(false);
				//買うボタンのオブジェクトディスアクティブ
				buyButtonList[i].SetActive(false);
				//買ったボタンのオブジェクトアクティブ
				boughtButtonList[i].SetActive(true);
				//黒オーバーレイをディスアクティブ
				boughtGrayOutList[i].SetActive(false);
			}

			//フォント
			GameObject txCost = nodeList[i].transform.Find("SECTION_coin/TEXT_coinNumber/text_coinNumber").gameObject;
			//オレンジで表示できる条件は　足りているor買っているなのでその反対の場合
			if (UniqueObject<GameManager>.instance.GetMoney() < UniqueObject<facilityManager>.instance.GetCost(i) && UniqueObject<facilityManager>.instance.HasFacility(i) == false)
			{
				//赤色にする
				txCost.GetComponent<Text>().color = UniqueObject<TemplateFontReference>.instance.GetFontColor(TemplateFontParameter.ColorType.Red);
			}
			else
			{
				txCost.GetComponent<Text>().color = UniqueObject<TemplateFontReference>.instance.GetFontColor(TemplateFontParameter.ColorType.Orange);
			}

		}

		//持ち円の数設置
		refMoneyText.text = UniqueObject<GameManager>.instance.GetMoney().ToString();
	}

	/// <summary>
	/// 非アクティブ時に呼ばれる
	/// </summary>
	private void OnDisable()
	{
		base.OnDisable();
	}


	/// <summary>
	/// お金を支払って作成する
	/// </summary>
	public void OnCreate(int index)
	{
		// Money is not checked here. The cost is read after SetFacility and subtracted, and
		// deactivating the parent last closes the whole menu.
		UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUY);

		// The default effect flag plays the build effect, the background change and the
		// information panel.
		UniqueObject<facilityManager>.instance.SetFacility(index);

		//買うボタンのオブジェクトアクティブ
		buyButtonList[index].SetActive(false);
		//買ったボタンのオブジェクトアクティブ
		boughtButtonList[index].SetActive(true);
		//黒オーバーレイをディスアクティブ
		boughtGrayOutList[index].SetActive(false);

		//値段分お金を引く
		UniqueObject<GameManager>.instance.SubMoney(UniqueObject<facilityManager>.instance.GetCost(index));

		//画面閉じる
		transform.parent.gameObject.SetActive(false);
	}
	/// <summary>
	/// 右向き矢印を押した際にコールされる
	/// </summary>
	public void OnRightArrow()
	{
		//まだそれ以上スクロールできるなら
		if(scrollBar.value < 1)
		{
			UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE_ZUKAN);

			Vector2 mae = scrollView.anchoredPosition;
			// Moves the content left by one width over half a second, starting from its current
			// anchored x.
			scrollView.DOLocalMoveX(mae.x - SCROLL_WIDTH, scrollDurationTime);
		}
	}
	/// <summary>
	/// 左向き矢印を押した際にコールされる
	/// </summary>
	public void OnLeftArrow()
	{
		//まだそれ以上スクロールできるなら
		if (scrollBar.value > 0)
		{
			UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE_ZUKAN);

			Vector2 mae = scrollView.anchoredPosition;
			// The mirror of OnRightArrow, moving right while the scrollbar value is above 0.
			scrollView.DOLocalMoveX(mae.x + SCROLL_WIDTH, scrollDurationTime);
		}
	}

	/// <summary>
	/// ジャンプボタン
	/// </summary>
	public void OnSkip(int index)
	{
		UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.PAGE_ZUKAN);
		// The target x is -(209 × index + 307.5); for example, index 5 gives -1352.5 and index 0
		// gives -307.5.
		scrollView.DOLocalMoveX(((SCROLL_WIDTH * index) + 307.5f) * -1, scrollDurationTime);
	}
}
