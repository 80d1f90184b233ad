/*
 * Answers gacha queries from master data: which entries belong to a month, their weights and ids,
 * names, rarities and sprites, and how many the collection book records as obtained. Months are
 * zero-based in the parameters here but stored one-based in each entry's two month slots. Drawing
 * is delegated to the BoxGacha in refBoxGacha at the month's index, and this class also
 * initialises, saves and loads those boxes.
 */
using UnityEngine;

public class gachaManager : UniqueObject<gachaManager>
{
	Entity_gachaParam gachaParam;

	public GameObject[] refBoxGacha;

	protected override void OnAwake()
	{
		gachaParam = Resources.Load("MasterData/gachaParam") as Entity_gachaParam;

		//箱の初期化
		for (int i = 0; i < refBoxGacha.Length; i++)
		{
			// Every box must carry a BoxGacha component, or GetComponent returns null here.
			refBoxGacha[i].GetComponent<BoxGacha>().InitBox();
		}
	}

	void Start()
	{

	}

	void Update()
	{

	}

	//何月のガシャがいくつあるの？
	public int GetGachaCount(int month)
	{
		int count = 0;
		// An entry belongs to a month if either month slot equals month + 1; for example, month 2
		// matches entries whose slots hold 3.
		for (int i = 0; i < gachaParam.param.Count; i++)
		{
			//ガシャパラメタの対象の月の旧日を見て＋
			if (gachaParam.param[i].month[0] == month + 1 || gachaParam.param[i].month[1] == month + 1)
			{
				count++;
			}
		}

		return count;
	}

	//ガシャの重み
	public int GetGachaWeightInGroup(int month, int index)
	{
		int count = 0;
		for (int i = 0; i < gachaParam.param.Count; i++)
		{
			//ガシャパラメタの対象の月の旧日を見て＋
			if (gachaParam.param[i].month[0] == month + 1 || gachaParam.param[i].month[1] == month + 1)
			{
				// index counts only the matching entries, from zero; for example, index 1 returns
				// the weight of the month's second matching entry.
				if (index == count)
				{
					return gachaParam.param[i].weight;
				}

				count++;
			}
		}
		if (Debug.isDebugBuild)
		{
			UniqueObject<debugManager>.instance.DispError("ガチャのパラメータがおかしいかもです");
		}
		// An index past the month's matches falls through to an error in debug builds and returns
		// weight 0.
		return 0;
	}

	//ガシャのID番号
	public int GetGachaIndex(int month, int index)
	{
		int count = 0;
		for (int i = 0; i < gachaParam.param.Count; i++)
		{
			//ガシャパラメタの対象の月の旧日を見て＋
			if (gachaParam.param[i].month[0] == month + 1 || gachaParam.param[i].month[1] == month + 1)
			{
				if (index == count)
				{
					// Returns the master-data position, which GetName, GetRarity, GetDescription
					// and GetSprite take as id; out-of-range falls back to 0.
					return i;
				}

				count++;
			}
		}
		if (Debug.isDebugBuild)
		{
			UniqueObject<debugManager>.instance.DispError("ガチャのパラメータがおかしいかもです");
		}
		return 0;
	}

	//ガシャ抽選
	public int GetGacha(int month)
	{
		//対応した箱に抽選させる
		return refBoxGacha[month].GetComponent<BoxGacha>().GetInBox();
	}

	//ガシャの名前
	public string GetName(int id)
	{
		return gachaParam.param[id].name;
	}

	//ガシャのレア度
	public int GetRarity(int id)
	{
		return gachaParam.param[id].rare;
	}

	//ガシャの説明文
	public string GetDescription(int id)
	{
		return gachaParam.param[id].description;
	}

	public Sprite GetSprite(int id)
	{
		// The id is zero-padded to two digits; for example, id 7 loads Textures/gacha07.
		Sprite sprite = Resources.Load<Sprite>("Textures/gacha" + id.ToString("D2"));
		return sprite;
	}

	//ガシャが任意の月にあるかどうか
	public int GetMonth(int id, int index)
	{
		return gachaParam.param[id].month[index];
	}

	//ガシャがいつの月のものかの文章
	public string GetGachaGroupName(int month)
	{
		int groupID = GetGachaGroup(month);
		return UniqueObject<LocalizeManager>.instance.GetString("STR_GACHA_GROUP" + groupID);
	}

	//ガシャのグループIDの呼び出し
	public int GetGachaGroup(int month)
	{
		int groupID = 0;
		// Months 0 to 5 map to groups 1 to 6, and months 6 to 11 repeat the same groups; any other
		// value leaves groupID at 0.
		switch (month)
		{
			case 0:
				groupID = 1;
				break;

			case 1:
				groupID = 2;
				break;

			case 2:
				groupID = 3;
				break;

			case 3:
				groupID = 4;
				break;

			case 4:
				groupID = 5;
				break;

			case 5:
				groupID = 6;
				break;

			case 6:
				groupID = 1;
				break;

			case 7:
				groupID = 2;
				break;

			case 8:
				groupID = 3;
				break;

			case 9:
				groupID = 4;
				break;

			case 10:
				groupID = 5;
				break;

			case 11:
				groupID = 6;
				break;
		}

		return groupID;
	}

	public int HowManyGachaGotInThisGroup(int groupID)
	{
		int sum = 0;
		int index = 0;
		for (int i = 0; i < gachaParam.param.Count; i++)
		{
			// Counts entries in the group that bookManager marks as obtained, looked up in the
			// GACHA category by master-data position.
			if (gachaParam.param[i].group == groupID)
			{
				if (UniqueObject<bookManager>.instance.isAlreadyGet(bookManager.CATEGORY.GACHA, index) == true)
				{
					sum++;
				}
			}
			index++;
		}
		return sum;
	}

	public int HowManyGachaGotInThisMonth(int month)
	{
		int sum = 0;
		for (int i = 0; i < gachaParam.param.Count; i++)
		{
			//ガシャパラメタの対象の月の旧日を見て＋
			if (gachaParam.param[i].month[0] == month + 1 || gachaParam.param[i].month[1] == month + 1)
			{
				// Uses the same month match as GetGachaCount, with the master-data position as the
				// book index.
				if (UniqueObject<bookManager>.instance.isAlreadyGet(bookManager.CATEGORY.GACHA, i) == true)
				{
					sum++;
				}
			}
		}
		return sum;
	}

	//データ読み込み用
	public void Load()
	{
		//箱の初期化
		for (int i = 0; i < refBoxGacha.Length; i++)
		{
			// Each box loads its own saved state; Save below mirrors this.
			refBoxGacha[i].GetComponent<BoxGacha>().Load();
		}
	}

	//データ保存用
	public void Save()
	{
		//箱の初期化
		for (int i = 0; i < refBoxGacha.Length; i++)
		{
			refBoxGacha[i].GetComponent<BoxGacha>().Save();
		}
	}

}
