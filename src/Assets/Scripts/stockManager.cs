/*
 * Runs one timed stock at a time and the stock images that fade out while it runs. Init registers
 * Exec and ExecFromLoad on the attached ExecManager and sets up one ExecManager entry per
 * stockParam row, each firing every customerEntrySec seconds. DoStock starts a row, which sets the
 * slider and resets the images. Update then shows the remaining time, fades flagged images and
 * flags one more image per stockTimeStep. Exec and ExecFromLoad let customers enter. Save and Load
 * store this state in PlayerPrefs, and Load replays the fade steps missed during the time away.
 */
using UnityEngine;
using UnityEngine.UI;

public class stockManager : UniqueObject<stockManager>
{
	/// <summary>
	/// -1 means no stock is running; otherwise it indexes both the stockParam rows and the
	/// ExecManager entries.
	/// </summary>
	public int stockID = -1;
    public float stockTimeStep = 1.0f;
	public Slider refMainStockSlider;
	public Text refMainStockTimeText;

    /// <summary>
    /// Number of images the fade schedule is spread over; InitStockImage recomputes it.
    /// </summary>
    public float stockImageNum = 4;
    /// <summary>
    /// Seconds gathered toward the next fade step; reset, or reduced by one step, each time a step
    /// fires.
    /// </summary>
    private float stockAlphaTime;
    /// <summary>
    /// Flat index, counting images through all lists in order, of the next image to flag for
    /// fading.
    /// </summary>
    private int stockImageCurrentIndex;

    public StockObj[] stockObjList;

	[System.Serializable]
	public struct StockObj {
		public int facilityID;
		public Image[] stockImage;
		public bool[] isFade;
	}

	Entity_stockParam stockParam;

    bool isInit = false;

	protected override void	OnAwake()
	{
		Init();
	}

    /// <summary>
    /// Idempotent through isInit, so OnAwake, Start and the public getters can each call it and
    /// whichever runs first does the setup.
    /// </summary>
    private void Init()
    {
        if (!isInit)
        {
            isInit = true;

            GetComponent<ExecManager>().exec.AddListener(Exec);
            GetComponent<ExecManager>().execFromLoad.AddListener(ExecFromLoad);
            
            stockParam = Resources.Load("MasterData/stockParam") as Entity_stockParam;
            // One ExecManager entry per master row, so row i is the stock index later passed to
            // DoStock.
            GetComponent<ExecManager>().InitParam (stockParam.param.Count);
            for (int i = 0; i < stockParam.param.Count; i++)
            {
                ExecManager.TIME stockDuration;
                stockDuration.Day = 0;
                stockDuration.Hour = stockParam.param[i].durationHour;
                stockDuration.Min = stockParam.param[i].durationMin;
                stockDuration.Sec = 0;

                ExecManager.TIME execTime;
                execTime.Day = 0;
                execTime.Hour = 0;
                execTime.Min = 0;
                // Only the seconds field is set, so execution repeats every customerEntrySec
                // seconds.
                execTime.Sec = UniqueObject<constantParam>.instance.GetValue("customerEntrySec");

                GetComponent<ExecManager>().SetParam(i, stockDuration, execTime, false);
            }

            // The slider sits empty on a 0 to 1 range until a stock begins.
            refMainStockSlider.minValue = 0;
            refMainStockSlider.maxValue = 1f;
            refMainStockSlider.value = 0f;

            // Every image starts transparent so nothing shows before a stock runs.
            for(int i = 0; i < stockObjList.Length; i++)
            {
                for(int j = 0; j < stockObjList[i].stockImage.Length; j++)
                {
                    Color color = stockObjList[i].stockImage[j].color;
                    color.a = 0f;
                    stockObjList[i].stockImage[j].color = color;
                }
            }


        }
    }

    void Start()
    {
        Init();
    }

    void Update()
    {
        // Keeps running after Finish sets stockID to -1 while any available image still has alpha
        // above zero, so fades complete.
        if (stockID != -1 || isNeedFade())
        {
            // Remaining seconds, duration minus elapsedTime; DoStock set the slider's maximum to
            // the total time.
            refMainStockSlider.value = GetComponent<ExecManager>().nowParam.duration - GetComponent<ExecManager>().nowParam.elapsedTime;
            SetStockTimeText(refMainStockTimeText);

            StockFadeOut();

            stockAlphaTime += Time.deltaTime;
            // One step flags the image whose flat index matches stockImageCurrentIndex, but only
            // if its list is shown without a facility or its facility is owned. For example, if
            // list 0 holds 4 images, index 4 is the first image of list 1. An unowned list's
            // images still use up steps.
            if (stockAlphaTime >= stockTimeStep){
                int index = 0;
                for (int i = 0; i < stockObjList.Length; i++)
                {
                    for (int j = 0; j < stockObjList[i].stockImage.Length; j++)
                    {
                        if (index == stockImageCurrentIndex){
                            if (stockObjList[i].facilityID == -1 || UniqueObject<facilityManager>.instance.HasFacility(stockObjList[i].facilityID))
                            {
                                stockObjList[i].isFade[j] = true;
                            }
                        }
                        index++;
                    }
                }
                // Not bounded by the image count; once past the last image, further steps match
                // nothing.
                stockImageCurrentIndex++;

                stockAlphaTime = 0;
            }
        }
    }

