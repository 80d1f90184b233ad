/*
 * Spawns, tracks and saves the customers on screen, and picks which customer id appears through a
 * weighted lottery. Init loads the customer master data once and turns each entry's rarity into a
 * base weight; Entry, ChooseCustomer, ChooseCustomerFake and Count run it first if needed.
 * ChooseCustomer fills the shared RandomEntry singleton with the ids that pass the month, work and
 * book filters and draws one. Entry instantiates customerBase for that id and adds it to
 * customerList. SubEntryCount removes customers from that list, while Save and Load write and
 * rebuild it through PlayerPrefs.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 客
/// </summary>
public class customerManager : UniqueObject<customerManager>
{
    /// <summary>
    /// 異動パターン
    /// </summary>
    public enum MOVE_TYPE : int
    {
        A = 0,
        B,
        C,
        D,
        E,
        F,
        G,
    }

    /// <summary>
    /// 出現運動タイプ
    /// </summary>
    public enum CREATE_MOVE_TYPE : int
    {
        A = 0,
        B,
        C,
        D,
        E,
        F,
        G,
    }

    /// <summary>
    /// 退場時の運動タイプ
    /// </summary>
    public enum GO_OUT_MOVE_TYPE : int
    {
        A = 0,
        B,
        C,
        D,
        E,
        F,
        G,
    }

    /// <summary>
    /// 枯れ時の運動タイプ
    /// </summary>
    public enum KARE_MOVE_TYPE : int
    {
        A = 0,
        B,
        C,
        D,
        E,
    }

    /// <summary>
    /// 客の運動状態
    /// </summary>
    public enum MOVE_STATE : int
    {
        CREATE = 0, //出現中
        MOVE,       //移動中
        GO_OUT,     //退場中
        KARERU = 3, //枯れてます

    }

    //インスペクタで設定できる
    [Serializable]
    public class CharaInfo
    {
        public CREATE_MOVE_TYPE createMoveType;
        public MOVE_TYPE moveType;
        public GO_OUT_MOVE_TYPE goOutMoveType;
        public KARE_MOVE_TYPE kareMoveType;
        public float createMoveSpeed;
        public float moveSpeed;
        public float goOutMoveSpeed;
    }

    public GameObject customerBase;                     //客のベース
    public GameObject[] randomMovePointGrpObj1;         //動くランダム地点グループ、小、格下げ先
	public GameObject[] randomMovePointGrpObj2;         //動くランダム地点グループ、大、格上げ先
    public GameObject[] randomGoOutPointObj;            //退場時の目的地群
    /// <summary>
    /// Init reads this from the customerEntryMax constant, replacing any inspector value.
    /// </summary>
    public int entryMax;                                //客数
    /// <summary>
    /// Init sets this to ten below entryMax; Entry adds the facility bonus to it to get the live
    /// cap.
    /// </summary>
    public int entryNowMax;                             //最大値(更新分とは別)
    public GameObject[] randomEntryPoint = new GameObject[4]; //客の入場地点(複数あるとそこからランダムで 追記：ゲームの上下に1ずつあるので2に変更　しかし上場地点がランダムに。　追記２：4に変更)
    /// <summary>
    /// Weight per rarity, indexed by rarity minus one, so rarities must run from 1 to the array
    /// length (1 to 5 with the default size).
    /// </summary>
    public int[] rare2weight = new int[5];
    /// <summary>
    /// Entry adds to this list and SubEntryCount removes from it. Load destroys and rebuilds it,
    /// and Save writes it in list order.
    /// </summary>
    public List<GameObject> customerList = new List<GameObject>();   //現在居る客の一覧
    private Entity_customerParam customerParam;         //客のデータ
    public CharaInfo[] charaInfoList;                 //パターン情報を保持
    private bool isInitialized = false;                 //初期化が終了しているか
    /// <summary>
    /// One flag per master-data index; Entry and Load set it, and only Init clears it.
    /// </summary>
    private bool[] isEntry;                             //出現したかのフラグ

    /// <summary>
    /// Loads the master data as soon as the object wakes. Public methods that call Init themselves
    /// still work if they run before this.
    /// </summary>
    protected override void OnAwake()
    {
        Init();
    }

    /// <summary>
    /// Integer division drops the remainder: money 250 with coinValue 100 gives 2 coins. This
    /// method does not call Init, so the data must already be loaded, and a coinValue of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public int GetCreateCoinNum(int charID)
    {
        return customerParam.param[charID].money / UniqueObject<constantParam>.instance.GetIntValue("coinValue");
    }

    /// <summary>
    /// 入場する
    /// </summary>
	public void Entry(bool normalEntry = true)    //建物が揃ったときは通常出現じゃない
    {
        if (!isInitialized)
        {
            Init();
        }

        //あまり増えるのはイヤなので
        if(customerList.Count >= entryNowMax + UniqueObject<facilityManager>.instance.GetCustomerAdd())
        {
            // The live cap is entryNowMax plus the facility bonus: with entryNowMax 20 and a bonus
            // of 3, no new customer appears while 23 or more are in the list.
            return;
        }

        // Passing false applies only the month filter and the weights, not the work and book
        // filters.
        int rand = ChooseCustomer(false);//出現する客をランダムに決定する
        // In development builds a -1 draw pauses the player with Debug.Break so the rarity weights
        // can be checked.
        if (Debug.isDebugBuild)//レアリティのウエイトのテスト
        {
            if (rand == -1)
            {
                Debug.Break();
            }
        }

        isEntry[rand] = true;//出現したフラグを立てる

        //客を生成する
        GameObject character = Instantiate(customerBase, randomEntryPoint[UnityEngine.Random.Range(0, 4)].transform.position + new Vector3(Camera.main.transform.position.x, 0f), Quaternion.identity);//除法で中で調整するので、引数には0、id.
        // Instantiate puts the customer at one of four entry points, shifted by the camera's x so
        // it follows the scrolled view; randomEntryPoint needs at least four elements. SetParent
        // keeps the world position by default, so that spot survives the reparenting. A scene
        // object named Canvas-customer must exist.
        character.transform.SetParent(GameObject.Find("Canvas-customer").transform);             //親を変更(createCharacterをそのまま入れるとなぜか座標がおかしくなるので親操作はここで)

        //IDを指定
        character.GetComponent<customer>().Init(rand);

        // For an entry that is not normal, the customer gets a random background from BGManager
        // through SetRandomPositionAndBG.
        if (!normalEntry)
        {
            character.GetComponent<customer>().SetRandomPositionAndBG(UniqueObject<BGManager>.instance.GetRandomBG());
        }

        //客一覧に入れておく
        customerList.Add(character);
    }

    /// <summary>
    /// お仕事ではない方の客を抽選
    /// </summary>
    /// <param name="fromWork"></param>
    /// <returns></returns>
    public int ChooseCustomer(bool fromWork = false)
    {
		// Runs Init if needed, then resets the shared RandomEntry. ChangeID2kare also resets and
		// fills it, so each draw uses only the candidates added here.
		if(!isInitialized){
			Init ();
		}

        //全抽選項目をリセット
        UniqueObject<RandomEntry>.instance.Init();

        //フィーバーモード時は追加重みを生成する処理を行わないので、ここでレア度を取って固定しておく
        int feverRare = UniqueObject<constantParam>.instance.GetIntValue("feverRareLevel");

        //状況に合わせて対象をピックアップする
        for (int i = 0; i < customerParam.param.Count; i++)
        {
            // canEntryMonth overwrites this starting value, so every later filter starts from its
            // answer.
            bool isCheckOk = true;

            //出現不可月なら篩にかける
            isCheckOk = canEntryMonth(i);


            // Work-driven draws drop customers who already have a work in workManager.
            if (fromWork && isCheckOk)
            {
                if (UniqueObject<workManager>.instance.hasCustomerWork(i))
                {
                    isCheckOk = false;
                }
            }

			//↑でお仕事中で落とされた場合、最後のは見ない
			if (fromWork && isCheckOk)
			{
				// Work-driven draws also drop customers whose customer book entry has not been
				// obtained, found through the category-to-book index mapping.
				if (UniqueObject<bookManager>.instance.isGet[UniqueObject<bookManager>.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.CUSTOMER, i)] == false)
				{
					isCheckOk = false;
				}
			}

            if (isCheckOk)
            {
                // The weight is baseWeight plus skill, fever, facility and stock additions. For
                // example, baseWeight 10, skill 0, NORMAL fever adding 5 to a customer of high
                // enough rarity, facility 2 and stock 1 give 18.
                int extraWeight = UniqueObject<strategyManager>.instance.GetCustomerAddWeight(i);    //スキルによる追加値（例：虹３割増し時のコインお客等）

                if (UniqueObject<GameManager>.instance.feverMode != GameManager.FEVERMODE.NONE)//フィーバーモードなら追加出現
                {
					// Only customers whose rarity reaches the feverRareLevel constant get the
					// fever bonus, and only NORMAL and ULTRA add anything.
					if(customerParam.param[i].rare >= feverRare)
					{
						//フィーバーモード時の追加値
						switch (UniqueObject<GameManager>.instance.feverMode)
						{
							case GameManager.FEVERMODE.NORMAL:
								extraWeight += UniqueObject<constantParam>.instance.GetIntValue("feverAddWeight");
								break;
							case GameManager.FEVERMODE.ULTRA:
								extraWeight += UniqueObject<constantParam>.instance.GetIntValue("ultraFeverAddWeight");
								break;
						}
					}
                }

                //追加データがあれば適応する処理
                extraWeight += UniqueObject<facilityManager>.instance.AddCustomerWeight(customerParam.param[i].rare);
                // The stock weight does not depend on i, so it raises every candidate by the same
                // amount.
                extraWeight += UniqueObject<stockManager>.instance.GetWeight();

                //抽選リストに追加
                UniqueObject<RandomEntry>.instance.Add(i, customerParam.param[i].baseWeight + extraWeight);
            }
        }

        // Returns the id drawn by RandomEntry; Entry treats -1 as a failed draw.
        return UniqueObject<RandomEntry>.instance.Get();
    }

    /// <summary>
    /// 抽選仮想（候補数だけ返す）
    /// </summary>
    /// <param name="fromWork"></param>
    /// <returns></returns>
    public int ChooseCustomerFake(bool fromWork = false)
    {
        // Runs the same filters as ChooseCustomer without touching RandomEntry, and counts the ids
        // that pass.
        int candidateSum = 0;

        if (!isInitialized)
        {
            Init();
        }

        //フィーバーモード時は追加重みを生成する処理を行わないので、ここでレア度を取って固定しておく
        int feverRare = UniqueObject<constantParam>.instance.GetIntValue("feverRareLevel");

        //状況に合わせて対象をピックアップする
        for (int i = 0; i < customerParam.param.Count; i++)
        {
            bool isCheckOk = true;

            //出現不可月なら篩にかける
            isCheckOk = canEntryMonth(i);


            if (fromWork && isCheckOk)
            {
                if (UniqueObject<workManager>.instance.hasCustomerWork(i))
                {
                    isCheckOk = false;
                }
            }

            //↑でお仕事中で落とされた場合、最後のは見ない
            if (fromWork && isCheckOk)
            {
                if (UniqueObject<bookManager>.instance.isGet[UniqueObject<bookManager>.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.CUSTOMER, i)] == false)
                {
                    isCheckOk = false;
                }
            }

            if (isCheckOk)
            {
                int extraWeight = UniqueObject<strategyManager>.instance.GetCustomerAddWeight(i);    //スキルによる追加値（例：虹３割増し時のコインお客等）

                if (UniqueObject<GameManager>.instance.feverMode != GameManager.FEVERMODE.NONE)//フィーバーモードなら追加出現
                {
                    if (customerParam.param[i].rare >= feverRare)
                    {
                        //フィーバーモード時の追加値
                        switch (UniqueObject<GameManager>.instance.feverMode)
                        {
                            case GameManager.FEVERMODE.NORMAL:
                                extraWeight += UniqueObject<constantParam>.instance.GetIntValue("feverAddWeight");
                                break;
                            case GameManager.FEVERMODE.ULTRA:
                                extraWeight += UniqueObject<constantParam>.instance.GetIntValue("ultraFeverAddWeight");
                                break;
                        }
                    }
                }

                //追加データがあれば適応する処理
                extraWeight += UniqueObject<facilityManager>.instance.AddCustomerWeight(customerParam.param[i].rare);
                extraWeight += UniqueObject<stockManager>.instance.GetWeight();

                // Each passing id counts once, whatever its weight.
                candidateSum++;
            }
        }

        // Zero candidates becomes -1, so the result is either -1 or a positive count, never 0.
        if (candidateSum == 0)
        {
            return -1;
        }

        return candidateSum;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Init()
    {
        // The guard makes repeated calls from OnAwake and the public methods load the data only
        // once.
        if (isInitialized)
        {
            return;
        }

        //各種初期化処理を行う
        customerParam = Resources.Load("MasterData/customerParam") as Entity_customerParam;
        // For example, entryMax 30 gives entryNowMax 20.
        entryMax = (int)constantParam.instance.GetValue("customerEntryMax");
        entryNowMax = entryMax - 10;

        // Sized to the master data, so each customer id has one flag.
        isEntry = new bool[customerParam.param.Count];

        //レア度のウエイトを適応
        for (int i = 0; i < customerParam.param.Count; i++)
        {
            // Overwrites each entry's baseWeight on the loaded asset itself: rarity 3 reads
            // rare2weight[2].
            customerParam.param[i].baseWeight = rare2weight[customerParam.param[i].rare - 1];//elementは配列の添字扱いなので-1
        }

        //各客のフラグを初期化する（未入場の状態）
        for (int i = 0; i < customerParam.param.Count; i++)
        {
            isEntry[i] = false;
        }

        isInitialized = true;
    }


    /// <summary>
    /// -1 in all of the first three slots means no month limit. Otherwise the customer may appear
    /// when any entry equals seasonManager.month plus one, so with month 3 an entry of 4 matches.
    /// </summary>
    private bool canEntryMonth(int id)
    {
        if (customerParam.param[id].entryMonth[0] == -1 && customerParam.param[id].entryMonth[1] == -1 && customerParam.param[id].entryMonth[2] == -1)
        {
            return true;//指定なしの場合はここに該当する
        }

        for (int i = 0; i < customerParam.param[id].entryMonth.Length; i++)
        {
            if (customerParam.param[id].entryMonth[i] == seasonManager.instance.month + 1)
            {
                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Returns the number of customers in the master data, not the number on screen, which is
	/// customerList.Count.
	/// </summary>
	public int Count(){
		if(!isInitialized){
			Init ();
		}
		return customerParam.param.Count;//客の数だけ返す
	}

    /// <summary>
    /// すでに入場した客か
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool isAlreadyEntry(int id)
    {
        // Indexes isEntry directly, so id must be below Count.
        return isEntry[id];
    }

    /// <summary>
    /// These getters read the master data directly, without running Init or checking the id range.
    /// </summary>
    public string GetName(int id)
    {
        return customerParam.param[id].name;
    }

    public string GetWorkName(int id)
    {
        return customerParam.param[id].workName;
    }

    public string GetDescription(int id)
    {
        return customerParam.param[id].description;
    }

    public int GetRarity(int id)
    {
        return customerParam.param[id].rare;
    }

    public int GetEntryMonth(int id,int index)
    {
        return customerParam.param[id].entryMonth[index];
    }

    /// <summary>
    /// 客カウント減算
    /// </summary>
    public void SubEntryCount(GameObject target)
    {
        // List.Remove does nothing when target is not in the list, so removing the same customer
        // twice lowers the count only once.
        customerList.Remove(target);
        if (Debug.isDebugBuild)//デバッグ時、客数の範囲チェック
        {
            if (customerList.Count < 0)
            {
                UniqueObject<debugManager>.instance.DispError("客数がおかしくなりました", "客の数がマイナスにいってます", true);
            }
        }
    }

    /// <summary>
    /// 枯れに変えたときに適切なレアになるようにする
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int ChangeID2kare(int id)
    {
        // Draws among three fixed base ids and one id chosen by the current season, each with
        // weight 1. In any of the four seasons, each candidate therefore has a 1 in 4 chance.
        UniqueObject<RandomEntry>.instance.Init();

        //ベースの客
        UniqueObject<RandomEntry>.instance.Add(0,1);
        UniqueObject<RandomEntry>.instance.Add(4,1);
        UniqueObject<RandomEntry>.instance.Add(8,1);

        //季節の客
        switch (UniqueObject<seasonManager>.instance.GetSeason())
        {
            case seasonManager.SEASON.SPRING:
                UniqueObject<RandomEntry>.instance.Add(17, 1);
                break;
            case seasonManager.SEASON.SUMMER:
                UniqueObject<RandomEntry>.instance.Add(15, 1);
                break;
            case seasonManager.SEASON.AUTUMN:
                UniqueObject<RandomEntry>.instance.Add(25, 1);
                break;
            case seasonManager.SEASON.WINTER:
                UniqueObject<RandomEntry>.instance.Add(24, 1);
                break;
        }

        return UniqueObject<RandomEntry>.instance.Get();

    }

    /// <summary>
    /// Writes the count, then for each list index i the id, the background as an int and the
    /// withered flag as the string True or False, under keys ending in i. Load reads the same keys.
    /// </summary>
    public void Save()
    {
        //客数
        PlayerPrefs.SetInt("customerCount", customerList.Count);

        //客情報
        for (int i = 0; i < customerList.Count; i++)
        {
            int savedID = customerList[i].GetComponent<customer>().GetID();
            BGManager.BG savedBG = customerList[i].GetComponent<customer>().GetBG();
            bool savedIsKare = customerList[i].GetComponent<customer>().IsKare();

            PlayerPrefs.SetInt("customerID" + i.ToString(), savedID);
            PlayerPrefs.SetInt("customerBG" + i.ToString(), (int)savedBG);
            PlayerPrefs.SetString("customerKare" + i.ToString(),savedIsKare.ToString());
        }
    }

    public void Load()
    {
        double sec = TimeManager.instance.GetSleepSec();
        double halfHour = 1800;
        // The wither threshold grows with built facilities: kareAdvanceTime 600 and 3 facilities
        // make it 1800 + 1800 = 3600 seconds of sleep.
        double advanceHour = (double)constantParam.instance.GetValue("kareAdvanceTime") * UniqueObject<facilityManager>.instance.GetBuildFacilityCount();

        //初期化
        if (PlayerPrefs.HasKey("customerCount"))
        {
            // Existing customers are destroyed and the list cleared only when saved data exists;
            // otherwise the current customers stay.
            for (int i = 0; i < customerList.Count; i++)
            {
                Destroy(customerList[i]);
            }
            customerList.Clear();

            //一度作ったデータから再構成
            for (int i = 0; i < PlayerPrefs.GetInt("customerCount"); i++)
            {
                //データ読み込み
                int id = PlayerPrefs.GetInt("customerID" + i.ToString());
                BGManager.BG bg = (BGManager.BG)PlayerPrefs.GetInt("customerBG" + i.ToString());

                // Restored ids count as entered, like those spawned through Entry.
                isEntry[id] = true;                                          //出現したフラグを立てる

                //客を生成する
                GameObject obj = Instantiate(customerBase, randomEntryPoint[UnityEngine.Random.Range(0, 4)].transform.position + new Vector3(Camera.main.transform.position.x, 0f), Quaternion.identity);//除法で中で調整するので、引数には0、id.
                obj.transform.SetParent(GameObject.Find("Canvas-customer").transform);             //親を変更(createCharacterをそのまま入れるとなぜか座標がおかしくなるので親操作はここで)

                //IDを指定
                obj.GetComponent<customer>().Init(id);
                // Unlike Entry, every restored customer gets its saved background.
                obj.GetComponent<customer>().SetRandomPositionAndBG(bg);

                //客一覧に入れておく
                customerList.Add(obj);

                //もしロード時までに30分経過していたら枯れに戻す処理
                bool isNotKare = true;
                // bool.Parse reads the True or False string that Save wrote.
                if (bool.Parse(PlayerPrefs.GetString("customerKare" + i.ToString())))
                {
                    isNotKare = false;
                }
                // A customer withers if it was saved withered or the sleep time reached the
                // threshold, so a long enough absence withers everyone restored.
                if(sec >= halfHour + advanceHour || !isNotKare)
                {
                    obj.GetComponent<customer>().SetKare(true);
                } 
            }
        }
    }
}
