/*
 * Counts open menus and popups and pauses the listed ExecManager objects while any of them is
 * open. Menus report through AddMenuOpenCount on enable and DeleteMenuOpenCount on disable, and
 * popups through the popup pair. The first open sends SetActive(false), and the last close with
 * neither kind left open sends SetActive(true). Calls must come in pairs, or the counts drift and
 * the listed objects stay paused or resume early.
 */
using UnityEngine;

/// <summary>
/// 開いた時に 停止する処理のインスタンスセット
/// 各メニューの開閉数を持つ
/// OnEnable と OnDisable で管理して良い気がする。
/// </summary>
public class menuStatusManager : UniqueObject<menuStatusManager>
{
	/// <summary>
	/// 開いた時に 停止する処理のインスタンスセット
	/// </summary>
	public GameObject[]			execManagerList = new GameObject[1]  { null };

	public int					menuOpenCount;
	public int					popupOpenCount;

	private bool				isInit;

	protected override void OnAwake()
	{
		Init();
	}

	private void OnEnable ()
	{
		Init();
	}

	private void Start ()
	{
		Init();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Init
	/// </summary>
	private void Init()
	{
		// Init is reached from several entry points but zeroes the counts once, so a later enable
		// does not wipe counts for menus already open.
		if( isInit == false ){
			menuOpenCount  = 0;
			popupOpenCount = 0;

			isInit = true; // なんかscriptが どっか から参照されると 無条件に実行される。。。何ぞ
		}
	}

	/// <summary>
	/// メニュー が開いた連絡
	/// </summary>
	public void AddMenuOpenCount()
	{
		Init();

		menuOpenCount++;

		// あるメニューから他メニューに遷移したとき実行してしまうので1にした
		if( menuOpenCount == 1 ){
			// Only the step from 0 to 1 pauses; moving between menus keeps the count above zero.
			SetActive( false );
		}
	}

	/// <summary>
	/// メニュー が終了した連絡
	/// </summary>
	public void DeleteMenuOpenCount()
	{
		// No Init here, since a decrement assumes an earlier Add; a negative count is only
		// reported, in debug builds.
		menuOpenCount--;

		if( Debug.isDebugBuild && menuOpenCount < 0 ){
			UniqueObject<debugManager>.instance.DispError( "menuOpenCount" , "メニューの開閉にミスがありそうです" , true );
		}

		// Resuming needs both counts at zero: closing a menu while a popup is open keeps things
		// paused until the popup closes.
		if( menuOpenCount == 0 && isPopupOpen() == false ){
			SetActive( true );
		}
	}

	/// <summary>
	/// ポップアップ が開いた連絡
	/// </summary>
	public void AddPopupOpenCount()
	{
		Init();

		popupOpenCount++;
		// A popup pauses only when no menu is open, because an open menu has already paused the
		// list.
		if( isMenuOpen() == false && popupOpenCount == 1 ){
			SetActive( false );
		}
	}

	/// <summary>
	/// ポップアップ が終了した連絡
	/// </summary>
	public void DeletePopupOpenCount()
	{
		popupOpenCount--;

		if( Debug.isDebugBuild && popupOpenCount < 0 ){
			UniqueObject<debugManager>.instance.DispError( "popupOpenCountがマイナスになりました" , "popupメニューの開閉にミスがありそうです" , true );
		}

		if( isMenuOpen() == false && popupOpenCount == 0 ){
			SetActive( true );
		}
	}

	public bool isMenuOpen(){
		if( menuOpenCount > 0 ){
			return true;
		}
		return false;
	}

	public bool isPopupOpen(){
		if( popupOpenCount > 0 ){
			return true;
		}
		return false;
	}

	public bool isOpen(){
		if( isMenuOpen() ){ return true; }
		if( isPopupOpen() ){ return true; }

		return false;
	}

	/// <summary>
	/// 上位Managerで指定されたインスタンスにアクティブ情報を送る。
	/// </summary>
	public void SetActive( bool isActive )
	{
		for( int i = 0 ; i < execManagerList.Length ; i++ ){
			// Null slots are skipped; every other entry must carry an ExecManager, or GetComponent
			// returns null and the call throws.
			if( execManagerList[i] != null ){
				execManagerList[i].GetComponent<ExecManager>().SetActive( isActive );
			}
		}
	}

	private void OnDisable ()
	{
		if( Debug.isDebugBuild ){
			Debug.Log( "OnDisable : " + this.gameObject.name );
		}
	}

	private void OnDestroy ()
	{
		if( Debug.isDebugBuild ){
			Debug.Log( "OnDestory : " + this.gameObject.name );
		}
	}
}
