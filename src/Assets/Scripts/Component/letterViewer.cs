/*
 * Shows one letter image as a panel the user can drag up and down, and for one letter index also
 * offers an ending image that fades in. Init loads the sprite, scales it to 640 units wide and
 * sets the drag limits that OnDrag clamps to, so it must run before any drag. The ending button
 * sets the fading state that Update advances. A click release after full opacity closes the image.
 * On the first such close, while no "viewEnding" key is stored, it saves that key and asks
 * GameManager for a review.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; // IDragHandler

public class letterViewer : MonoBehaviour, IDragHandler {

	public GameObject	refCloseButton;
	public GameObject	refEndingButton;
	public GameObject	refEndingImage;

	private float		minY;
	private float		maxY;

	private int			letterIndex;

	private bool		viewEnging;
	private float		alpha;
	private const float	alphaAnimTime = 1.0f;


	private void Start () {
	}

	private void OnEnable () {
	}

	private void Update () {
		// alpha grows by deltaTime, so the fade from 0 reaches full opacity after about one
		// second.
		if( viewEnging &&
			alpha < 1.0f ){
			alpha += Time.deltaTime;
			refEndingImage.gameObject.GetComponent<Image>().color = new Color( 1.0f , 1.0f , 1.0f , alpha );
		}

		if( viewEnging &&
			alpha >= 1.0f ){
			if( Input.GetMouseButtonUp( 0 ) ){
				viewEnging = false;
				refEndingImage.gameObject.SetActive( false );
				// Only the key's presence is checked, so the review request happens once for as
				// long as the saved prefs keep the key.
				if( PlayerPrefs.HasKey( "viewEnding" ) == false ){
					PlayerPrefs.SetString( "viewEnding" , "true" );
					UniqueObject<GameManager>.instance.ShowReview();
				}
			}
		}
	}
	
	public void OnDrag( PointerEventData e ) {
		RectTransform rectTransform = GetComponent<RectTransform>();
		rectTransform.localPosition += new Vector3 ( 0 , e.delta.y , 0 );

		// Only y is limited; x stays where it was while inside the range and is reset to 0 when a
		// limit is hit.
		if( rectTransform.localPosition.y < minY ){
			rectTransform.localPosition = new Vector3 ( 0 , minY , 0 );
		}
		if( rectTransform.localPosition.y > maxY ){
			rectTransform.localPosition = new Vector3 ( 0 , maxY , 0 );
		}
	}


	public void OnClick(){
		UniqueObject<insideViewObserver>.instance.ShowOrHide();
		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_OK );
		transform.parent.gameObject.SetActive( false );
	}



	public void Init( int aLetter ){
		letterIndex = aLetter;

		// letterIndex is zero-based while the resource names are one-based with two digits: index
		// 0 loads Textures/letter01.
		Sprite sprite = Resources.Load<Sprite>( "Textures/letter" + (letterIndex+1).ToString( "D2" ) );
		// The sprite is rebuilt over the whole texture with a bottom-left pivot.
		GetComponent<Image>().sprite = Sprite.Create(	sprite.texture ,
														new Rect (	0 ,
																	0 ,
																	sprite.texture.width ,
																	sprite.texture.height ) ,
														new Vector2 ( 0 , 0 ) );

		RectTransform rectTransform = GetComponent<RectTransform>();
		rectTransform.sizeDelta = new Vector2 ( sprite.texture.width , sprite.texture.height );
		// Example: a 320×900 texture gives scaleRate 2, so the panel becomes 640×1800.
		if( rectTransform.sizeDelta.x != 640 ){
			float scaleRate = 1.0f * 640.0f/rectTransform.sizeDelta.x;
			rectTransform.sizeDelta = new Vector2 ( 640 , rectTransform.sizeDelta.y * scaleRate );
		}

		// Half the height difference from 1136: a height of 1800 gives margin 332, so the panel
		// starts at y = -332 and drags between -332 and 332. Abs also gives a range to letters
		// shorter than 1136.
		float margin = Mathf.Abs( (rectTransform.sizeDelta.y-1136.0f)/2.0f );
		rectTransform.localPosition = new Vector3 ( 0 , -margin , 0 );
		minY = -margin;
		maxY =  margin;

		// 閉じるボタンの配置
		refCloseButton.transform.localPosition = new Vector3 ( 0 , 0-((rectTransform.sizeDelta.y-100.0f)/2.0f-120.0f) , 0 );

		// エンディング時に閉じるボタンと、エンディング画像を表示するボタンを下に配置する
		refEndingButton.gameObject.SetActive(false);
		refEndingImage.gameObject.SetActive(false);
		// Only index 11 shows the ending button. Listeners are cleared first, so repeated Init
		// calls leave a single OnEnding handler.
		if( letterIndex == 11 ){
			refEndingButton.gameObject.SetActive(true);
			refEndingButton.transform.localPosition = new Vector3 ( 0 , 0-((rectTransform.sizeDelta.y-100.0f)/2.0f-280.0f) , 0 );

			refEndingButton.GetComponent<Button>().onClick.RemoveAllListeners();
			refEndingButton.GetComponent<Button>().onClick.AddListener( OnEnding );
		}

		viewEnging = false;
	}


	void OnEnding(){
		viewEnging = true;
		alpha = 0.0f;
		refEndingImage.gameObject.SetActive( true );
		refEndingImage.gameObject.GetComponent<Image>().color = new Color( 1.0f , 1.0f , 1.0f , alpha );

	}
}
