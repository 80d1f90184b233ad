/*
 * Lists the unfinished works each time the view is enabled. init removes the rows from the
 * previous showing, clones the refNode template once per unfinished entry in workManager.workList,
 * and fills each clone's description, progress gauge and reward caption. refNoWork or refHasWork
 * is then shown depending on whether any unfinished work exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class workViewObserver : menuViewObserver
{
	public RectTransform refNode;
	public GameObject refNoWork;
	public GameObject refHasWork;

	/// <summary>
	/// One cloned row. init fills only node.
	/// </summary>
	public struct NodeInfo
	{
		public int workIndex;
		public RectTransform node;
		public GameObject achieveImage;
	}

	/// <summary>
	/// Reused for each row. Add stores a copy of the struct, so earlier entries keep their own
	/// node.
	/// </summary>
	NodeInfo nodeInfo;
	List<NodeInfo> nodeList = new List<NodeInfo>();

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
	}

	void OnEnable()
	{
		base.OnEnable();

		init();
	}

	void OnDisable()
	{
		base.OnDisable();
	}

	public void init()
	{
		// The template is activated so that clones start active, then hidden at the end so it does
		// not show as a row itself.
		refNode.gameObject.SetActive(true);

		Transform parent = refNode.transform.parent;

		for(int i = 0;i < nodeList.Count;++i)
		{
			// Rows from the previous enable are destroyed so that repeated openings do not stack
			// them.
			GameObject.Destroy(nodeList[i].node.gameObject);
		}

		nodeList.Clear();

		for(int i = 0;i < UniqueObject<workManager>.instance.GetCount();++i)
		{
			// Finished works get no row, so row positions need not match workList indices.
			if(UniqueObject<workManager>.instance.isFinish(i) == false)
			{
				nodeInfo.node = Instantiate(refNode);
				// Passing false keeps the template's local layout instead of preserving its world
				// position.
				nodeInfo.node.SetParent(parent, false);

				// 表示テキストを変更
				Text textListInfo = nodeInfo.node.transform.Find("TEXT_listInfo/text_listInfo").gameObject.GetComponent<Text>();
				textListInfo.text = UniqueObject<workManager>.instance.CreateDescription(UniqueObject<workManager>.instance.GetWorkParamIndex(i), UniqueObject<workManager>.instance.workList[i]);

				// スライダ変更
				Slider sliderListGauge = nodeInfo.node.transform.Find("SECTION_gauge/HSLIDER_gauge").gameObject.GetComponent<Slider>();
				// min and max are set before value because Slider clamps value into its current
				// range, which is 0 to 1 by default.
				sliderListGauge.minValue = UniqueObject<workManager>.instance.GetMin(i);
				sliderListGauge.maxValue = UniqueObject<workManager>.instance.GetMax(i);
				sliderListGauge.value = UniqueObject<workManager>.instance.GetNow(i);
				sliderListGauge.wholeNumbers = true;

				// Assigned again after wholeNumbers, which rounds values.
				sliderListGauge.value = UniqueObject<workManager>.instance.GetNow(i);

				Text textGauge = nodeInfo.node.transform.Find("SECTION_gauge/TEXT_gauge/text_gauge").gameObject.GetComponent<Text>();
				// For example, now 3 and max 10 show "3/10".
				textGauge.text = sliderListGauge.value.ToString() + "/" + sliderListGauge.maxValue.ToString();

				// 報酬情報の表示
				Text textListCaption = nodeInfo.node.transform.Find("TEXT_listCaption/text_listCaption").gameObject.GetComponent<Text>();

				// The reward kind and book index come from the master data, but the coin amount
				// comes from workList, because ChoiceWork may replace rewardValue for any-customer
				// works.
				if(UniqueObject<workManager>.instance.GetRewardType(UniqueObject<workManager>.instance.GetWorkParamIndex(i)) == "BOOK")
				{
					nodeInfo.node.transform.Find("IMAGE_gachaCoin/image_gachaCoin").gameObject.SetActive(false);
					Image imageListIcon = nodeInfo.node.transform.Find("IMAGE_listIcon/image_listIcon").gameObject.GetComponent<Image>();

					// アイコンの変更
					imageListIcon = nodeInfo.node.transform.Find("IMAGE_listIcon/image_listIcon").gameObject.GetComponent<Image>();

					textListCaption.text = UniqueObject<LocalizeManager>.instance.GetString("STR_WROK_REWARD_PREFIX") + UniqueObject<LocalizeManager>.instance.GetString("STR_WORK_REWARD_BOOK");

					string prefix = "goods";
					Sprite sprite = Resources.Load<Sprite>("Textures/" + prefix + (UniqueObject<workManager>.instance.GetRewardValue(UniqueObject<workManager>.instance.GetWorkParamIndex(i)) + 1).ToString("D2"));
					imageListIcon.sprite = Sprite.Create(sprite.texture, new Rect(0, 0, sprite.texture.width, sprite.texture.height), Vector2.zero);
					imageListIcon.color = new Color(0.3f, 0.3f, 0.3f);
				}
				else
				{
					textListCaption.text = UniqueObject<LocalizeManager>.instance.GetString("STR_WROK_REWARD_PREFIX") + UniqueObject<LocalizeManager>.instance.GetString("STR_WORK_REWARD_GACHACOIN") + " x " + UniqueObject<workManager>.instance.GetWorkListRewardValue(i).ToString();
					nodeInfo.node.transform.Find("IMAGE_listIcon/image_listIcon").gameObject.SetActive(false);
				}

				nodeList.Add(nodeInfo);
			}
		}

		if(UniqueObject<workManager>.instance.hasDoingWork() == false)
		{
			refNoWork.SetActive(true);
			refHasWork.SetActive(false);
		}
		else
		{
			refNoWork.SetActive(false);
			refHasWork.SetActive(true);
		}

		refNode.gameObject.SetActive(false);

		isInitialized = true;
	}
}
