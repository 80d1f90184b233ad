/*
 * Tracks which of up to fifteen facilities and two paid items the player owns, and shows or hides
 * their scene objects to match. Master data loaded in OnAwake supplies each facility's name, cost,
 * prerequisite and customer bonuses, and the getters read it by index. SetFacility and
 * SetPaidObject record a purchase and reveal its object. Unless the entry effect is off, they also
 * play the build effect and switch the background. Bench and manekinekoObj objects have one
 * variant per season, picked from seasonManager. Save and Load round-trip the owned flags through
 * PlayerPrefs, and Load replays the setters with effects turned off.
 */
using UnityEngine;


public class facilityManager : UniqueObject<facilityManager>
{
	/// <summary>
	/// Both tables are loaded from Resources in OnAwake, and every getter indexes them, so no
	/// getter works before OnAwake has run.
	/// </summary>
	Entity_facilityParam facilityParamList;
	Entity_facilityRarePopParam facilityRarePopParam;

	[SerializeField]
	public GameObject[] paidObject = new GameObject[2];
	//有料アイテムは購入済み判定のみ
	public bool[] isPaid = new bool[2];
	/// <summary>
	/// Save, Load and CanBuild always walk all fifteen slots, whatever the length of the master
	/// list.
	/// </summary>
	public bool[] facilityList = new bool[15];
	public GameObject[] facilityObj = new GameObject[15];
	/// <summary>
	/// One object per season in the order spring, summer, autumn, winter, matching the cases in
	/// DispBench; manekinekoObj below follows the same order.
	/// </summary>
	public GameObject[] benchObj = new GameObject[4];
	public GameObject[] manekinekoObj = new GameObject[4];

	protected override void OnAwake()
	{
		facilityParamList = Resources.Load("MasterData/facilityParam") as Entity_facilityParam;
		facilityRarePopParam = Resources.Load("MasterData/facilityRarePopParam") as Entity_facilityRarePopParam;

		//施設のオブジェクト取得
		for (int i = 0; i < facilityParamList.param.Count; i++)
		{
			// Only the first param.Count slots are cleared here; a null facilityObj entry means
			// that facility has no scene object to hide.
			facilityList[i] = false;
			//map上にあるから最初は非表示
			if (facilityObj[i])
			{
				facilityObj[i].SetActive(false);
			}
		}

		//ベンチは最初非表示
		for (int i = 0; i < 4; i++)
		{
			// All four benches are hidden at start; DispBench later shows exactly one of them.
			benchObj[i].SetActive(false);
		}

		//有料アイテムも最初は非表示
		for (int i = 0; i < paidObject.Length; i++)
		{
			// Null paid objects are skipped, since paid item 0 is shown through manekinekoObj
			// instead.
			if (paidObject[i] != null)
			{
				paidObject[i].SetActive(false);
			}
		}

		//招き猫も最初は非表示
		for (int i = 0; i < 4; ++i)
		{
			manekinekoObj[i].SetActive(false);
		}
	}

	/// <summary>
	/// 施設のMAX
	/// </summary>
	/// <returns>施設MAX</returns>
	public int GetMax()
	{
		return facilityParamList.param.Count;
	}

	//名前取得
	public string GetName(int index)
	{
		return facilityParamList.param[index].name;
	}
	//値段取得
	public int GetCost(int index)
	{
		return facilityParamList.param[index].cost;
	}
	//解説文取得
	public string GetDescription(int index)
	{
		return facilityParamList.param[index].description;
	}
	//種類取得
	public string GetType(int index)
	{
		return facilityParamList.param[index].type;
	}
	//必要施設取得
	public int GetNeedFacility(int index)
	{
		return facilityParamList.param[index].needFacility;
	}
	//必要施設の何段階目取得
	public int GetNeedFacilitylevel(int index)
	{
		return facilityParamList.param[index].needFacilityLevel;
	}

	//購入済みの施設数取得
	public int GetBuildFacilityCount()
	{
		// Counts owned flags among the first param.Count slots only; for example, with facilities
		// 0, 3 and 10 owned, it returns 3.
		int count = 0;
		for (int i = 0; i < facilityParamList.param.Count; i++)
		{
			if (facilityList[i] == true)
			{
				count++;
			}
		}
		return count;
	}

