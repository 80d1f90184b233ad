/*
 * Tracks the current month (0 to 11), the season derived from it and which months have been
 * visited, and drives the month change. Stepping or warping a month updates the labels and the
 * season sprite, switches the BGM and starts SeasonTransitionManager's animation. The scene
 * objects in ObjList are shown per season. A sibling ExecManager times each month, and Load and
 * Save persist the month and the visited flags through PlayerPrefs together with that timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class seasonManager : UniqueObject<seasonManager>
{
    public enum SEASON { SPRING, SUMMER, AUTUMN, WINTER, };

    [Serializable]
    public struct OBJ
    {
        public GameObject image;
        public seasonManager.SEASON dispSeason;
        public int facilityID;
    }
    public OBJ[] ObjList;

    public int month = 4;

	/// <summary>
	/// Holds a visited flag per month index. isInAllMonth and GetInMonth read all twelve entries.
	/// </summary>
	public bool[] inMonth=new bool[12];

	public Sprite[] seasonSprite=new Sprite[4];

    public Image refSeasonImage;
    public Text refMonth;
    public Text refTransitionText;
    public Text refMonthTime;


    private bool isLoad=false;

    /// <summary>
    /// If Load has already set isLoad, the visited reset and the timer Init are skipped so that the
    /// loaded state is kept.
    /// </summary>
    protected override void OnAwake()
    {
        if (SceneManager.GetActiveScene().name == "main" && !isLoad)
        {
            for(int m=0; m<12; m++){
                inMonth[m]=false;
            }
            inMonth[month] = true;

            ChangeSeasonObj();
        }

        if (!isLoad)
        {
            GetComponent<ExecManager>().Init(0, true);
        }
    }

    // Use this for initialization
    void Start()
    {
        // The top scene skips the label updates, so the Text and Image references are only touched
        // outside it.
        if (SceneManager.GetActiveScene().name != "top")
        {
            refMonth.text = LocalizeManager.instance.GetString("STR_MONTH" + (month + 1).ToString());
            refSeasonImage.sprite = seasonSprite[(int)GetSeason()];
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name != "top")
        {
            // Remaining seconds of the month timer, truncated to whole seconds: 3725.8 is shown as
            // 01:02:05.
            float time = GetComponent<ExecManager>().nowParam.duration - GetComponent<ExecManager>().nowParam.time;
            System.TimeSpan span = new System.TimeSpan(0, 0, (int)time);

            refMonthTime.text = span.ToString();
        }
    }

    public void GoToNextMonth()
    {
        // Wraps from 11 back to 0, so the year cycles.
        month++;
        if( month >= 12){
            month = 0;
        }

        if (SceneManager.GetActiveScene().name != "top")
        {

            SoundManager.instance.ChangeBGM(instance.GetSeasonBGM(), 15.0f, true);
            SeasonTransitionManager.instance.StartTransition((int)instance.GetSeason());

            workManager.instance.FinishJob("VISIT_ALL_MONTH");


            refMonth.text = LocalizeManager.instance.GetString("STR_MONTH" + (month + 1).ToString());
            refSeasonImage.sprite = seasonSprite[(int)GetSeason()];

            refTransitionText.text = LocalizeManager.instance.GetString("STR_MONTH" + (month + 1).ToString());
            refTransitionText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Takes the same step as GoToNextMonth but only refreshes the labels, with no music, animation
    /// or job update.
    /// </summary>
    public void GoToNextMonthFromLoad()
    {
        month++;
        if (month >= 12)
        {
            month = 0;
        }

        if (SceneManager.GetActiveScene().name != "top")
        {
            refMonth.text = LocalizeManager.instance.GetString("STR_MONTH" + (month + 1).ToString());
            refSeasonImage.sprite = seasonSprite[(int)GetSeason()];
        }
    }

    public void WarpMonth(int aMonth)
    {

        month = aMonth;

        SoundManager.instance.PlayBGM(instance.GetSeasonBGM(), true);
        SeasonTransitionManager.instance.StartTransition((int)instance.GetSeason());

        // The target month is marked as visited before FinishJob is reported.
        inMonth[month] = true;

        workManager.instance.FinishJob("VISIT_ALL_MONTH");

        refMonth.text = LocalizeManager.instance.GetString("STR_MONTH" + (month + 1).ToString());
        refSeasonImage.sprite = seasonSprite[(int)GetSeason()];

        refTransitionText.text = LocalizeManager.instance.GetString("STR_MONTH" + (month + 1).ToString());
        refTransitionText.gameObject.SetActive(true);

    }



    private bool isInMonth(int aMonth)
    {
        return inMonth[aMonth];
    }

    public bool isInAllMonth()
    {
        for (int m=0; m<12; m++){
            if ( !inMonth[m] ){
                return false;
            }
        }
        return true;
    }
    public int GetInMonth()
    {
        int n = 0;

        for (int m = 0; m < 12; m++)
        {
            if (inMonth[m])
            {
                n++;
            }
        }

        return n;
    }

    /// <summary>
    /// Applies the current season to the scene objects, facilities and cats, then re-initialises
    /// the month timer.
    /// </summary>
    public void transtionMax()
    {
        ChangeSeasonObj();
        facilityManager.instance.DispSeasonObj();

        catManager.instance.Init();

        GetComponent<ExecManager>().Init(0, true);

    }


    public void transitionEnd()
    {
        refTransitionText.gameObject.SetActive(false);
    }


  
    /// <summary>
    /// Months 2–4 are spring, 5–7 are summer and 8–10 are autumn. Months 11, 0 and 1 fall to the
    /// winter default; for example, month 0 gives WINTER.
    /// </summary>
    public seasonManager.SEASON GetSeason()
    {
        seasonManager.SEASON ret=SEASON.WINTER;
        switch (month)
        {
            case 2:
            case 3:
            case 4:
                ret = seasonManager.SEASON.SPRING;
                break;

            case 5:
            case 6:
            case 7:
                ret = seasonManager.SEASON.SUMMER;
                break;

            case 8:
            case 9:
            case 10:
                ret = seasonManager.SEASON.AUTUMN;
                break;
        }
        return ret;
    }


    public seasonManager.SEASON GetSeason(int targetMonth)
    {
        seasonManager.SEASON ret = SEASON.WINTER;
        switch (targetMonth)
        {
            case 2:
            case 3:
            case 4:
                ret = seasonManager.SEASON.SPRING;
                break;

            case 5:
            case 6:
            case 7:
                ret = seasonManager.SEASON.SUMMER;
                break;

            case 8:
            case 9:
            case 10:
                ret = seasonManager.SEASON.AUTUMN;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Maps the season of the current month to its BGM. The switch covers every enum value, so the
    /// SPRING default is always replaced.
    /// </summary>
    public SoundData.BGM GetSeasonBGM()
    {
        SoundData.BGM ret = SoundData.BGM.SPRING;
        switch ( instance.GetSeason() )
        {
            case SEASON.SPRING:
                ret = SoundData.BGM.SPRING;
                break;
            case SEASON.SUMMER:
                ret = SoundData.BGM.SUMMER;
                break;
            case SEASON.AUTUMN:
                ret = SoundData.BGM.AUTUMN;
                break;
            case SEASON.WINTER:
                ret = SoundData.BGM.WINTER;
                break;
        }
        return ret;

    }


    /// <summary>
    /// Every ObjList image is hidden first and then the ones whose dispSeason matches are shown, so
    /// entries of other seasons never stay visible.
    /// </summary>
    private void ChangeSeasonObj()
    {
        SEASON season = GetSeason();

        for (int n=0; n<ObjList.Length; n++)
        {
            ObjList[n].image.SetActive(false);

            if ( ObjList[n].dispSeason == season)
            {
                ObjList[n].image.SetActive(true);

            }
        }
    }







    public void Load()
    {
        isLoad = true;

        // The month and the flags are read only if a month was saved. The flags are stored as bool
        // text under the keys month0 to month11.
        if( PlayerPrefs.HasKey("month") )
        {
            month = PlayerPrefs.GetInt("month");

            for (int m = 0; m < 12; m++)
            {
                inMonth[m] = bool.Parse(PlayerPrefs.GetString("month" + m.ToString()));
            }
        }

        GetComponent<ExecManager>().Load();

        // The current month is always counted as visited, even when there is no saved data.
        inMonth[month] = true;

        if (SceneManager.GetActiveScene().name != "top")
        {
            workManager.instance.FinishJob("VISIT_ALL_MONTH");

            ChangeSeasonObj();
        }
    }

    public void Save()
    {
        PlayerPrefs.SetInt("month", month);

        for (int m = 0; m < 12; m++)
        {
            PlayerPrefs.SetString("month" + m.ToString(), inMonth[m].ToString());
        }

        GetComponent<ExecManager>().Save();
    }

}
