/*
 * Start popup for an offered work. workManager.ChoiceWork fills it through SetDescription and
 * SetRewardImage. The start button, or debug auto-play in a debug build, calls OnEntry, which
 * opens the information view on its work category, commits the pending work through
 * workManager.EntryWork and hides the popup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class workStartObserver : menuViewObserver
{
	public Sprite gachaCoin;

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

		if(Debug.isDebugBuild == true)
		{
			if(UniqueObject<debugManager>.instance.isAutoPlay == true)
			{
				if(UniqueObject<debugManager>.instance.canAutoAction() == true)
				{
					UniqueObject<debugManager>.instance.resetActionWait();

					OnEntry();
				}
			}
		}	
	}

	void OnEnable()
	{
		base.OnEnable();

		// initButton runs only on the first enable, because isInitialized stays true afterwards.
		if(!isInitialized)
		{
			initButton("BUTTON_start", OnEntry);
		}

		isInitialized = true;
	}

	void OnDisable()
	{
		base.OnDisable();
	}

	public void SetDescription(string aDescription)
	{
		Text textContentsInfo = transform.parent.Find("DocumentRoot/SECTION_contents/TEXT_contentsInfo/text_contentsInfo").gameObject.GetComponent<Text>();
		textContentsInfo.text = aDescription;
	}

	public void SetRewardImage(string rewardtype, int rewardValue)
	{
		Text textRewardName = transform.parent.Find("DocumentRoot/SECTION_reward/TEXT_rewardName/text_rewardName").gameObject.GetComponent<Text>();

		if(rewardtype == "BOOK")
		{
			transform.parent.Find("DocumentRoot/SECTION_reward/IMAGE_rewardIcon/image_rewardIcon").gameObject.SetActive(true);
			transform.parent.Find("DocumentRoot/SECTION_reward/IMAGE_gachaCoin/image_gachaCoin").gameObject.SetActive(false);
			Image rewardIcon = transform.parent.Find("DocumentRoot/SECTION_reward/IMAGE_rewardIcon/image_rewardIcon").gameObject.GetComponent<Image>();

			textRewardName.text = UniqueObject<LocalizeManager>.instance.GetString("STR_WROK_REWARD_PREFIX") + UniqueObject<LocalizeManager>.instance.GetString("STR_WORK_REWARD_BOOK");

			string prefix = "goods";
			// Same naming as the achievement popup: rewardValue 0 loads "Textures/goods01".
			Sprite sprite = Resources.Load<Sprite>("Textures/" + prefix + (rewardValue + 1).ToString("D2"));
			rewardIcon.sprite = Sprite.Create(sprite.texture, new Rect(0, 0, sprite.texture.width, sprite.texture.height), Vector2.zero);
			// Book icons are drawn at 30% brightness in this popup.
			rewardIcon.color = new Color(0.3f, 0.3f, 0.3f);
		}
		else
		{
			textRewardName.text =  UniqueObject<LocalizeManager>.instance.GetString("STR_WORK_REWARD_GACHACOIN") + " x "+ rewardValue.ToString();

			transform.parent.Find("DocumentRoot/SECTION_reward/IMAGE_rewardIcon/image_rewardIcon").gameObject.SetActive(false);
			transform.parent.Find("DocumentRoot/SECTION_reward/IMAGE_gachaCoin/image_gachaCoin").gameObject.SetActive(true);
		}
	}

	public void SetTargetImage(int targetID)
	{
	}

	/// <summary>
	/// EntryWork adds whatever workManager's shared work field holds, so this relies on ChoiceWork
	/// having filled it for the offer shown here.
	/// </summary>
	void OnEntry()
	{
		// 次のView表示
		GameObject viewObserver = GameObject.Find("Canvas-information/ViewObserver");
		viewObserver.GetComponent<informationViewObserver>().Show(informationViewObserver.CATEGORY.WORK);

		// ワークのエントリー
		UniqueObject<workManager>.instance.EntryWork();

		transform.parent.gameObject.SetActive(false);
	}
}