	//施設を購入してセットする
	public void SetFacility(int index, bool isEffectEntry = true)
	{
		// The flag is set and the object shown whether or not the effect plays. The build effect
		// also needs a scene object, so a facility without one gets no effect.
		facilityList[index] = true;
		if (facilityObj[index])
		{
			facilityObj[index].SetActive(true);
			if (isEffectEntry == true)
			{
				UniqueObject<effectManager>.instance.Create(effectManager.TYPE.FACILITY_BUILD, facilityObj[index].transform.position);
			}
		}

		//ベンチの購入時
		if (index == 10)
		{
			// Index 10 is the bench facility, which also shows the bench variant for the current
			// season.
			DispBench();
		}

		//背景変更
		if(isEffectEntry == true)
		{
			// Indexes 0, 1, 3, 4, 5, 6, 7 and 9 switch to the SHOP background; any other index,
			// such as 2, 8 or 10, switches to ROAD.
			switch (index)
			{
				default:
					UniqueObject<BGManager>.instance.ChangeBG(BGManager.BG.ROAD);
					break;
				case 0:
				case 1:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 9:
					UniqueObject<BGManager>.instance.ChangeBG(BGManager.BG.SHOP);
					break;
			}

			// The background change, catManager.Init and the information panel run only for a live
			// purchase; Load passes false, so restoring skips them.
			UniqueObject<catManager>.instance.Init();

			//info表示
			GameObject infoViewObserver = GameObject.Find("Canvas-information/ViewObserver");
			infoViewObserver.GetComponent<informationViewObserver>().Show(informationViewObserver.CATEGORY.FACILITY);

		}
	}

	public bool HasFacility(int index)
	{
		return facilityList[index];
	}

	//施設の番号(POSTはSHOP側、ほかはROAD側)
	public enum TYPE { POST = 9, SIBATAI = 8, TORII = 11, KONBINI = 12, GASOLINE = 13 }

	/// <summary>
	/// Casts the enum to its index; for example, TORII checks slot 11.
	/// </summary>
	public bool HasFacility(TYPE type)
	{
		return HasFacility((int)type);
	}

	public void DispSeasonObj()
	{
		// Re-applies the seasonal variants, for the bench only if facility 10 is owned and for
		// manekinekoObj only if paid item 0 is owned.
		if (HasFacility(10))
		{
			DispBench();
		}

		if (hasPaidItem(0))
		{
			DispManekiNeko();
		}
	}

	/// <summary>
	/// ベンチの表示
	/// </summary>
	void DispBench()
	{
		// Leaves exactly one bench active for a known season; any other season value leaves the
		// benches as they were.
		switch (UniqueObject<seasonManager>.instance.GetSeason())
		{
			case seasonManager.SEASON.SPRING:
				benchObj[0].SetActive(true);
				benchObj[1].SetActive(false);
				benchObj[2].SetActive(false);
				benchObj[3].SetActive(false);
				break;
			case seasonManager.SEASON.SUMMER:
				benchObj[0].SetActive(false);
				benchObj[1].SetActive(true);
				benchObj[2].SetActive(false);
				benchObj[3].SetActive(false);
				break;
			case seasonManager.SEASON.AUTUMN:
				benchObj[0].SetActive(false);
				benchObj[1].SetActive(false);
				benchObj[2].SetActive(true);
				benchObj[3].SetActive(false);
				break;
			case seasonManager.SEASON.WINTER:
				benchObj[0].SetActive(false);
				benchObj[1].SetActive(false);
				benchObj[2].SetActive(false);
				benchObj[3].SetActive(true);
				break;
		}
	}

	/// <summary>
	/// 招き猫の表示
	/// </summary>
	void DispManekiNeko()
	{
		switch (UniqueObject<seasonManager>.instance.GetSeason())
		{
			case seasonManager.SEASON.SPRING:
				manekinekoObj[0].SetActive(true);
				manekinekoObj[1].SetActive(false);
				manekinekoObj[2].SetActive(false);
				manekinekoObj[3].SetActive(false);
				break;
			case seasonManager.SEASON.SUMMER:
				manekinekoObj[0].SetActive(false);
				manekinekoObj[1].SetActive(true);
				manekinekoObj[2].SetActive(false);
				manekinekoObj[3].SetActive(false);
				break;
			case seasonManager.SEASON.AUTUMN:
				manekinekoObj[0].SetActive(false);
				manekinekoObj[1].SetActive(false);
				manekinekoObj[2].SetActive(true);
				manekinekoObj[3].SetActive(false);
				break;
			case seasonManager.SEASON.WINTER:
				manekinekoObj[0].SetActive(false);
				manekinekoObj[1].SetActive(false);
				manekinekoObj[2].SetActive(false);
				manekinekoObj[3].SetActive(true);
				break;
		}
	}

