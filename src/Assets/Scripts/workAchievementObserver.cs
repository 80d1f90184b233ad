/*
 * Shows the reward popup for a completed work. workManager fills it through SetDescription,
 * SetReward and EnableReciveButton. OnClick then grants the reward and hides the popup. The reward
 * kind and amount stay in two fields between SetReward and OnClick. OnEnable clears them, so
 * SetReward has to run after the popup is activated; otherwise OnClick reaches the error branch.
 * Releasing Escape, or debug auto-play in a debug build, also calls OnClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class workAchievementObserver : menuViewObserver
{
	public Sprite gachaCoin;

	/// <summary>
	/// Reward kind copied from the master data. OnClick acts on "BOOK" and "GACHACOIN", and any
	/// other value goes to the error report.
	/// </summary>
	string rewardType;
	/// <summary>
	/// For "BOOK" this is the goods index, and for "GACHACOIN" it is the number of coins to spawn.
	/// It holds -1 from OnEnable until SetReward runs.
	/// </summary>
	int rewardValue;

	public workAchievementObserver()
	{

	}

	// Use this for initialization
	void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	new void Start()
	{
		base.Start();
	}

	// Update is called once per frame
	new void Update()
	{
		base.Update();

		// Escape claims the reward only when no popup is open and this view is active. The return
		// skips the auto-play check on every frame Escape is released.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(UniqueObject<menuStatusManager>.instance.isPopupOpen() == false && gameObject.activeSelf == true)
			{
				OnClick();
			}

			return;
		}

		if(Debug.isDebugBuild == true)
		{
			if(UniqueObject<debugManager>.instance.isAutoPlay == true)
			{
				if(UniqueObject<debugManager>.instance.canAutoAction() == true)
				{
					UniqueObject<debugManager>.instance.resetActionWait();

					OnClick();
				}
			}
		}	
	}

	void OnEnable()
	{
		base.OnEnable();

		// Reset on each enable so that a reward from an earlier popup is not carried into this
		// one.
		rewardType = String.Empty;
		rewardValue = -1;

		isInitialized = true;
	}

	void OnDisable()
	{
		base.OnDisable();
	}

	public void SetReward(string type, int value)
	{
		rewardType = type;
		rewardValue = value;

		Text textName = transform.parent.Find("DocumentRoot/TEXT_itemName/text_itemName").gameObject.GetComponent<Text>();

		// Only "BOOK" shows the goods icon. Every other value, including an unknown one, is
		// displayed as gacha coins.
		if(rewardType == "BOOK")
		{
			transform.parent.Find("DocumentRoot/IMAGE_itemIcon/image_itemIcon").gameObject.SetActive(true);
			transform.parent.Find("DocumentRoot/IMAGE_gachaCoin/image_gachaCoin").gameObject.SetActive(false);

			Image imageIcon = transform.parent.Find("DocumentRoot/IMAGE_itemIcon/image_itemIcon").gameObject.GetComponent<Image>();

			textName.text = UniqueObject<goodsManager>.instance.GetName(rewardValue);

			string prefix = "goods";
			// Texture names are 1-based and two digits wide, so rewardValue 0 loads
			// "Textures/goods01" and 11 loads "Textures/goods12".
			Sprite sprite = Resources.Load<Sprite>("Textures/" + prefix + (rewardValue + 1).ToString("D2"));
			// A new sprite is built over the whole texture with a bottom-left pivot.
			imageIcon.sprite = Sprite.Create(sprite.texture, new Rect(0, 0, sprite.texture.width, sprite.texture.height), Vector2.zero);
		}
		else
		{
			textName.text = UniqueObject<LocalizeManager>.instance.GetString("STR_WORK_REWARD_GACHACOIN") + " x "+ rewardValue.ToString();

			transform.parent.Find("DocumentRoot/IMAGE_itemIcon/image_itemIcon").gameObject.SetActive(false);
			transform.parent.Find("DocumentRoot/IMAGE_gachaCoin/image_gachaCoin").gameObject.SetActive(true);
		}
	}

	public void SetCaption(string aCaption)
	{
		Text textListCaption = transform.parent.Find("DocumentRoot/TEXT_caption/text_caption").gameObject.GetComponent<Text>();
		textListCaption.text = aCaption;
	}

	public void SetDescription(string aDescription)
	{
		Text textListInfo = transform.parent.Find("DocumentRoot/TEXT_listInfo/text_listInfo").gameObject.GetComponent<Text>();
		textListInfo.text = aDescription;
	}

	public void EnableReciveButton()
	{
		initButton("BUTTON_receive", OnClick);
	}

	public void OnClick()
	{
		switch(rewardType)
		{
			case "BOOK":
			{
				UniqueObject<bookManager>.instance.Add(bookManager.CATEGORY.GOODS, rewardValue);
				UniqueObject<goodsManager>.instance.Create(transform.position, rewardValue);

				break;
			}
			case "GACHACOIN":
			{
				// Spawns one coin per unit of rewardValue at the background base position, so a
				// value of 0 or below spawns none.
				for(int i = 0;i < rewardValue;++i)
				{
					UniqueObject<coinManager>.instance.CreateGachaCoin(UniqueObject<BGManager>.instance.GetBasePos());
				}

				break;
			}
			default:
			{
				UniqueObject<debugManager>.instance.DispError("おしごとリワード設定エラー！", "BOOK,GACHACOIN以外の文字列が入っています", true);

				break;
			}
		}

		// The popup closes in every branch, including the error one.
		transform.parent.gameObject.SetActive(false);
	}
}