    public void SetStockTimeValue(Slider slider)
    {
        Init();

        if (stockID == -1)
        {
            slider.value = 0.0f;
        }
        else
        {
            slider.value = refMainStockSlider.value;
        }
    }

    public void SetStockTimeText(Text timeText)
    {
        Init();

        if (stockID == -1)
        {
            timeText.text = "00:00:00";
        }
        else
        {
            float t = GetComponent<ExecManager>().nowParam.duration - GetComponent<ExecManager>().nowParam.elapsedTime;
            // Whole seconds go through TimeSpan formatting, so 3725 seconds shows as 01:02:05.
            var ts = new System.TimeSpan(0, 0, (int)t);
            timeText.text = ts.ToString();
        }
    }

    public void DoStock (int stockIndex)
    {
        stockID = stockIndex;
        // Restarts ExecManager on the chosen row before the slider reads its totalTime below.
        GetComponent<ExecManager>().Init(stockID, false);

        // When paid item 0 is owned, SetGodsEffect passes 0.5 to ExecManager.ChangeExecSpan; this
        // must follow Init because it needs stockID set.
        if (UniqueObject<facilityManager>.instance.hasPaidItem(0))
        {
            SetGodsEffect();
        }

        refMainStockSlider.minValue = 0;
        refMainStockSlider.maxValue = GetComponent<ExecManager>().nowParam.totalTime;
        refMainStockSlider.value = refMainStockSlider.maxValue;
        SetStockTimeText(refMainStockTimeText);

        InitStockImage();
    }

    void InitStockImage()
    {
        // The count starts at 4, and the loop adds the image counts of lists from index 1 upward
        // whose canStock is true.
        stockImageNum = 4;
        for (int i = 1; i < stockObjList.Length; i++)
        {
            if (canStock(i))
            {
                stockImageNum += stockObjList[i].stockImage.Length;
            }
        }
        // Spreads the fades over the stock's length minus one second: with a total of 3600 and 10
        // images each step is 359.9 seconds, so the tenth image is flagged at 3599.
        stockTimeStep = (refMainStockSlider.maxValue-1) / stockImageNum;
        stockImageCurrentIndex = 0;
        stockAlphaTime = 0;

        // Available lists get their flags cleared and alpha set to 1; other lists keep their
        // current alpha.
        for (int i = 0; i < stockObjList.Length; i++)
        {
            if (canStock(i))
            {
                for (int j = 0; j < stockObjList[i].stockImage.Length; j++)
                {
                    stockObjList[i].isFade[j] = false;
                    stockObjList[i].stockImage[j].transform.parent.gameObject.SetActive(true);
                    stockObjList[i].stockImage[j].gameObject.SetActive(true);

                    Color color = stockObjList[i].stockImage[j].color;
                    color.a = 1f;
                    stockObjList[i].stockImage[j].color = color;
                }
            }

        }
    }

