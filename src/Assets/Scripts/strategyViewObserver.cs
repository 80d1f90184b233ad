/*
 * Builds and refreshes the strategy list menu. On the first OnEnable it clones the template node
 * refNode once for each strategy that strategyManager reports. It fills each clone's icon, caption
 * background, name, cost and description, caches its buttons, and wires the start button. On every
 * OnEnable it recomputes which of the start, executing or no-money buttons and the recommend mark
 * each row shows, using the player's money and the running strategyID. A start press goes to
 * OnStartStrategy, which spends the money, marks the row as executing, refreshes the stock menu
 * and closes the parent panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class strategyViewObserver : menuViewObserver {

	// 戦略の最大数
    public const int STRATEGYMAX = 9;

    // ノードの原点
    [SerializeField]
    public RectTransform refNode;

	// リスト間の距離(ピクセルで指定)
    public float Spacing = 14;

    // 戦略イメージのリスト
    public Texture2D[] strategyImageList = new Texture2D[STRATEGYMAX];

    // 戦略イメージ背景のリスト
    public Texture2D[] strategyCaptionBGImageList = new Texture2D[STRATEGYMAX];

    //--------------------------------------------------------------
    // 各戸のノード
    private RectTransform[] nodeList = new RectTransform[STRATEGYMAX];

    //--------------------------------------------------------------
    // 戦略開始ボタン
    private GameObject[] buttonStartList = new GameObject[STRATEGYMAX];

    //--------------------------------------------------------------
    // 戦略実行中ボタン
    private GameObject[] buttonExecuteList = new GameObject[STRATEGYMAX];

    //--------------------------------------------------------------
    // 資金不足エラー
    private GameObject[] buttonNoMoneyList = new GameObject[STRATEGYMAX];

    //--------------------------------------------------------------
    // レコメンド表示
    private GameObject[] sectionRecommendList = new GameObject[STRATEGYMAX];

	/// <summary>
	/// Start this instance.
	/// </summary>
	new void Start () {
		// Because this method hides the base one with new, the base logic runs only through this
		// explicit call; the same holds for Update, OnEnable and OnDisable.
		base.Start();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	new void Update () {
		base.Update();
	}

    /// <summary>
    /// オブジェクトが有効になったらここを呼んでください
    /// </summary>
    new void OnEnable () {

        //------------------------------
        // スーパークラスのOnEnableを実行
        base.OnEnable();

        //-------------------------------
        // ノードの親コンポーネントを取得
        Transform parentTrans = refNode.transform.parent;

        //-------------------------------
        // ノードの親にゲームオブジェクト取得してContentオブジェクト間の距離を設定
        GameObject cont = parentTrans.gameObject;
        // The clones are added under this same parent, so this spacing separates every row.
        VerticalLayoutGroup vlg = cont.GetComponent<VerticalLayoutGroup>();
        vlg.spacing = Spacing;

        // GetMax must not exceed STRATEGYMAX (9), and the two texture arrays need an entry at each
        // index; otherwise the array access below throws.
        for( int i=0; i < UniqueObject<strategyManager>.instance.GetMax(); i++ ){

			//---------------------------------------
			// 一度だけ時に情報をセットする
	        if( isInitialized == false ){

				//--------------------------------------
				// ノードを複製
		        RectTransform node = Instantiate<RectTransform>( refNode );
				
				//--------------------------------------
				// 複製したノードを子として登録
				node.SetParent( parentTrans, false );

				//--------------------------------------
				// コンポーネントから情報をセットしていく

				nodeList[i] = node;

				//------------------------------
				// 画像関連の更新

				Image img = node.transform.Find("IMAGE_listIcon/image_listIcon01").gameObject.GetComponent<Image>();
				// The sprite covers the whole texture, with its pivot at the bottom-left corner
				// (Vector2.zero).
				img.sprite = Sprite.Create(strategyImageList[i], new Rect(0, 0, strategyImageList[i].width, strategyImageList[i].height), Vector2.zero);

				img = node.transform.Find("IMAGE_listCaptionBg/image_listCaptionBg01").gameObject.GetComponent<Image>();
				img.sprite = Sprite.Create(strategyCaptionBGImageList[i], new Rect(0, 0, strategyCaptionBGImageList[i].width, strategyCaptionBGImageList[i].height), Vector2.zero);

				// キャプション
				GameObject obj = node.transform.Find("TEXT_listCaption/text_listCaption").gameObject;
				Text txt = obj.GetComponent<Text>();
				txt.text = UniqueObject<strategyManager>.instance.GetName(i);
				
				// お値段
				obj = node.transform.Find("TEXT_listCaption/TEXT_coinNumber/text_coinNumber").gameObject;
				txt = obj.GetComponent<Text>();
				txt.text = UniqueObject<strategyManager>.instance.GetCost(i).ToString();

				// インフォメーション
				obj = node.transform.Find("TEXT_listInfo/text_listInfo").gameObject;
				txt = obj.GetComponent<Text>();
				txt.text = UniqueObject<strategyManager>.instance.GetDescription(i);

				//---------------------------------------
				// アクション設定
				buttonStartList[i] = node.transform.Find("BUTTON_start").gameObject;
				buttonExecuteList[i] = node.transform.Find("BUTTON_execute").gameObject;
				buttonNoMoneyList[i] = node.transform.Find("BUTTON_nomoney").gameObject;

				//---------------------------------------
				// おすすめ表示設定
				sectionRecommendList[i] = node.transform.Find("IMAGE_recommend/image_recommend").gameObject;

				//---------------------------------------
				// イベント設定
				int index = i;
		        // index is a per-iteration copy, so each lambda keeps its own row number instead
		        // of the loop's final i. RemoveAllListeners clears any runtime listeners so the
		        // button calls only OnStartStrategy.
		        Button btn = buttonStartList[i].GetComponent<Button>();
				btn.onClick.RemoveAllListeners();
				btn.onClick.AddListener(() => OnStartStrategy(index));

	        }//if

			//--------------------------------------
			// 機能ボタンの表示非表示を更新

			buttonStartList[i].SetActive(true);
			// Default state is start-visible. The cost check and then the running check below may
			// override it, and the running check comes last so it wins. Example: cost 500 and
			// money 300 give red text and the no-money button, but if strategyID equals i the
			// execute button shows instead.
			buttonExecuteList[i].SetActive(false);
			buttonNoMoneyList[i].SetActive(false);

			//--------------------------------------
			// 開始ボタンを押したあとにままだったら金が足りなくなった時
			// 購入しますよと言ったのに残されても答えられないので
			// 先に処理しておく

			// 文字色を設定する
			GameObject txtCost = nodeList[i].transform.Find("TEXT_listCaption/TEXT_coinNumber/text_coinNumber").gameObject;
			txtCost.GetComponent<Text>().color = UniqueObject<TemplateFontReference>.instance.GetFontColor( TemplateFontParameter.ColorType.Orange );
			// The comparison is strict, so a cost equal to the current money still counts as
			// affordable.
			if( UniqueObject<strategyManager>.instance.GetCost(i) > UniqueObject<GameManager>.instance.GetMoney() ){
				txtCost.GetComponent<Text>().color = UniqueObject<TemplateFontReference>.instance.GetFontColor( TemplateFontParameter.ColorType.Red );
				buttonStartList[i].SetActive(false);
				buttonNoMoneyList[i].SetActive(true);
			}

			//--------------------------------------
			// おすすめを表示するか頭出し
			sectionRecommendList[i].SetActive(false);
			// The recommend mark is hidden first, so it also clears when a strategy stops being
			// recommended between openings.
			if( UniqueObject<strategyManager>.instance.isRecommend(i) == true ){
				sectionRecommendList[i].SetActive(true);
			}

			//--------------------------------------
			// すでに実行中のものがあると実行ボタン表示
			if( UniqueObject<strategyManager>.instance.strategyID == i ){
				// A running strategy shows only the execute button, whatever the money check
				// decided.
				buttonStartList[i].SetActive(false);
				buttonExecuteList[i].SetActive(true);
				buttonNoMoneyList[i].SetActive(false);
			}

        }//for

        // 見本用のノードを消しておく
        refNode.gameObject.SetActive (false);

        // Once set, later OnEnable calls skip the cloning and wiring and only refresh the per-row
        // visibility and cost colour.
        isInitialized = true;
   }

    /// <summary>
    /// オブジェクトが無効になったらここを呼んでください
    /// </summary>
    new void OnDisable () {
        base.OnDisable ();
    }

    /// <summary>
    /// 各ボタンで呼ばれる開始する案件の番号が入ったメソッド
    /// </summary>
    public void OnStartStrategy( int index ){

		//--------------------
		// 金が足りるかどうか
		if( UniqueObject<strategyManager>.instance.GetCost(index) > UniqueObject<GameManager>.instance.GetMoney() ){
			// This uses the same strict check as the display, so an unaffordable press plays no
			// sound and changes nothing.
			return;
		}

        //-----------------------------------
        // SE鳴らして開始要求
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUY);
        // The cost is read again after the strategy starts and is then subtracted from the money.
        UniqueObject<strategyManager>.instance.StartStrategy( index );

        //-----------------------------------
        // 機能ボタンの表示を更新

        // 開始対象の戦略
        for( int i=0; i < UniqueObject<strategyManager>.instance.GetMax(); i++ ){
			// Only the pressed row shows execute; every other row gets its start button back, so
			// at most one row reads as running.
			if( index == i ){
				buttonStartList[i].SetActive(false);
				buttonExecuteList[i].SetActive(true);
			}
			else{
				buttonStartList[i].SetActive(true);
				buttonExecuteList[i].SetActive(false);
			}
		}//for

		//--------------------------------
		// お金を引く
		UniqueObject<GameManager>.instance.SubMoney( UniqueObject<strategyManager>.instance.GetCost( index ) );

        //-----------------------------------
        // ステータスバーの更新依頼

        //****************
        // 株情報
        GameObject obj = GameObject.Find( "Canvas-stock/ViewObserver" );
		stockMenuViewObserver stockMenu = obj.GetComponent<stockMenuViewObserver>();
		// The stock menu is found by scene path and refreshed so its status bar reflects the new
		// money. The parent panel is then deactivated, which closes this menu.
		stockMenu.Refresh();

		// 看板を閉じる
		transform.parent.gameObject.SetActive( false );

    }//OnStartStrategy
}
