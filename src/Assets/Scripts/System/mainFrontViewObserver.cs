/*
 * Drives the front screen's HUD. On Start it binds five DocumentRoot buttons to handlers that play
 * a sound and either open the rainbow ball, work or option canvas, start a background transition
 * or post a screenshot. The three window openers do nothing while menuStatusManager reports a menu
 * open. The refresh methods copy money, gacha coins and rainbow ball count from their managers
 * into text labels. They also refresh the stock, facility or gacha menus when those objects are
 * found.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Front画面のUI周りを制御
/// </summary>
public class mainFrontViewObserver : MonoBehaviour
{
	public Canvas refRainbowWindow;
	public Canvas refWorkWindow;
	public Canvas refOptionindow;

	private bool	isChanging;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Start ()
	{
		initButton( "BUTTON_back"			, OnChangeBG );
		initButton( "BUTTON_rainbowBall"	, OnOpenRainbowBallWindow );
		initButton( "BUTTON_work"			, OnOpenWorkWindow );
		initButton( "BUTTON_option"			, OnOpenOptionWindow );
		initButton( "BUTTON_screenShot"	, OnOpenCameraWindow );
	}

	/// <summary>
	/// 毎フレーム毎の処理
	/// </summary>
	void Update ()
	{

	}

	/// <summary>
	/// 有効にした時
	/// </summary>
	private void OnEnable ()
	{

	}

	/// <summary>
	/// 指定したボタンにコールバック処理をセットする関数
	/// </summary>
	/// <param name="buttonName">ボタン名</param>
	/// <param name="call">コールバック関数</param>
	private void initButton( string buttonName , UnityAction call )
	{
		// Clearing before adding leaves each button with only this handler; a missing path throws
		// at .gameObject.
		GameObject _button = transform.parent.Find( "DocumentRoot/" + buttonName ).gameObject;
		_button.GetComponent<Button>().onClick.RemoveAllListeners();
		_button.GetComponent<Button>().onClick.AddListener( call );
	}

	/// <summary>
	/// 金額を更新
	/// </summary>
	public void refreshMoney()
	{
		//お金のテキストを所持してるお金に更新
		Text _MoneyText = transform.parent.Find( "DocumentRoot/SECTION_coin/TEXT_coinNumber/text_coinNumber" ).gameObject.GetComponent<Text>();
		_MoneyText.text = UniqueObject<GameManager>.instance.GetMoney().ToString();


		// 在庫と施設の周辺から値段チェックされて、ボタンの色を変えられてしまう。
		// データボックス から開封すると。

		if( UnityEngine.GameObject.Find( "Canvas-stock/ViewObserver" ) ){
		  // GameObject.Find only returns active objects, so a closed stock or facility menu is
		  // skipped here.
		  UnityEngine.GameObject.Find( "Canvas-stock/ViewObserver" ).GetComponent<stockMenuViewObserver>().Refresh();
		}
		if( UnityEngine.GameObject.Find( "Canvas-facility/viewObserver" ) ){
		  UnityEngine.GameObject.Find( "Canvas-facility/viewObserver" ).GetComponent<facilityMenuViewObserver>().Refresh();
		}
	}

	/// ガチャポイントを更新
	public void refreshGachaPoint()
	{
		//ガチャポイントのテキストを所持してるガチャポイントに更新
		Text _GachaPointText = transform.parent.Find( "DocumentRoot/SECTION_gachaCoin/TEXT_gachaCoinNumber/text_gachaCoinNumber" ).gameObject.GetComponent<Text>();
		_GachaPointText.text = UniqueObject<GameManager>.instance.GetGachaCoin().ToString();


		// As with money, the gacha menu is refreshed only while its object is active.
		if( UnityEngine.GameObject.Find( "Canvas-gacha/ViewObserver" ) ){
		  UnityEngine.GameObject.Find( "Canvas-gacha/ViewObserver" ).GetComponent<gachaViewObserver>().Refresh();
		}
	}

	/// <summary>
	/// レインボーボールの数を更新
	/// </summary>
	public void refreshRainbowBallCount()
	{
		var txt = transform.parent.Find( "DocumentRoot/BUTTON_rainbowBall/TEXT_rainbowBallNumber/text_rainbowBallNumber" ).gameObject.GetComponent<Text>();
		// Reads the count straight from rainbowManager; nothing here caches it.
		txt.text = UniqueObject<rainbowManager>.instance.GetRainbowBallCount().ToString();
	}

	/// <summary>
	/// 背景切替ボタンクリック時の処理
	/// </summary>
	public void OnChangeBG ()
	{
		// While a change is flagged, the tap is ignored without a sound; otherwise the transition
		// manager takes over.
		if ( isChanging )
		{
			return;
		}

		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_OK );
		UniqueObject<BgTransitionManager>.instance.StartTransition();
	}

	/// <summary>
	/// 背景を変更
	/// </summary>
	public void ChangeBG ()
	{
		// ここに仕込んだのは 途中で 触ったら 勝手に背景がかわる処理が お気に召さず
		if( UniqueObject<menuStatusManager>.instance.isMenuOpen() ) return ;

		//v2.12.18
		UniqueObject<BGManager>.instance.SwitchBG();
	}

	/// <summary>
	/// レインボーボールボタンクリック時の処理
	/// </summary>
	public void OnOpenRainbowBallWindow()
	{
		// ここに仕込んだのは 途中で 触ったら 勝手に背景がかわる処理が お気に召さず
		if( UniqueObject<menuStatusManager>.instance.isMenuOpen() ) return ;

		// The sound plays only after the open-menu check passes, so a blocked tap stays silent.
		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_OK );

		refRainbowWindow.gameObject.SetActive( true );
	}

	/// <summary>
	/// 仕事ボタンクリック時の処理
	/// </summary>
	public void OnOpenWorkWindow()
	{
		// ここに仕込んだのは 途中で 触ったら 勝手に背景がかわる処理が お気に召さず
		if( UniqueObject<menuStatusManager>.instance.isMenuOpen() ) return ;
		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_OK );

		refWorkWindow.gameObject.SetActive( true );
	}

	/// <summary>
	/// 設定ボタンクリック時の処理
	/// </summary>
	public void OnOpenOptionWindow()
	{
		// ここに仕込んだのは 途中で 触ったら 勝手に背景がかわる処理が お気に召さず
		if( UniqueObject<menuStatusManager>.instance.isMenuOpen() ) return ;
		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_OK );

		refOptionindow.gameObject.SetActive( true );
	}

	/// <summary>
	/// スクリーンショットボタンクリック時の処理
	/// </summary>
    public void OnOpenCameraWindow()
	{
		// Unlike the window openers, this handler has no open-menu check and runs while a menu is
		// open.
		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_OK );

		// SNSにShot画像をポストする
		UniqueObject<SnsManager>.instance.PostSNSWithImage();
	}
}
