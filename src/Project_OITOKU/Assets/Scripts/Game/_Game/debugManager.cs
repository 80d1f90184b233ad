/*
 * Runs the development overlay. Holding the mouse button or a touch for three seconds toggles the
 * debug button and its closing text. Each frame, the play time and the progress of each book
 * category are written to the status texts. The first frame a category completes, its play time is
 * recorded in compTime and isComp is set; Save and OnAwake carry these and the play time through
 * PlayerPrefs as strings. canAutoAction turns true after six seconds of auto play, and
 * resetActionWait restarts that wait.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// デバッグ管理
/// </summary>
public class debugManager : UniqueObject<debugManager>
{
    public GameObject debugButton;          //デバッグを出すのに使用するボタン
    public GameObject debugText;            //デバッグ画面を閉じるボタン
    public GameObject refErrorWindow;       //エラー用ダイアログ
    public GameObject refErrorText;         //エラー用テキスト
    public GameObject refErrorDescription;  //エラー用説明テキスト

    public GameObject refAutoPlayWindow;    //オートプレイ用のステイタスウィンドウ
    public Text refCaption;    //オートプレイ中か
    public Text refPlayTime;    //プレイ時間
    public Text refGoodsComp;    //売り物の図鑑どこまでLvMaxか
    public Text refGachaComp;    //ガチャ
    public Text refCustomerComp;    //客
    public Text refLetterComp;    //手紙
    public Text refCustomerTap;    //客タップ数

    public bool isAutoPlay;
    private bool prevAutoPlay;
    private double debugPlayTime;

    /// <summary>
    /// Counts up to autoActionWaitTime while auto play is on, and stays there until resetActionWait
    /// sets it back to 0.
    /// </summary>
    public float autoActionTime;
    private const float autoActionWaitTime = 6f;

    public float holdTime;//何秒間長押ししたかのカウンター

    public Text refBookWork;    //図鑑お仕事数

    /// <summary>
    /// Slots 0 to 3 hold goods, gacha, customer and letter book completion, and slot 4 the book
    /// works, as Update fills them.
    /// </summary>
    public string[] compTime = new string[5];
    public bool[] isComp = new bool[5];

    /// <summary>
    /// Restores saved values only in development builds, using the keys Save writes, with the play
    /// time parsed back from its string.
    /// </summary>
    protected override void OnAwake()
    {
        debugPlayTime = 0d;
        if (Debug.isDebugBuild)
        {
            if (PlayerPrefs.HasKey("debugPlayTime"))
            {
                debugPlayTime = Double.Parse(PlayerPrefs.GetString("debugPlayTime"));
            }

            if (PlayerPrefs.HasKey("compTime0"))
            {
                compTime[0] = PlayerPrefs.GetString("compTime0");
                compTime[1] = PlayerPrefs.GetString("compTime1");
                compTime[2] = PlayerPrefs.GetString("compTime2");
                compTime[3] = PlayerPrefs.GetString("compTime3");
                compTime[4] = PlayerPrefs.GetString("compTime4");
            }

            if (PlayerPrefs.HasKey("isComp0"))
            {
                isComp[0] = bool.Parse(PlayerPrefs.GetString("isComp0"));
                isComp[1] = bool.Parse(PlayerPrefs.GetString("isComp1"));
                isComp[2] = bool.Parse(PlayerPrefs.GetString("isComp2"));
                isComp[3] = bool.Parse(PlayerPrefs.GetString("isComp3"));
                isComp[4] = bool.Parse(PlayerPrefs.GetString("isComp4"));
            }
        }
    }

    private void Update()
    {
        // Input.GetMouseButton(0) also reports a single touch while Unity simulates the mouse from
        // touches, which is its default.
        if (Input.GetMouseButton(0))
        {
            holdTime += Time.deltaTime;
        }
        else
        {
            holdTime = 0;
        }

        // Resets right after toggling, so keeping the press down toggles again every three
        // seconds.
        if(holdTime >= 3f)
        {
            holdTime = 0;//リセットせえ

            if(debugButton.activeSelf == true)
            {
                debugButton.SetActive(false);
                debugText.SetActive(false);
            }
            else
            {
                debugButton.SetActive(true);
                debugText.SetActive(true);
            }
        }

        if (isAutoPlay)
        {
            if (!prevAutoPlay)
            {
                prevAutoPlay = true;
            }

            // Stops at the wait time instead of growing without bound.
            if (autoActionTime < autoActionWaitTime)
            {
                autoActionTime += Time.deltaTime;
            }
        }

        // Play time keeps counting in every build, whether or not auto play is on.
        debugPlayTime += Time.deltaTime;
        // The int cast drops the fraction: 3725.8 seconds shows as 01:02:05.
        TimeSpan timeSpan = new TimeSpan(0, 0, (int)debugPlayTime);

        refPlayTime.text = timeSpan.ToString();
        refGoodsComp.text = "売り物 : " + bookManager.instance.HowManyGet(bookManager.CATEGORY.GOODS).ToString() + " / " + bookManager.instance.GetMax(bookManager.CATEGORY.GOODS).ToString() + " " + compTime[0];
        refGachaComp.text = "ガチャ : " + bookManager.instance.HowManyGet(bookManager.CATEGORY.GACHA).ToString() + " / " + bookManager.instance.GetMax(bookManager.CATEGORY.GACHA).ToString() + " " + compTime[1];
        refCustomerComp.text = "客 : " + bookManager.instance.HowManyGet(bookManager.CATEGORY.CUSTOMER).ToString() + " / " + bookManager.instance.GetMax(bookManager.CATEGORY.CUSTOMER).ToString() + " " + compTime[2];
        refLetterComp.text = "手紙 : " + bookManager.instance.HowManyGet(bookManager.CATEGORY.LETTER).ToString() + " / " + bookManager.instance.GetMax(bookManager.CATEGORY.LETTER).ToString() + " " + compTime[3];
        refCustomerTap.text = "客タップ数 : " + goodsManager.instance.GetTotalTouchCount().ToString();
        refBookWork.text = "図鑑お仕事数 : " + workManager.instance.GetFinishBookWorkCount().ToString() + " / " + workManager.instance.GetBookRewardCount().ToString() + string.Empty + compTime[4];

        // isComp makes each completion time be taken once, on the first frame the check succeeds;
        // because isComp is saved, a reload keeps that first time.
        if (isComp[0] == false && bookManager.instance.isComplete(bookManager.CATEGORY.GOODS))
        {
            isComp[0] = true;
            compTime[0] = timeSpan.ToString();
        }
        if (isComp[1] == false && bookManager.instance.isComplete(bookManager.CATEGORY.GACHA))
        {
            isComp[1] = true;
            compTime[1] = timeSpan.ToString();
        }
        if (isComp[2] == false && bookManager.instance.isComplete(bookManager.CATEGORY.CUSTOMER))
        {
            isComp[2] = true;
            compTime[2] = timeSpan.ToString();
        }
        if (isComp[3] == false && bookManager.instance.isComplete(bookManager.CATEGORY.LETTER))
        {
            isComp[3] = true;
            compTime[3] = timeSpan.ToString();
        }
        // Book works count as complete when the finished works equal the reward count.
        if (isComp[4] == false && (workManager.instance.GetFinishBookWorkCount() == workManager.instance.GetBookRewardCount()))
        {
            isComp[4] = true;
            compTime[4] = timeSpan.ToString();
        }
    }

    /// <summary>
    /// オートプレイ開始
    /// </summary>
    public void StartAutoPlay()
    {
        isAutoPlay = true;
        refAutoPlayWindow.SetActive(true);
        refCaption.gameObject.SetActive(true);
    }

    /// <summary>
    /// オートプレイ中のステータスウィンドウ出す
    /// </summary>
    public void DispStats()
    {
        // Shows the status window and ends auto play, hiding the caption that marks it.
        refAutoPlayWindow.SetActive(true);
        this.isAutoPlay = false;

        refCaption.gameObject.SetActive(false);
    }

    public void DispError(string text,string description = null, bool isBreak = false)
    {
        // Does nothing outside development builds; with isBreak it also pauses the player through
        // Debug.Break.
        if (Debug.isDebugBuild)
        {
            refErrorWindow.SetActive(true);
            refErrorText.SetActive(true);
            refErrorDescription.SetActive(true);
            refErrorText.GetComponent<Text>().text = text;
            refErrorDescription.GetComponent<Text>().text = description;
            if (isBreak)
            {
                Debug.Break();
            }
        }
    }

    public bool canAutoAction()
    {
        // True only in a development build, with auto play on and the wait elapsed.
        if (!Debug.isDebugBuild)
        {
            return false;
        }

        if (!isAutoPlay)
        {
            return false;
        }

        if (autoActionTime >= autoActionWaitTime)
        {
            return true;
        }

        return false;
    }

    public void resetActionWait()
    {
        autoActionTime = 0;
    }

    public void Save()
    {
        // Double.ToString here and Double.Parse in OnAwake both use the current culture.
        PlayerPrefs.SetString("debugPlayTime", debugPlayTime.ToString());
        PlayerPrefs.SetString("compTime0", compTime[0]);
        PlayerPrefs.SetString("compTime1", compTime[1]);
        PlayerPrefs.SetString("compTime2", compTime[2]);
        PlayerPrefs.SetString("compTime3", compTime[3]);
        PlayerPrefs.SetString("compTime4", compTime[4]);
        PlayerPrefs.SetString("isComp0", isComp[0].ToString());
        PlayerPrefs.SetString("isComp1", isComp[1].ToString());
        PlayerPrefs.SetString("isComp2", isComp[2].ToString());
        PlayerPrefs.SetString("isComp3", isComp[3].ToString());
        PlayerPrefs.SetString("isComp4", isComp[4].ToString());
    }
}