	/// <summary>
	/// 有料施設を購入してセットする
	/// </summary>
	/// <param name="index"></param>
	public void SetPaidObject(int index, bool isEffectEntry = true)
	{
		// The object is shown before the flag is set; index 0 also shows the seasonal
		// manekinekoObj variant.
		if (paidObject[index] != null)
		{
			paidObject[index].SetActive(true);
		}

		//招き猫をセット
		if (index == 0)
		{
			DispManekiNeko();
		}

		// Ownership is recorded before the restore check, so it holds even when no effect plays.
		isPaid[index] = true;
		//リストアは演出は流さない
		if(GameObject.Find("IAPManager").GetComponent<IAPManager>().IsRestoring())
		{
			// While IAPManager reports a restore in progress, effects are turned off even if the
			// caller asked for them.
			isEffectEntry = false;
		}

		if (isEffectEntry == true)
		{
			// Paid item 0 plays its effect at the first manekinekoObj and switches to ROAD; any
			// other paid item uses its own paidObject position and switches to SHOP.
			if (index == 0)
			{
				UniqueObject<effectManager>.instance.Create(effectManager.TYPE.FACILITY_BUILD, manekinekoObj[0].transform.position);

				UniqueObject<BGManager>.instance.ChangeBG(BGManager.BG.ROAD);
			}
			else
			{
				UniqueObject<effectManager>.instance.Create(effectManager.TYPE.FACILITY_BUILD, paidObject[index].transform.position);

				UniqueObject<BGManager>.instance.ChangeBG(BGManager.BG.SHOP);
			}
		}
	}
	//有料アイテムを買ってるかどうか
	public bool hasPaidItem(int index)
	{
		return isPaid[index];
	}

	//施設同士の組み合わせによる呼び寄せ上限の増加
	public int GetCustomerAdd()
	{
		// Sums AddCustomerMax over the owned facilities; for example, owned entries with bonuses 2
		// and 3 give 5.
		int count = 0;
		for (int i = 0; i < facilityParamList.param.Count; i++)
		{
			if (facilityList[i] == true)
			{
				count += facilityParamList.param[i].AddCustomerMax;
			}
		}
		return count;
	}

	//きらきら設置状況による暇な猫配置時のお客補正
	public int AddCustomerWeight(int rare)
	{
		// Facility slots 10 to 14 map to rare-pop rows 0 to 4, and rare is one-based. For example,
		// with 10 and 12 owned and rare 2, the result is row 0's weightRate[1] plus row 2's
		// weightRate[1].
		int weight = 0;
		for(int i = 0;i < 5;++i)
		{
			if(true == facilityList[10 + i])
			{
				weight += facilityRarePopParam.param[i].weightRate[rare - 1];
			}
		}
		return weight;
	}

	//データ保存用
	public void Save()
	{
		for (int i = 0; i < 2; i++)
		{
			// Flags are written as bool.ToString text under keys such as isPaid0 and
			// facilityList14.
			PlayerPrefs.SetString("isPaid"+i.ToString(), isPaid[i].ToString());
		}

		for (int i = 0; i < 15; i++)
		{
			PlayerPrefs.SetString("facilityList"+i.ToString(), facilityList[i].ToString());
		}
	}

	//データ読み込み用
	public void Load()
	{
		// Loading runs only if isPaid0 exists, which is used as the marker that Save has run
		// before.
		if (PlayerPrefs.HasKey("isPaid"+0.ToString()))
		{
			for (int i = 0; i < 2; i++)
			{
				isPaid[i] = bool.Parse(PlayerPrefs.GetString("isPaid"+i.ToString()));
				
				if (isPaid[i] == true)
				{
					//リストアは演出は流さない
					SetPaidObject(i, false);
				}
			}

			for (int i = 0; i < 15; i++)
			{
				// Each key must hold the True or False text that Save wrote; bool.Parse throws on
				// anything else, including a missing key read back as an empty string.
				facilityList[i] = bool.Parse(PlayerPrefs.GetString("facilityList"+i.ToString()));
				if (facilityList[i] == true)
				{
					//リストアは演出は流さない
					SetFacility(i, false);
				}
			}
		}
	}

	//何か施設が作れる状態かどうか？
	public bool CanBuild()
	{
		// Returns true at the first unowned facility that is affordable and has no prerequisite
		// (-1) or an owned one; for example, cost 300 with 500 money and no prerequisite gives
		// true.
		for (int i = 0; i < 15; i++)
		{
			//持ってなければ
			if (HasFacility(i) == false)
			{
				//要求施設がないなら
				if (GetNeedFacility(i) == -1)
				{
					//お金足りてたら
					if (UniqueObject<GameManager>.instance.GetMoney() >= GetCost(i))
					{
						return true;
					}
				}
				else
				{
					if (HasFacility(GetNeedFacility(i)) == true)
					{
						//要求施設を持っていて＋お金足りていたら
						if (UniqueObject<GameManager>.instance.GetMoney() >= GetCost(i))
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

}
