/*
 * Runs the game's works (tasks with a goal and a reward). Definitions come from the workParam
 * master data, accepted works are kept in workList, and completed ones wait in finishList for the
 * achievement popup. Update rolls against WorkProbability every WorkSpan seconds and plays the
 * telephone animation when EntryRandomWorkTable finds candidates. ChoiceWork draws a candidate
 * into the shared work field and fills the start popup, and EntryWork (from that popup) commits
 * the field to workList. FinishJob advances progress on game events, Update shows one queued
 * completion while no menu or fever mode is active, and Save/Load persist both lists through
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class workManager : UniqueObject<workManager>
{
	public Canvas workStart;
	public Canvas workMenu;
	public Canvas workAchievement;
	public GameObject refTelephone;

	public enum JOB_TYPE { NUMBER_OF_START, TOUCH_CUSTOMER, PLAY_GACHA, PLAY_STOCK, BOOK_FILL_COUNT, NUMBER_OF_WORK_FINISH, OPEN_SPECIFIED_MENU, VISIT_ALL_MONTH, PLAY_TIME }

	/// <summary>
	/// Seconds left until the next chance to offer a work. InitWorkTime reloads it from the
	/// "WorkSpan" constant.
	/// </summary>
	float workCheckTime;
	/// <summary>
	/// Percentage chance per check, read from the "WorkProbability" constant.
	/// </summary>
	float workProbability;

	[System.Serializable]
	public struct WORKINFO
	{
		/// <summary>
		/// ID identifies the definition. index is the definition's position in workParam, which
		/// CreateDescription, GetRewardType and Load use to look it up again.
		/// </summary>
		public int ID;
		public int index;

		public string type;
		/// <summary>
		/// For TOUCH_CUSTOMER this is a customer ID, and -1 in the master data means any customer.
		/// FinishJob advances a work only when this equals its id argument.
		/// </summary>
		public int target;

		public string rewardType;
		public int rewardValue;

		/// <summary>
		/// Gauge range: now climbs from min (always 0) toward max, and reaching max finishes most
		/// work types.
		/// </summary>
		public int min;
		public int max;
		public int now;

		public bool isFinish;
		public bool isReceive;
	}

	/// <summary>
	/// Accepted works, finished ones included, except finished TOUCH_CUSTOMER works without a book
	/// reward, which FinishJob removes. finishList is consumed oldest-first by Update.
	/// </summary>
	public List<WORKINFO> workList = new List<WORKINFO>();
	public List<WORKINFO> finishList = new List<WORKINFO>();

	Entity_workParam.Param[] workParam;

	/// <summary>
	/// Scratch entry shared by OnAwake, ChoiceWork, Load and EntryWork. EntryWork adds whatever
	/// this field holds at the time, so it must be filled just before.
	/// </summary>
	WORKINFO work;

	// Use this for initialization
	protected override void OnAwake()
	{
		workList.Clear();
		finishList.Clear();

		// マスターの読み込み
		Entity_workParam param = Resources.Load("MasterData/workParam") as Entity_workParam;
		// Copied into an array so the code can index definitions directly by their position.
		workParam = new Entity_workParam.Param[param.param.Count];
		for(int i = 0;i < param.param.Count;++i)
		{
			workParam[i] = param.param[i];
		}

		for(int i = 0;i < workParam.Length;++i)
		{
			bool isEntry = true;

			// Works flagged isEntryFirst are accepted at startup without a draw. The ID check
			// skips a definition whose ID is already listed.
			if(workParam[i].isEntryFirst == true)
			{
				for(int j = 0;j < workList.Count;++j)
				{
					if(workList[j].ID == workParam[i].ID)
					{
						isEntry = false;
					}
				}

				if(isEntry == true)
				{
					work.ID = workParam[i].ID;
					work.index = i;
					work.rewardType = workParam[i].rewardType;
					work.target = workParam[i].target;
					work.rewardValue = workParam[i].rewardValue;
					work.type = workParam[i].type;
					work.min = 0;
					work.max = workParam[i].count;
					work.now = 0;
					// VISIT_ALL_MONTH starts at 1 because EntryWork marks the current month as
					// visited.
					if(workParam[i].type == "VISIT_ALL_MONTH") { work.now = 1; }
					work.isFinish = false;
					work.isReceive = false;
					EntryWork();
				}
			}
		}
	}

	void Start()
	{
		InitWorkTime();
	}

	// Update is called once per frame
	void Update()
	{
		workCheckTime -= Time.deltaTime;

		if(workCheckTime < 0.0f)
		{
			InitWorkTime();

			// Range(0, 100) returns 0 to 99, so a probability of 30 passes on 0 to 29, which is 30
			// chances in 100 per WorkSpan.
			if(UnityEngine.Random.Range(0, 100) < workProbability)
			{
				if(canEntryWork() == true)
				{
					refTelephone.GetComponent<telephoneAnim>().Play();		
				}
			}
		}

		// Completions stay queued while a menu is open or fever mode runs. The offer timer above
		// keeps counting regardless.
		if(UniqueObject<menuStatusManager>.instance.isOpen() == true || UniqueObject<GameManager>.instance.feverMode != GameManager.FEVERMODE.NONE)
		{
			return;
		}

		// Takes the oldest queued completion, at most one per frame.
		if(finishList.Count != 0)
		{
			workAchievement.gameObject.SetActive(true);
			GameObject objRoot = workAchievement.gameObject.transform.Find("ViewObserver").gameObject;

			objRoot.GetComponent<workAchievementObserver>().SetDescription(CreateDescription(finishList[0].index, finishList[0]));
			// Activating the canvas can run the observer's OnEnable, which clears the reward
			// fields, so SetReward must come after SetActive.
			objRoot.GetComponent<workAchievementObserver>().SetReward(finishList[0].rewardType, finishList[0].rewardValue);
			objRoot.GetComponent<workAchievementObserver>().EnableReciveButton();

			UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.REWARD);

			finishList.RemoveAt(0);
		}
	}

	public void InitWorkTime()
	{
		workCheckTime = UniqueObject<constantParam>.instance.GetValue("WorkSpan");
		workProbability = UniqueObject<constantParam>.instance.GetValue("WorkProbability");
	}

	/// <summary>
	/// Commits the shared work field. VISIT_ALL_MONTH marks the current month, and PLAY_TIME starts
	/// play-time recording, which FinishJob stops when the goal is reached.
	/// </summary>
	public void EntryWork()
	{
		if(work.type == "VISIT_ALL_MONTH")
		{
			work.now = 1;
			UniqueObject<seasonManager>.instance.inMonth[UniqueObject<seasonManager>.instance.month] = true;
		}

		// WORKINFO is a struct, so the list stores a copy, and later writes to work do not change
		// it.
		workList.Add(work);

		if(work.type == "PLAY_TIME")
		{
			// プレイ時間計測スタート
			UniqueObject<GameManager>.instance.StartRecPlayTime();
		}
	}

	public int GetCount()
	{
		return workList.Count;
	}

	/// <summary>
	/// Builds the display text from the master description by replacing "#target" and "#count".
	/// TOUCH_CUSTOMER uses info.max because ChoiceWork may replace the master count; for a rarity 3
	/// customer, #count becomes 10. The other counting types use the master count.
	/// </summary>
	public string CreateDescription(int index, WORKINFO info)
	{
		string rawStr = workParam[index].description;
		string desc = workParam[index].description;

		switch(workParam[index].type)
		{
		case "TOUCH_CUSTOMER":
			{
				string repTarget = rawStr.Replace("#target", UniqueObject<customerManager>.instance.GetWorkName(info.target));
				desc = repTarget.Replace("#count", info.max.ToString());
			}
			break;

		case "NUMBER_OF_START":
		case "PLAY_GACHA":
		case "PLAY_STOCK":
		case "BOOK_FILL_COUNT":
		case "NUMBER_OF_WORK_FINISH":
			desc = rawStr.Replace("#count", workParam[index].count.ToString());
			break;

		case "OPEN_SPECIFIED_MENU":
			desc = rawStr;
			break;

		case "VISIT_ALL_MONTH":
			desc = rawStr;
			break;

		case "PLAY_TIME":
			int minute = workParam[index].count;
			desc = rawStr.Replace("#count", minute.ToString());
			break;
		}

		return desc;
	}

	public string GetRewardType(int index)
	{
		return workParam[index].rewardType;
	}

	public int GetTarget(int index)
	{
		return workParam[index].target;
	}

	public int GetRewardValue(int index)
	{
		return workParam[index].rewardValue;
	}

	public int GetMin(int index)
	{
		return workList[index].min;
	}

	public int GetMax(int index)
	{
		return workList[index].max;
	}

	public int GetNow(int index)
	{
		return workList[index].now;
	}

	public int GetWorkParamIndex(int index)
	{
		return workList[index].index;
	}

	public int GetWorkListRewardValue(int index)
	{
		return workList[index].rewardValue;
	}

	public bool isFinish(int index)
	{
		return workList[index].isFinish;
	}

	public bool isReceive(int index)
	{
		return workList[index].isReceive;
	}

	/// <summary>
	/// True if any listed work is unfinished, and false for an empty list.
	/// </summary>
	public bool hasDoingWork()
	{
		for(int i = 0;i < workList.Count;++i)
		{
			if(workList[i].isFinish == false)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Advances each unfinished work whose type matches and whose target equals id. The default id
	/// of -1 therefore matches only works with target -1.
	/// </summary>
	public void FinishJob(string type, int id = -1, int count = -1)
	{
		// Number of works completed in this call, which is fed to NUMBER_OF_WORK_FINISH below.
		int achive = 0;

		WORKINFO info;

		for(int i = 0;i < workList.Count;++i)
		{
			if(workList[i].type == type)
			{
				if(workList[i].target == id)
				{
					if(workList[i].isFinish == false)
					{
						switch(workList[i].type)
						{
							case "PLAY_TIME":
							{
								info = workList[i];
								// PLAY_TIME, BOOK_FILL_COUNT and VISIT_ALL_MONTH take now from a
								// running total instead of counting calls.
								info.now = UniqueObject<GameManager>.instance.GetPlayTime();

								if(info.now >= info.max)
								{
									++achive;
									info.isFinish = true;

									finishList.Add(info);

									// プレイ時間の計測を終了
									UniqueObject<GameManager>.instance.StopRecPlayTime();
								}

								// The struct copy has to be written back, or the change is lost.
								workList[i] = info;
							}
							break;

							case "NUMBER_OF_START":
							case "TOUCH_CUSTOMER":
							case "PLAY_GACHA":
							case "PLAY_STOCK":
							case "OPEN_SPECIFIED_MENU":
							{
								info = workList[i];

								info.now++;

								if(info.now >= info.max)
								{
									++achive;
									info.isFinish = true;

									finishList.Add(info);
								}

								workList[i] = info;
							}
							break;

							case "BOOK_FILL_COUNT":
							{
								info = workList[i];

								info.now = UniqueObject<bookManager>.instance.HowManyGet();

								if(info.now >= info.max)
								{
									// Clamped so that, for example, 12 collected entries against a
									// max of 10 show 10/10.
									info.now = info.max;
									++achive;
									info.isFinish = true;

									finishList.Add(info);
								}

								workList[i] = info;
							}
							break;

							case "VISIT_ALL_MONTH":
							{
								// Marks the current month before counting it. Completion depends
								// on isInAllMonth, not on max.
								UniqueObject<seasonManager>.instance.inMonth[UniqueObject<seasonManager>.instance.month] = true;

								info = workList[i];

								info.now = UniqueObject<seasonManager>.instance.GetInMonth();

								if(UniqueObject<seasonManager>.instance.isInAllMonth() == true)
								{
									++achive;
									info.isFinish = true;

									finishList.Add(info);
								}

								workList[i] = info;
							}
							break;
						}
					}
				}
			}
		}

		// 他のクエストの達成数で評価されるもの
		for(int j = 0;j < workList.Count;++j)
		{
			// Runs after the first loop so this call's completions count, for example 2
			// completions add 2 to now. The ++achive here also lets a NUMBER_OF_WORK_FINISH later
			// in the list count one finished earlier in this pass.
			if(workList[j].type == "NUMBER_OF_WORK_FINISH")
			{
				if(workList[j].isFinish == false)
				{
					info = workList[j];

					info.now += achive;

					if(info.now >= info.max)
					{
						++achive;
						info.isFinish = true;

						finishList.Add(info);
					}

					workList[j] = info;
				}
			}
		}

		// 不要になったものを削除
		workList.RemoveAll(item => item.isFinish == true && item.type == "TOUCH_CUSTOMER" && item.rewardType != "BOOK");
	}

	/// <summary>
	/// Rebuilds the RandomEntry candidate table and returns its size. It excludes works already in
	/// workList (finished or not), isEntryFirst works, TOUCH_CUSTOMER works with no usable
	/// customer, and works whose baseWorkID is not a finished entry in workList.
	/// </summary>
	public int EntryRandomWorkTable()
	{
		// 選択候補を空にする
		UniqueObject<RandomEntry>.instance.Init();

		for(int i = 0;i < workParam.Length;++i)
		{
			bool isEntry = true;

			// 進行中に入っていたら除外
			for(int j = 0;j < workList.Count;++j)
			{
				if(workList[j].ID == workParam[i].ID)
				{
					isEntry = false;
				}
			}

			if(workParam[i].isEntryFirst == true)
			{
				isEntry = false;
			}

			// 特定ID判定が再度行われるので省略できない
			if(workParam[i].type == "TOUCH_CUSTOMER")
			{
				if(workParam[i].target != -1)
				{
					if(UniqueObject<customerManager>.instance.isAlreadyEntry(workParam[i].target) == false)
					{
						isEntry = false;
					}
				}

				if(workParam[i].target == -1)
				{
					if(UniqueObject<customerManager>.instance.ChooseCustomerFake(true) == -1)
					{
						isEntry = false;
					}
				}
			}

			// 依存している場合は対象が達成しているかチェック
			if(workParam[i].baseWorkID != -1)
			{
				bool isFinish = false;

				for(int j = 0;j < workList.Count;++j)
				{
					if(workList[j].ID == workParam[i].baseWorkID)
					{
						if(workList[j].isFinish == true)
						{
							isFinish = true;
						}
					}
				}

				if(isFinish == false)
				{
					isEntry = false;
				}
			}

			if(isEntry == true)
			{
				// The weight passed with the candidate is 2 by default, 1 for
				// NUMBER_OF_WORK_FINISH, and 20 for OPEN_SPECIFIED_MENU and for book-reward
				// TOUCH_CUSTOMER.
				int weight = 2;

				if(workParam[i].type == "NUMBER_OF_WORK_FINISH") { weight = 1; }
				if(workParam[i].type == "OPEN_SPECIFIED_MENU") { weight = 20; }
				if(workParam[i].rewardType == "BOOK" && workParam[i].type == "TOUCH_CUSTOMER") { weight = 20; }

				UniqueObject<RandomEntry>.instance.Add(i, weight);
			}
		}

		return UniqueObject<RandomEntry>.instance.Count();
	}

	/// <summary>
	/// Draws from the table built by the last EntryRandomWorkTable call and does nothing when that
	/// table is empty. It only fills work and the start popup; EntryWork adds the work when the
	/// player accepts.
	/// </summary>
	public void ChoiceWork()
	{
		if(UniqueObject<RandomEntry>.instance.Count() != 0)
		{
			// 初期値として利用する
			int index = UniqueObject<RandomEntry>.instance.Get();

			// おしごと開始メニューを表示
			workStart.gameObject.SetActive(true);
			GameObject objRoot = workStart.gameObject.transform.Find("ViewObserver").gameObject;

			// ワーク初期設定
			work.ID = workParam[index].ID;
			work.type = workParam[index].type;
			work.index = index;
			work.rewardType = workParam[index].rewardType;
			work.target = workParam[index].target;
			work.rewardValue = workParam[index].rewardValue;
			work.min = 0;
			work.max = workParam[index].count;
			work.now = 0;

			// 個人名指定だったら
			if(work.type == "TOUCH_CUSTOMER" && work.target == -1)
			{
				work.target = UniqueObject<customerManager>.instance.ChooseCustomer(true);
				work.max = 5;

				// 報酬設定
				work.rewardValue = UniqueObject<customerManager>.instance.GetRarity(work.target) * 5 * 2; // レアリティ * 5つ * おしごと自体の報酬の差分

				// 目標値設定
				switch(UniqueObject<customerManager>.instance.GetRarity(work.target))
				{
					case 1:	work.max = 20;		break;
					case 2:	work.max = 15;		break;
					case 3:	work.max = 10;		break;
					case 4:	work.max = 5;		break;
					case 5:	work.max = 3;		break;
				}

				objRoot.GetComponent<workStartObserver>().SetTargetImage(work.target);
			}

			work.isFinish = false;
			work.isReceive = false;

			string desc = CreateDescription(index, work);

			// 説明文を準備しておく
			objRoot.GetComponent<workStartObserver>().SetDescription(desc);
			// 報酬の画像も準備しておく
			objRoot.GetComponent<workStartObserver>().SetRewardImage(work.rewardType, work.rewardValue);
		}
	}

	/// <summary>
	/// Rebuilds the candidate table as a side effect, which ChoiceWork then draws from.
	/// </summary>
	public bool canEntryWork()
	{
		EntryRandomWorkTable();

		if(UniqueObject<RandomEntry>.instance.Count() != 0)
		{
			return true;
		}

		return false;
	}

	public bool hasCustomerWork(int charID)
	{
		for(int i = 0;i < workList.Count;++i)
		{
			if(workList[i].type == "TOUCH_CUSTOMER")
			{
				if(workList[i].target == charID)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Counts finished book-reward works still in workList.
	/// </summary>
	public int GetFinishBookWorkCount()
	{
		int cnt = 0;

		for(int i = 0;i < workList.Count;++i)
		{
			if(workList[i].rewardType == "BOOK")
			{
				if(workList[i].isFinish == true)
				{
					cnt++;
				}
			}
		}

		return cnt;
	}

	/// <summary>
	/// Counts book-reward definitions in the master data, whatever their state.
	/// </summary>
	public int GetAllBookWorkCount()
	{
		int cnt = 0;

		for(int i = 0;i < workParam.Length;++i)
		{
			if(workParam[i].rewardType == "BOOK")
			{
				cnt++;
			}
		}

		return cnt;
	}

	/// <summary>
	/// Writes each list's count under its name, and each field under the list name plus position,
	/// for example "workList0ID". type and rewardType are not written, because Load restores them
	/// from workParam through index.
	/// </summary>
	public void Save()
	{
		PlayerPrefs.SetInt("workList", workList.Count);
		for(int i = 0;i < workList.Count;++i)
		{
			string fixStr = "workList" + i.ToString();

			PlayerPrefs.SetInt(fixStr + "ID", workList[i].ID);
			PlayerPrefs.SetInt(fixStr + "index", workList[i].index);
			PlayerPrefs.SetInt(fixStr + "now", workList[i].now);
			PlayerPrefs.SetString(fixStr + "isFinish", workList[i].isFinish.ToString());
			PlayerPrefs.SetString(fixStr + "isReceive", workList[i].isReceive.ToString());
			PlayerPrefs.SetInt(fixStr + "target", workList[i].target);
			PlayerPrefs.SetInt(fixStr + "rewardValue", workList[i].rewardValue);
			PlayerPrefs.SetInt(fixStr + "max", workList[i].max);
		}

		PlayerPrefs.SetInt("finishList", finishList.Count);
		for(int i = 0;i < finishList.Count;++i)
		{
			string fixStr = "finishList" + i.ToString();

			PlayerPrefs.SetInt(fixStr + "ID", finishList[i].ID);
			PlayerPrefs.SetInt(fixStr + "index", finishList[i].index);
			PlayerPrefs.SetInt(fixStr + "now", finishList[i].now);
			PlayerPrefs.SetString(fixStr + "isFinish", finishList[i].isFinish.ToString());
			PlayerPrefs.SetString(fixStr + "isReceive", finishList[i].isReceive.ToString());
			PlayerPrefs.SetInt(fixStr + "target", finishList[i].target);
			PlayerPrefs.SetInt(fixStr + "rewardValue", finishList[i].rewardValue);
			PlayerPrefs.SetInt(fixStr + "max", finishList[i].max);
		}
	}

	/// <summary>
	/// Each list is cleared and reloaded only if its count key exists. index must still point at a
	/// valid workParam entry, and TOUCH_CUSTOMER entries with target -1 are skipped.
	/// </summary>
	public void Load()
	{
		if(PlayerPrefs.HasKey("workList"))
		{
			workList.Clear();
			int count = PlayerPrefs.GetInt("workList");
			for(int i = 0;i < count;++i)
			{
				string fixStr = "workList" + i.ToString();

				work.ID = PlayerPrefs.GetInt(fixStr + "ID");
				work.index = PlayerPrefs.GetInt(fixStr + "index");
				work.now = PlayerPrefs.GetInt(fixStr + "now");
				work.rewardType = workParam[work.index].rewardType;
				work.target = PlayerPrefs.GetInt(fixStr + "target");
				work.rewardValue = PlayerPrefs.GetInt(fixStr + "rewardValue");
				work.type = workParam[work.index].type;
				work.min = 0;
				work.max = PlayerPrefs.GetInt(fixStr + "max");
				// bool.Parse reads back the "True"/"False" text written by ToString in Save.
				work.isFinish = bool.Parse(PlayerPrefs.GetString(fixStr + "isFinish"));
				work.isReceive = bool.Parse(PlayerPrefs.GetString(fixStr + "isReceive"));

				// 不正なキャラクターIDデータはロードしない
				if(work.target == -1 && work.type == "TOUCH_CUSTOMER") { continue; }

				workList.Add(work);
			}
		}

		// The finish list fills its own local struct, so the shared work field is left as the last
		// workList entry.
		WORKINFO finishWork = default(WORKINFO);

		if(PlayerPrefs.HasKey("finishList"))
		{
			finishList.Clear();
			int count = PlayerPrefs.GetInt("finishList");
			for(int i = 0;i < count;++i)
			{
				string fixStr = "finishList" + i.ToString();

				finishWork.ID = PlayerPrefs.GetInt(fixStr + "ID");
				finishWork.index = PlayerPrefs.GetInt(fixStr + "index");
				finishWork.now = PlayerPrefs.GetInt(fixStr + "now");
				finishWork.rewardType = workParam[finishWork.index].rewardType;
				finishWork.target = PlayerPrefs.GetInt(fixStr + "target");
				finishWork.rewardValue = PlayerPrefs.GetInt(fixStr + "rewardValue");
				finishWork.type = workParam[finishWork.index].type;
				finishWork.min = 0;
				finishWork.max = PlayerPrefs.GetInt(fixStr + "max");
				finishWork.isFinish = bool.Parse(PlayerPrefs.GetString(fixStr + "isFinish"));
				finishWork.isReceive = bool.Parse(PlayerPrefs.GetString(fixStr + "isReceive"));

				finishList.Add(finishWork);
			}
		}
	}

	public int GetBookRewardCount()
	{
		int count = 0;

		for(int i = 0;i < workParam.Length;++i)
		{
			if(workParam[i].rewardType == "BOOK")
			{
				++count;
			}
		}

		return count;
	}

	/// <summary>
	/// Maps a position among book-reward definitions to that definition's rewardValue. If entries 0
	/// and 3 are BOOK, index 1 returns entry 3's value, and an out-of-range index returns -1.
	/// </summary>
	public int GetBookRewardID(int index)
	{
		// インデックスをワークパラム内の配列に準じて修正
		int count = 0;

		for(int i = 0;i < workParam.Length;++i)
		{
			if(workParam[i].rewardType == "BOOK")
			{
				if(index == count)
				{
					return workParam[i].rewardValue;
				}

				++count;
			}
		}

		return -1;
	}
}