    bool isNeedFade()
    {
        for (int i = 0; i < stockObjList.Length; i++)
        {
            if (canStock(i))
            {
                for (int j = 0; j < stockObjList[i].stockImage.Length; j++)
                {
                    if(stockObjList[i].stockImage[j].color.a > 0f)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// facilityID -1 is always available; list 0 with a real facility ID never is; any other list
    /// needs its facility owned.
    /// </summary>
    bool canStock(int stockListIndex)
    {
        if (stockObjList[stockListIndex].facilityID == -1)
        {
            return true;
        }
        else if(stockListIndex != 0 && UniqueObject<facilityManager>.instance.HasFacility(stockObjList[stockListIndex].facilityID))
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Called by ExecManager's exec event; no customer enters while fever is active.
	/// </summary>
	public void	Exec()
	{
        if (!UniqueObject<GameManager>.instance.isFeverNow())
        {
            UniqueObject<customerManager>.instance.Entry(true);
        }
    }

	/// <summary>
	/// Called by ExecManager's execFromLoad event and passes false to Entry, unlike Exec, and
	/// without the fever check.
	/// </summary>
	public void	ExecFromLoad()
	{
		UniqueObject<customerManager>.instance.Entry(false);
	}

	public void	Finish()
	{
		// Images already flagged keep fading, because Update still runs while isNeedFade finds a
		// visible image.
		stockID = -1;
		refMainStockSlider.value = 0f;
		SetStockTimeText(refMainStockTimeText);
	}

    private void StockFadeOut()
    {
        for (int i = 0; i < stockObjList.Length; i++)
        {
            for (int j = 0; j < stockObjList[i].stockImage.Length; j++)
            {
                if (stockObjList[i].isFade[j])
                {
                    Color color = stockObjList[i].stockImage[j].color;
                    // Alpha drops by the frame time, so a full fade takes about one second, and it
                    // can go below zero, which isNeedFade treats as hidden.
                    color.a -= Time.deltaTime;
                    stockObjList[i].stockImage[j].color = color;
                }
            }
        }
    }

    public void SetGodsEffect()
    {
        // Has effect only while a stock is running.
        if (stockID != -1)
        {
            GetComponent<ExecManager>().ChangeExecSpan(0.5f);
        }
    }

    public long GetStockFinishTime()
    {
        Init();

        if (stockID == -1)
        {
            return 0;
        }
        else
        {
            float t = GetComponent<ExecManager>().nowParam.duration - GetComponent<ExecManager>().nowParam.elapsedTime;
            // Truncated to whole seconds.
            return (long)t;
        }
    }

	public int	GetWeight()
	{
		Init ();

		if (stockID == -1)
		{
			return 0;
		}		
		else
		{
			// rarityBonus of the running row, cast to int; 0 when idle.
			return (int) stockParam.param[stockID].rarityBonus;
		}
	}

	public void Save()
	{
		PlayerPrefs.SetInt("stockID", stockID);
		if (stockID != -1)
        {
            GetComponent<ExecManager>().Save();
            PlayerPrefs.SetFloat("stockAlphaTime", stockAlphaTime);
            PlayerPrefs.SetInt("stockImageCurrentIndex", stockImageCurrentIndex);

            int stockStep = 0;
            for (int i = 0; i < stockObjList.Length; i++)
            {
                for (int j = 0; j < stockObjList[i].stockImage.Length; j++)
                {
                    // Keys use the flat image index, so Load must walk the lists in the same
                    // nested order and stockObjList must have the same layout when saving and
                    // loading.
                    PlayerPrefs.SetString("stockFade" + stockStep.ToString(), stockObjList[i].isFade[j].ToString());
                    PlayerPrefs.SetFloat("stockAlpha" + stockStep.ToString(), stockObjList[i].stockImage[j].color.a);
                    stockStep++;
                }
            }
        }
	}

	public void Load()
	{
		if (PlayerPrefs.HasKey("stockID"))
		{
			// Without the key, stockID keeps its default of -1.
			stockID = PlayerPrefs.GetInt("stockID");
			if (stockID != -1)
			{
				GetComponent<ExecManager>().Load();
				refMainStockSlider.minValue = 0;
				refMainStockSlider.maxValue = GetComponent<ExecManager>().GetStartDuration();
				refMainStockSlider.value = GetComponent<ExecManager>().nowParam.duration - GetComponent<ExecManager>().nowParam.elapsedTime;
				SetStockTimeText(refMainStockTimeText);

                // Recomputes stockTimeStep and resets images, then the saved timer, index, flags
                // and alphas below overwrite that reset.
                InitStockImage();
                stockAlphaTime = PlayerPrefs.GetFloat("stockAlphaTime");
                stockImageCurrentIndex = PlayerPrefs.GetInt("stockImageCurrentIndex");

                int stockStep = 0;
                for (int i = 0; i < stockObjList.Length; i++)
                {
                    for (int j = 0; j < stockObjList[i].stockImage.Length; j++)
                    {
                        // bool.ToString wrote True or False, which bool.Parse reads back.
                        stockObjList[i].isFade[j] = bool.Parse(PlayerPrefs.GetString("stockFade" + stockStep.ToString()));
                        Color color = stockObjList[i].stockImage[j].color;
                        color.a = PlayerPrefs.GetFloat("stockAlpha" + stockStep.ToString());
                        stockObjList[i].stockImage[j].color = color;
                        stockStep++;
                    }
                }
				
				
				// Offline seconds from TimeManager are added, and each loop pass flags one image
				// and takes one step off, so the remainder carries over: with a 360 second step,
				// 100 saved plus 1000 asleep gives 1100, flagging three images and leaving 20.
				stockAlphaTime  += (float)UniqueObject<TimeManager>.instance.GetSleepSec();
				while (stockAlphaTime >= stockTimeStep){
					
					if (stockAlphaTime >= stockTimeStep){
						int index = 0;
						for (int i = 0; i < stockObjList.Length; i++){
							for (int j = 0; j < stockObjList[i].stockImage.Length; j++){
								if (index == stockImageCurrentIndex){
									if (stockObjList[i].facilityID == -1 || UniqueObject<facilityManager>.instance.HasFacility(stockObjList[i].facilityID)){
										stockObjList[i].isFade[j] = true;
									}
								}
								index++;
							}
						}
						stockImageCurrentIndex++;
						stockAlphaTime -= stockTimeStep;
				   }
				
				}
				
			}
		}
	}
}
