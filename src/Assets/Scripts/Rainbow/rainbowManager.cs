/*
 * Keeps the count of rainbow balls and refills it on a timer driven by a sibling ExecManager
 * component. Every third call to AddFromExecManager tries to add one ball, or every call once the
 * rainbow item is owned. Without the item the count stops at one; with it, the count stops at
 * three. The state is persisted through PlayerPrefs together with the ExecManager's own Load and
 * Save.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class rainbowManager : UniqueObject<rainbowManager>
{
    private bool hasRainbowItem = false;

    const int RainbowBallDefaultMax = 1;
    public const int RainbowBallMax = 3;

    int rainbowBall = RainbowBallDefaultMax;

    /// <summary>
    /// Counts the remaining calls of AddFromExecManager before the next add attempt. It resets to
    /// 3, or to 1 with the item.
    /// </summary>
    int AddCount = 3;

    protected override void OnAwake()
    {
        AddCount = 3;
        if(hasRainbowItem){
            AddCount = 1;
        }
        GetComponent<ExecManager>().Init(0,true);
    }

    // Use this for initialization
    void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void AddFromExecManager()
    {
        // Example without the item: AddCount goes from 3 to 2 and then to 1 on the first two
        // calls, which return. The third call reaches 0, resets it to 3 and tries to add a ball.
        AddCount--;
        if( AddCount > 0 ){
            return;
        }

        AddCount = 3;
        if(hasRainbowItem){
            AddCount = 1;
        }

        bool isAdded = AddRainbowBall();

        // The information popup appears only when a ball was actually added, not when the count
        // was already at its cap.
        if (isAdded){
            GameObject informationCanvas = GameObject.Find("Canvas-information/ViewObserver");
            informationCanvas.GetComponent<informationViewObserver>().Show(informationViewObserver.CATEGORY.RAINBOWBALL);

        }
    }

    public  void UseRainbowBall()
    {
        rainbowBall = rainbowBall - 1;
        if( rainbowBall < 0){
            rainbowBall = 0;
        }

        GameManager.instance.refreshFrontView();
    }

    public  void SetRainbowBall(int num)
    {
        rainbowBall=num;
        if (rainbowBall>RainbowBallMax){
            rainbowBall = RainbowBallMax;
        }
        GameManager.instance.refreshFrontView();

    }

    public bool AddRainbowBall()
    {
        // Examples: a count of 1 without the item returns false. A count of 1 with the item
        // becomes 2 and returns true. A count of 3 returns false.
        if (rainbowBall>=RainbowBallDefaultMax && !hasRainbowItem){
            return false;
        }
        if (rainbowBall>=RainbowBallMax){
            return false;
        }
        rainbowBall = rainbowBall + 1;

        if (rainbowBall>RainbowBallMax){
            rainbowBall = RainbowBallMax;
        }
        GameManager.instance.refreshFrontView();
        return true;
    }

    public int GetRainbowBallCount()
    {
        return rainbowBall;
    }

    public void SetRainbowItem()
    {
        hasRainbowItem = true;
        AddCount = 1;
    }

    public bool HasRainbowItem()
    {
        return hasRainbowItem;
    }

    public bool HasRainbowBall()
    {
        if (rainbowBall>0){
            return true;
        }
        return false;
    }

    public void Load()
    {
        rainbowBall = PlayerPrefs.GetInt("rainbowBall", rainbowBall);

        // The flag is stored as the text from bool.ToString, which bool.Parse reads back. The
        // integer reads fall back to the current values when a key is missing.
        hasRainbowItem = bool.Parse(PlayerPrefs.GetString("hasRainbowItem", false.ToString()));

        AddCount = PlayerPrefs.GetInt("AddCount", AddCount);

        GetComponent<ExecManager>().Load();
    }

    public void Save()
    {
        PlayerPrefs.SetInt("rainbowBall", rainbowBall);

        PlayerPrefs.SetString("hasRainbowItem", hasRainbowItem.ToString());

        PlayerPrefs.SetInt("AddCount", AddCount);

        GetComponent<ExecManager>().Save();


    }

    public long GetFinishTime(){

        float remainTime=0;

        if (hasRainbowItem==false){

            // Without the item, the remaining attempts are multiplied by a fixed span. For
            // example, AddCount 2 with time 1000 gives 2 × 28800 − 1000 = 56600.
            remainTime = (AddCount*28800f) - GetComponent<ExecManager>().nowParam.time;

        }else{

            remainTime = GetComponent<ExecManager>().nowParam.execSpan - GetComponent<ExecManager>().nowParam.time;
        }

        return (long)remainTime;
    }




}
