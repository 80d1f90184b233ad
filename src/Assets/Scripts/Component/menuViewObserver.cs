/*
 * Base behaviour for menu screens whose parent holds a DocumentRoot child with the buttons. Each
 * enable hooks the back or close button to the shared close handler, raises menuStatusManager's
 * open count and can play a short scale pop. Each disable lowers that count. Closing deactivates
 * the parent, which triggers that disable, and can show an interstitial ad. Subclasses call these
 * lifecycle methods through base and use the helpers to reach buttons by path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class menuViewObserver : MonoBehaviour
{
	public bool			isInitialized;
	public bool			enableOpenAnimation;
	public bool			showInterstitial = true;//v2.12.10 メニュー画面を閉じたらインスタ広告出す。
	public bool			backKeyEnable = true;

	private Button		refCloseButton;

	public void Awake ()
	{

	}

	public void Start ()
	{

	}

	public void OnEnable ()
	{
		//共通部品における、比較的独立したクローズボタンの設定（ボタンがない場合は何もしない）
		//とはいえ、ほぼ確実に必要になる処理なので、イニシャライザやパーツ側にフックさせなくてもよいかも
		UnityEngine.Transform backButtonTransform = transform.parent.Find( "DocumentRoot/BUTTON_back" );
		// BUTTON_back wins; BUTTON_close is looked up only when there is no back button, and with
		// neither the menu gets no close hook.
		if( backButtonTransform == null )  backButtonTransform = transform.parent.Find( "DocumentRoot/BUTTON_close" );
		if( backButtonTransform != null )
		{
			refCloseButton = ( backButtonTransform.gameObject ).GetComponent<Button>() ;
			// Clearing first keeps repeated enables from stacking close handlers.
			refCloseButton.onClick.RemoveAllListeners();
			refCloseButton.onClick.AddListener( () => OnCLickCloseButton() );
		}

		// メニューが開いたらカウントアップ
		UniqueObject<menuStatusManager>.instance.AddMenuOpenCount();

		// Pop: start at 0.9 scale, grow to 1.05 over 0.1 s, then settle to 1.0 over another 0.1 s
		// in the completion callback.
		if( enableOpenAnimation )
		{
			transform.parent.Find( "DocumentRoot" ).gameObject.GetComponent<RectTransform>().localScale = new Vector3( 0.9f , 0.9f , 0.9f );
			transform.parent.Find( "DocumentRoot" ).gameObject.GetComponent<RectTransform>().DOScale( new Vector3( 1.05f , 1.05f , 1.05f ) , 0.1f ).OnComplete(enableOpenAnimationComplete);
		}
	}

	private void enableOpenAnimationComplete()
	{
		transform.parent.Find( "DocumentRoot" ).gameObject.GetComponent<RectTransform>().DOScale( new Vector3( 1.0f , 1.0f , 1.0f ), 0.1f );
	}

    public void OnDisable ()
	{
		// A missing manager is only logged here; the decrement below has its own check, so it is
		// skipped when the manager is gone.
		if( UniqueObject<menuStatusManager>.instance == null )
		{
			Debug.Log( "menuStatusManager.instance = null") ;
		}

		// シーンを抜けるときに発生した
		if( UniqueObject<menuStatusManager>.instance )
			UniqueObject<menuStatusManager>.instance.DeleteMenuOpenCount();
	}

	public void Update()
	{

	}

	public void OnCLickCloseButton()
	{
		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_CANSEL );

		// transform.gameObjectのアクティブ情報を切り替えると、メニュー内部のUIに対して回転ドラッグした後キーボードが押せなくなってしまうことへの回避策
		( transform.parent ).gameObject.SetActive( false );

		// showInterstitial defaults to true, so each close shows an ad unless a menu turns it off
		// in the inspector.
		if( showInterstitial )
		{
			UniqueObject<AdInterstitialManager>.instance.Show();
		}
	}

	/// <summary>
	/// 指定したボタンにコールバック処理をセットする関数
	/// </summary>
	/// <param name="buttonName">ボタン名</param>
	/// <param name="call">コールバック関数</param>
	public void initButton( string buttonName , UnityAction call )
	{
		// Paths are relative to the parent's DocumentRoot. A missing child makes Find return null,
		// and .gameObject then throws. The same holds for the helpers below.
		GameObject _button = transform.parent.Find( "DocumentRoot/" + buttonName ).gameObject;
		_button.GetComponent<Button>().onClick.RemoveAllListeners();
		_button.GetComponent<Button>().onClick.AddListener( call );
	}

	/// <summary>
	/// 指定したButtonを使用不可にする
	/// </summary>
	/// <param name="buttonName">ボタン名</param>
	public void disactiveButton( string buttonName )
	{
		GameObject _button = transform.parent.Find( "DocumentRoot/" + buttonName ).gameObject;
		_button.GetComponent<Button>().interactable=false;
	}

	/// <summary>
	/// 指定したButtonを使用可能にする
	/// </summary>
	/// <param name="buttonName">ボタン名</param>
	public void activeButton( string buttonName )
	{
		GameObject _button = transform.parent.Find( "DocumentRoot/" + buttonName ).gameObject;
		_button.GetComponent<Button>().interactable=true;
	}

	/// <summary>
	/// 指定したButtonを非表示にする v2.8.7
	/// </summary>
	/// <param name="buttonName">ボタン名</param>
	public void hideButton( string buttonName )
	{
		GameObject _button = transform.parent.Find( "DocumentRoot/" + buttonName ).gameObject;
		_button.SetActive(false);
		Debug.LogError( "hide button ----------------09-08--------------" + buttonName );
	}

}
