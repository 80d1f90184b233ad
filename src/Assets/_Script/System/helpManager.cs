/*
 * Shows a paged tutorial. On enable it builds one image per help sprite in a horizontal row, then
 * slides this container one page left per tap or leftward swipe and one page back per rightward
 * swipe. Moving past the last page saves a PlayerPrefs flag, releases the popup count taken on
 * enable and hides the parent. Later enables hide at once while that flag exists and no options
 * canvas is found.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
/*
 *	シーン毎に個別タイプ
 **/
public class helpManager : UniqueObject<helpManager> {

	const float screenWidth = 640f; // 画面の横幅
	const float pageChangeSpeed = 0.8f; // ページを切り替えるスピード

	private Vector2 touchPosition = Vector2.zero;
	public Image refImage;
	public Sprite[] refHelpImage = new Sprite[1];
	private Image[] helpList;
	private int currentPage;
	private bool isSwipe;
	private Vector2 touchStartPosition = Vector2.zero;
	const float swipeRange = 50f; // 何dpi動いたらスワイプとみなすか
	private bool isAnimate;

	private bool isInit;
	/* コンストラクタ */
	protected override void OnAwake() {
	}
	/* Viuw制御の初期化 */
	void Start () {
	}

	void OnEnable(){
		if (PlayerPrefs.HasKey ("viewTutorial") == true && GameObject.Find ("Canvas-option") == null) {
			isAnimate = false;
			transform.parent.gameObject.SetActive (false);
		} else {
			menuStatusManager.instance.AddPopupOpenCount ();
			currentPage = 0;
			isSwipe = false;
			if(isInit == false){
				// Pages are built once and reused on later enables; each sits at x = texture width
				// × index.
				helpList = new Image[refHelpImage.Length];
				for(int i = 0; i < helpList.Length; i++) {
					helpList [i] = Instantiate (refImage, transform);
					helpList [i].sprite = Sprite.Create (refHelpImage [i].texture, new Rect (0, 0, refHelpImage [i].texture.width, refHelpImage [i].texture.height), Vector2.zero);
					helpList [i].rectTransform.sizeDelta = new Vector2 (refHelpImage [i].textureRect.width,refHelpImage [i].textureRect.height);
					helpList [i].rectTransform.localPosition = new Vector3 (refHelpImage [i].textureRect.width * i, 0f, 0f);
				}
				refImage.gameObject.SetActive (false);
				isInit = true;
			}
			transform.localPosition = new Vector3 (0f, 0f, 0f);
			SoundManager.instance.PlaySE(SoundData.SE.PAGE);
		}
	}

	/* 毎フレーム呼ばれる */
	void Update () {
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(this.transform.localPosition ) ;
		
		// スクリーン座標をワールド座標に変換
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z ) ) ;

		
		touchPosition = worldPoint;
		checkSwipe();
		
		if(!isAnimate && Input.GetMouseButtonUp(0)) {
			float direction = -1f;
			if( isSwipe ) {
				if(touchStartPosition.x - touchPosition.x < 0) {
					
					if(currentPage > 0) {
						
						currentPage--;
						direction = -1f;
					}
				} else if(touchStartPosition.x - touchPosition.x > 0 ) {
					if(currentPage < helpList.Length) {
						
						currentPage++;
					}
				}
			} else {
				currentPage++;
			}
			isAnimate = true;
			SoundManager.instance.PlaySE(SoundData.SE.PAGE);
			// direction stays -1, so page 2 targets x = -1280. A rightward swipe on page 0 still
			// plays the sound and slides to 0 again.
			transform.DOLocalMoveX( direction * screenWidth * currentPage, pageChangeSpeed ).OnComplete( OnComplete );
		}
	}
	/* 動いたか */
	void checkSwipe() {
		
		if ( Input.GetMouseButtonDown (0) ) {
			touchStartPosition = touchPosition;
			isSwipe = false;
		}
		if( Input.GetMouseButton(0) ) {
			// Below 50 world units the start point follows the pointer each frame, so a swipe
			// needs that much movement within one frame. Once a swipe is set, the start point
			// stays fixed.
			if(Mathf.Abs(touchPosition.x - touchStartPosition.x) < swipeRange) {
				isSwipe = false;
				touchStartPosition = touchPosition;
			}
			else {
				isSwipe = true;
			}
		}
	}
	void OnComplete() {
		isAnimate = false;
		// currentPage equals the page count after moving past the last image, which ends the
		// tutorial.
		if(currentPage >= helpList.Length)
		{
			PlayerPrefs.SetString ("viewTutorial", "true");
			menuStatusManager.instance.DeletePopupOpenCount ();
			transform.parent.gameObject.SetActive(false);
		}
	}
}
