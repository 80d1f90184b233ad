/*
 * Runs the rainbow ball menu: buttons for time warp, fever mode and gacha, a countdown display and
 * a gacha progress label. It extends menuViewObserver, wires the buttons on the first enable and
 * refreshes their interactable state and sprites on each enable. The countdown is shown while no
 * ball is held. It is also shown while a ball and an item are held and the ball count is not 3.
 * Update rechecks this while the countdown shows and hides the group once the condition fails.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuRainbowBallObserver : menuViewObserver
{
	public Canvas				refTimeWarpPopup;
	public Canvas				refGacha;

	public GameObject			TimeGroup;
	public Text					time;
	public Text					gachaText;

	private	bool				viewTime;

	public Sprite[]				Use = new Sprite[2] { null, null };
	public Sprite[]				cantUse = new Sprite[2] { null, null };


	private new void Awake ()
	{
		base.Awake () ;
	}

	private new void Start ()
	{
		base.Start () ;
	}

	private new void Update ()
	{
		base.Update();

		// viewTime is only rechecked while true, so once the countdown is hidden it stays hidden
		// until the menu is enabled again. RefreshButton runs every frame while it shows.
		if( viewTime ){
			viewTime = false;
			if( UniqueObject<rainbowManager>.instance.HasRainbowBall() == false ){
				viewTime = true;
			}
			if( UniqueObject<rainbowManager>.instance.HasRainbowBall() == true &&
				UniqueObject<rainbowManager>.instance.HasRainbowItem() == true &&
				UniqueObject<rainbowManager>.instance.GetRainbowBallCount() != 3 ){
				viewTime = true;
			}
			if( viewTime == false ){
				TimeGroup.SetActive(false);
			}

			RefreshButton();
		}

		// The text updates every frame, even while hidden. The finish time is cut to whole
		// seconds: 3725.8 becomes 01:02:05.
		float _time = UniqueObject<rainbowManager>.instance.GetFinishTime();
		System.TimeSpan ts = new System.TimeSpan( 0, 0, (int)_time );
		time.text = ts.ToString();
	}

	private new void OnEnable ()
	{
		base.OnEnable();
		// Listeners are attached only on the first enable; isInitialized is set at the end of this
		// method.
		if( isInitialized == false ){
			initButton( "SECTION_list01/BUTTON_timeWarp" , OnClickTimeWarp );
			initButton( "SECTION_list02/BUTTON_use01"	 , OnClickFever );
			initButton( "SECTION_list04/BUTTON_use03"	 , OnClickGacha );
		}

		RefreshButton();

		viewTime = false;
		if( UniqueObject<rainbowManager>.instance.HasRainbowBall() == false ){
			viewTime = true;
		}
		if( UniqueObject<rainbowManager>.instance.HasRainbowBall() == true &&
			UniqueObject<rainbowManager>.instance.HasRainbowItem() == true &&
			UniqueObject<rainbowManager>.instance.GetRainbowBallCount() != 3 ){
			viewTime = true;
		}
		if( viewTime == true ){
			TimeGroup.SetActive(true);
			float _time = UniqueObject<rainbowManager>.instance.GetFinishTime();
			System.TimeSpan ts = new System.TimeSpan( 0, 0, (int)_time );
			time.text = ts.ToString();
		}
		else{
			TimeGroup.SetActive(false);
		}

		// Shows the current month's group name followed by the count out of a fixed 11, for
		// example "name 4 / 11".
		gachaText.text = UniqueObject<gachaManager>.instance.GetGachaGroupName( UniqueObject<seasonManager>.instance.month ) + " " + UniqueObject<gachaManager>.instance.HowManyGachaGotInThisMonth( UniqueObject<seasonManager>.instance.month ) + " / 11" ;

		isInitialized = true;
	}


	private new void OnDisable (){
		base.OnDisable();
	}

	public void OnClickTimeWarp(){
		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_OK );
		refTimeWarpPopup.gameObject.SetActive( true );
	}

	//Callback function
	public void OnClickFever()
	{
		// The ball is used before fever starts. Deactivating the parent then fires the base
		// OnDisable and its menu count decrement.
		UniqueObject<rainbowManager>.instance.UseRainbowBall();

		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_OK );
		//menuRainbowBallObserver メニューを閉じる
		UniqueObject<GameManager>.instance.InitFeverMode(true);
		transform.parent.gameObject.SetActive(false);

	}

	public void OnClickGacha(){
		// Uses a ball, opens the gacha canvas and starts its sequence through the child named
		// ViewObserver, while this menu stays open.
		UniqueObject<rainbowManager>.instance.UseRainbowBall();

		UniqueObject<SoundManager>.instance.PlaySE( SoundData.SE.BUTTON_OK );

		refGacha.gameObject.SetActive( true );
		refGacha.transform.Find( "ViewObserver" ).GetComponent<gachaViewObserver>().StartGacha11Move();
	}

	/// <summary>
	/// Buttons and sprites follow ball ownership only. Index 0 of Use or cantUse is for time warp
	/// and index 1 is shared by both use buttons. These paths include DocumentRoot because they go
	/// through the parent directly, while the base helpers add it themselves.
	/// </summary>
	void RefreshButton(){
		if( !UniqueObject<rainbowManager>.instance.HasRainbowBall()){
			disactiveButton( "SECTION_list01/BUTTON_timeWarp" );
			disactiveButton( "SECTION_list02/BUTTON_use01"    );
			disactiveButton( "SECTION_list04/BUTTON_use03"    );

			Image _img;
			_img = transform.parent.Find( "DocumentRoot/SECTION_list01/BUTTON_timeWarp/btn_timeWarp" ).gameObject.GetComponent<Image>();
			_img.sprite = cantUse[0];
			_img = transform.parent.Find( "DocumentRoot/SECTION_list02/BUTTON_use01/btn_use" ).gameObject.GetComponent<Image>();
			_img.sprite = cantUse[1];
			_img = transform.parent.Find( "DocumentRoot/SECTION_list04/BUTTON_use03/btn_use" ).gameObject.GetComponent<Image>();
			_img.sprite = cantUse[1];
		}
		else{
			activeButton( "SECTION_list01/BUTTON_timeWarp" );
			activeButton( "SECTION_list02/BUTTON_use01"    );
			activeButton( "SECTION_list04/BUTTON_use03"    );

			Image _img;
			_img = transform.parent.Find( "DocumentRoot/SECTION_list01/BUTTON_timeWarp/btn_timeWarp" ).gameObject.GetComponent<Image>();
			_img.sprite = Use[0];
			_img = transform.parent.Find( "DocumentRoot/SECTION_list02/BUTTON_use01/btn_use" ).gameObject.GetComponent<Image>();
			_img.sprite = Use[1];
			_img = transform.parent.Find( "DocumentRoot/SECTION_list04/BUTTON_use03/btn_use" ).gameObject.GetComponent<Image>();
			_img.sprite = Use[1];
		}
	}
}
