/*
 * Manages collectible goods. It loads the goods master data and the touch-threshold table on first
 * use, gives goods names, descriptions and sprites, picks an uncollected customer goods at random,
 * and counts screen touches to decide when a touch reward is earned. Init is guarded by isInit and
 * called from OnAwake, Start and Load, so whichever runs first prepares the data. Touch progress
 * is persisted through Save and Load.
 */
using UnityEngine;

public class goodsManager : UniqueObject<goodsManager>
{
    public Canvas rootCanvas;
    public GameObject goodsObj;

    private Entity_goodsParam goodsParam;
    private Entity_goodsGetCount goodsGetCountParam;
    
    private int touchCount = 0;//残りカウント（基底数超えたらなくなる）
    private int touchTotalCount = 0;//タッチした総カウント(基底数に影響しない)
    private bool isInit = false;
    /// <summary>
    /// One flag per row of the touch-threshold table, marking thresholds already rewarded; the
    /// table must have no more than 100 rows.
    /// </summary>
    bool[] touchInfoList = new bool[100];//デバッグでトラックボール10000回押せるので余裕を持っといた

    private void Init()
    {
        if(isInit) return;

        isInit = true;

        goodsParam = Resources.Load("MasterData/goodsParam") as Entity_goodsParam;
        goodsGetCountParam = Resources.Load("MasterData/goodsGetCount") as Entity_goodsGetCount;

        for (int i= 0; i < touchInfoList.Length; ++i)
        {
            touchInfoList[i] = false;
        }
        
    }


    protected override void OnAwake()
    {
        Init();
    }

    private void Start()
    {
        Init();
    }

    private void Update()
    {

    }

    public string GetName(int id)
    {
        return goodsParam.param[id].name;
    }

    public string GetDescription(int id)
    {
        return goodsParam.param[id].description;
    }

    //図鑑未登録の中で「比率」による選定を行った物をリターン
    public int GetNewGoods()
    {
        UniqueObject<RandomEntry>.instance.Init();
        for (int i = 0; i < goodsParam.param.Count; ++i )
        {
            if (goodsParam.param[i].fromCustomer)
            {
                if (!UniqueObject<bookManager>.instance.isGet[UniqueObject<bookManager>.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.GOODS, i)])
                {
                    UniqueObject<RandomEntry>.instance.Add(i, 1);
                }
            }
        }
        return UniqueObject<RandomEntry>.instance.Get();
    }

    public Sprite GetSprite(int id)
    {
        // The id is zero-padded to two digits, so 3 loads "Textures/goods03" and 12 loads
        // "Textures/goods12".
        return Resources.Load<Sprite>("Textures/goods" + id.ToString("D2"));
    }

    public void Create(Vector3 pos, int id)
    {
        GameObject newGoods = Instantiate(goodsObj, pos, Quaternion.identity, rootCanvas.gameObject.transform);
        newGoods.GetComponent<GoodsMove>().SetGoodsImage(id);
    }

    public int GetTotalTouchCount()
    {
        return touchTotalCount;
    }

    /// <summary>
    /// Returns true when a reward is earned. Counting stops at 10000; once touchCount reaches that,
    /// calls return false without raising the total either.
    /// </summary>
    public bool AddTouchCount()
    {
        bool retValue = false;
        if (touchCount >= 10000) return retValue; //10000以上にはならない
        ++touchCount;
        ++touchTotalCount;

        //noの最大でチェックを行う
        int number = -1;
        for(int i = 0;goodsGetCountParam.param.Count > i; ++i)
        {
            // The first unrewarded row whose COUNT the current count has reached is chosen. With
            // COUNT values 5 and 20, the fifth touch picks row 0, and the counter then starts
            // over, so row 1 needs 20 more touches after that.
            if(touchCount >= goodsGetCountParam.param[i].COUNT&&touchInfoList[i] == false)
            {
                number = i;
                break;
            }
        }
        //条件を満たさないか、取得済みなら抜ける
        if (number == -1) return retValue;

        //リセットしたうえで、falseになっていないものがあればtrueを返す
        touchCount = 0;   
        // The chosen row is still unflagged at this point, so the scan always finds an unflagged
        // entry by that row at the latest; the row is flagged and true is returned.
        for (int i = 0; goodsGetCountParam.param.Count > i; ++i)
        {
            //取得されていない商品がある
            if(!touchInfoList[i])
            {
                touchInfoList[number] = true;
                return true;
            }
        }
        return retValue;
    }

    public int GetCustomerGoodsCount()
    {
        int count = 0;
        for (int i = 0; goodsParam.param.Count > i; ++i)
        {
            //お客さんから得られるもののものだけカウント
            if (goodsParam.param[i].fromCustomer)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Maps the nth fromCustomer goods to its master index. With flags false, true, true, index 1
    /// returns 2. It returns -1 when index is past the last customer goods.
    /// </summary>
    public int GetCustomerGoodsID(int index)
    {
        int customerGoodsIndex = 0;
        for (int i = 0; goodsParam.param.Count > i; ++i)
        {
            //お客さんから得られるもののものだけカウント
            if (goodsParam.param[i].fromCustomer)
            {
                if (index == customerGoodsIndex) return i;
                ++customerGoodsIndex;
            }
        }
        return -1;
    }

    public void Load()
    {
        Init();
        // The presence of "touchCount" gates everything; the 100 flags are read from keys
        // "touchCount0" through "touchCount99" that Save writes alongside it.
        if (PlayerPrefs.HasKey("touchCount"))
        {
            touchCount      = PlayerPrefs.GetInt("touchCount");
            touchTotalCount = PlayerPrefs.GetInt("touchTotalCount");
            for (int i = 0; i < touchInfoList.Length; ++i)
            {
                touchInfoList[i] = bool.Parse(PlayerPrefs.GetString("touchCount" + i.ToString()));
            }
        }
    }

    public void Save()
    {
        PlayerPrefs.SetInt("touchCount", touchCount);
        PlayerPrefs.SetInt("touchTotalCount", touchTotalCount);
        for (int i = 0; i < touchInfoList.Length; ++i)
        {
            PlayerPrefs.SetString("touchCount" + i.ToString(), touchInfoList[i].ToString());
        }
    }
}
