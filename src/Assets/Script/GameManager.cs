/*
 * Acts as the game-wide hub for the player's money, gacha coins, play count and time, fever mode,
 * sound and notification settings, and the review prompt, and refreshes the main front view
 * whenever a currency changes. OnAwake reads the starting values and caps from constantParam;
 * Start then calls AllLoad, which overlays saved values and loads the other managers. Update
 * advances fever, play time and a periodic save. OnApplicationPause and OnApplicationQuit drive
 * saving, reloading on resume and local notifications. The Buy*Finish callbacks apply in-app
 * purchases and behave differently when the shop canvas is absent or a restore is running.
 */
using UnityEngine;
using UnityEngine.UI;

//ここはObserverとやり取りをするクラスとする
public class GameManager : UniqueObject<GameManager>
{
    /// <summary>
    /// NONE means no fever is running; its value 0 is what Load falls back to and what Update
    /// returns to when the timer runs out.
    /// </summary>
    public enum FEVERMODE
    {
        NONE = 0,
        NORMAL,
        ULTRA,
    }

    public Canvas refFeverCanvas;

    // 起動回数
    private int playCount = 0;
    // プレイ時間
    private float playTime = 0;
    /// <summary>
    /// When true, Update adds each frame's time to playTime and reports PLAY_TIME progress; it is
    /// saved and restored across sessions.
    /// </summary>
    private bool isRecPlayTime = false;

    public bool isAlreadyComplete;
    #region レビュー
    private int reviewCount;
    /// <summary>
    /// AllLoad shows the review window when reviewCount reaches this value on a launch that is not
    /// a resume.
    /// </summary>
    private const int reviewTiming = 4; //レビューウィンドウを開くタイミング
    #endregion

    //money
    private int money = 10000;
    /// <summary>
    /// OnAwake overwrites this with the MoneyMax constant; AddMoney clamps to it.
    /// </summary>
    private int MONEY_MAX = 9999999;

    //gachaCoin
    private int gachaCoin = 10000;
    private int GACHACOIN_MAX = 9999999;

    #region フィーバー
    public FEVERMODE feverMode = FEVERMODE.NONE;
    //フィーバータイムのタイマー(Second)
    private float feverTime;
    /// <summary>
    /// Time accumulated toward the next bonus customer entry during fever; it is reset to 0 each
    /// time it reaches feverCustomerEntryTimeMax.
    /// </summary>
    private float feverCustomerEntryTime;
    private float feverCustomerEntryTimeMax = 1.0f;

    //ベース側でよばれているのでリセットもどきする
    private int feverCount;
    #endregion

    /// <summary>
    /// Resolved in OnAwake by scene path; every currency change calls into it, so it must exist
    /// before any Add or Sub call.
    /// </summary>
    private mainFrontViewObserver refmainFrontViewObserver;

    public Pririmex.LocalNotification localNotification;

    public bool isBGMPlay = true;
    public bool isSEPlay = true;
    public bool isPushNotifySend = true;

    public bool isReview = false;
    public Canvas reviewWindow;

    /// <summary>
    /// Seconds since the last periodic save in Update.
    /// </summary>
    private float timer_cunDang = 0;

    /// <summary>
    /// Set when the app is paused. AllLoad runs its review check only while this is false, so a
    /// resume reload does not count toward the review prompt.
    /// </summary>
    private bool isBackGround = false;

    /// <summary>
    /// The constants are set before any load so that Load, which passes the current values as
    /// PlayerPrefs defaults, keeps them when no save exists.
    /// </summary>
    protected override void OnAwake()
    {
        refmainFrontViewObserver = GameObject.Find("Canvas-main_front/ViewObserver").gameObject.GetComponent<mainFrontViewObserver>();

        money = (int)UniqueObject<constantParam>.instance.GetValue("StartMoney");
        MONEY_MAX = (int)UniqueObject<constantParam>.instance.GetValue("MoneyMax");
        gachaCoin = (int)UniqueObject<constantParam>.instance.GetValue("StartGachaCoin");
        GACHACOIN_MAX = (int)UniqueObject<constantParam>.instance.GetValue("GachaCoinMax");
        feverCustomerEntryTimeMax = UniqueObject<constantParam>.instance.GetValue("customerFeverEntrySec");
        refreshFrontView();
    }

    private void Start()
    {
        // Loading comes before AddPlayCount so the saved count is incremented instead of the load
        // overwriting a fresh increment.
        AllLoad();
        AddPlayCount();
        // If a saved fever was restored, Load's InitFeverMode has already started the fever BGM,
        // so the season BGM is played only outside fever.
        if (!isFeverNow())
        {
            UniqueObject<SoundManager>.instance.PlayBGM(UniqueObject<seasonManager>.instance.GetSeasonBGM(), true);
        }

        // Removes the notifications with ids 1 to 3 that OnApplicationPause schedules when the app
        // goes to the background.
        localNotification.CancelLocalNotification(1);
        localNotification.CancelLocalNotification(2);
        localNotification.CancelLocalNotification(3);
    }

    private void Update()
    {
        // Android実機の場合
        if (Application.platform == RuntimePlatform.Android)
        {
            // バックキー入力でセーブ
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                AllSave();
            }
        }
        //デバッグの情報もセーブするため、デバッグビルドでなくても定時でセーブする
        timer_cunDang += Time.deltaTime;
        // The timer restarts from 0 rather than subtracting 10, so any time past 10 seconds is
        // dropped; saves happen roughly every 10 seconds of frame time.
        if (timer_cunDang > 10.0f)
        {
            AllSave();
            timer_cunDang = 0;
        }

        // プレイ時間の記録
        if (isRecPlayTime)
        {
            playTime += Time.deltaTime;
            // Reported every frame while recording, with -1 for both extra arguments.
            UniqueObject<workManager>.instance.FinishJob("PLAY_TIME", -1, -1);
        }

        // フィーバー中の処理
        if (feverMode != FEVERMODE.NONE)
        {
            //客入店率の上昇
            feverCustomerEntryTime += Time.deltaTime;
            // At most one bonus customer enters per frame. Leftover time is discarded on reset, so
            // with a max of 1.0 and frames of 0.3 s an entry happens every 4 frames (1.2 s).
            if (feverCustomerEntryTime >= feverCustomerEntryTimeMax)
            {
                feverCustomerEntryTime = 0;
                UniqueObject<customerManager>.instance.Entry(true);
            }

            //フィーバーの終了
            feverTime -= Time.deltaTime;
            // The end is detected once the timer goes below zero. It is clamped to 0, and the
            // season BGM replaces the fever BGM.
            if (feverTime < 0.0f)
            {
                feverTime = 0;
                feverMode = FEVERMODE.NONE;
                UniqueObject<SoundManager>.instance.PlayBGM(UniqueObject<seasonManager>.instance.GetSeasonBGM(), true);
            }
        }
    }

    /// <summary>
    /// The amount comes from the coinValue constant and still passes through AddMoney's bonuses.
    /// </summary>
    public void AddMoneyFromCoin()
    {
        AddMoney(UniqueObject<constantParam>.instance.GetIntValue("coinValue"));
    }

    public void AddMoneyFromKareCoin()
    {
        AddMoney(UniqueObject<constantParam>.instance.GetIntValue("kareCoinValue"));
    }

    /// <summary>
    /// The bonuses use integer division in tenths. For example, 100 with the paid item at index 1
    /// (the same index BuyGodFinish sets) becomes 100 + 10*3 = 130; with a revenue rate of 20,
    /// rateLevel is 2 and the total becomes 130 + 13*2 = 156. Amounts under 10 get no bonus because
    /// addValue / 10 is 0.
    /// </summary>
    public void AddMoney(int addValue)
    {
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.MONEY);

        //金色の招きねこは３割増し
        if (UniqueObject<facilityManager>.instance.hasPaidItem(1))
        {
            addValue += addValue / 10 * 3;
        }

        //売上上昇
        int rateLevel = UniqueObject<strategyManager>.instance.GetRevenueRate() / 10;
        addValue += addValue / 10 * rateLevel;

        money += addValue;
        // The cap is applied after the bonuses, so the stored money never exceeds MONEY_MAX. The
        // sum itself is plain int addition.
        money = Mathf.Min(money, MONEY_MAX);
        refmainFrontViewObserver.refreshMoney();
    }

    /// <summary>
    /// Money is floored at 0 rather than rejected when it is short. Callers must check GetMoney
    /// themselves if spending more than the balance should be refused.
    /// </summary>
    public void SubMoney(int subValue)
    {
        money -= subValue;
        money = Mathf.Max(0, money);
        refmainFrontViewObserver.refreshMoney();
    }

    public int GetMoney()
    {
        return money;
    }

    /// <summary>
    /// Plays the coin sound even when the total is already at GACHACOIN_MAX and nothing changes.
    /// </summary>
    public void AddGachaCoin(int addValue = 1)
    {
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GATYA_COIN);

        gachaCoin += addValue;
        gachaCoin = Mathf.Min(gachaCoin, GACHACOIN_MAX);
        refmainFrontViewObserver.refreshGachaPoint();
    }

    public void SubGachaCoin(int subValue)
    {
        gachaCoin -= subValue;
        gachaCoin = Mathf.Max(0, gachaCoin);
        refmainFrontViewObserver.refreshGachaPoint();
    }

    public int GetGachaCoin()
    {
        return gachaCoin;
    }

    /// <summary>
    /// The normal duration is loaded first and replaced only for ULTRA. The method also shows the
    /// fever canvas and switches to the fever BGM, which is why Load reuses it to restore a saved
    /// fever.
    /// </summary>
    public void InitFeverMode(bool isUltraFeverMode = false)
    {
        feverTime = UniqueObject<constantParam>.instance.GetValue("feverTime");
        if (isUltraFeverMode)
        {
            feverMode = FEVERMODE.ULTRA;
            feverTime = UniqueObject<constantParam>.instance.GetValue("ultraFeverTime");
        }
        else
        {
            feverMode = FEVERMODE.NORMAL;
        }
        refFeverCanvas.gameObject.SetActive(true);
        UniqueObject<SoundManager>.instance.PlayBGM(SoundData.BGM.FEVER, true);
    }

    /// <summary>
    /// Returns the elapsed fraction of the current fever. For example, 15 s left of a 60 s fever
    /// gives 1 - 15/60 = 0.75. Outside fever, feverTime is 0, so it returns 1.
    /// </summary>
    public float GetFeverTimeRate()
    {
        float maxfeverTime = UniqueObject<constantParam>.instance.GetValue("feverTime");
        if (feverMode == FEVERMODE.ULTRA)
        {
            maxfeverTime = UniqueObject<constantParam>.instance.GetValue("ultraFeverTime");
        }
        float retValue = 1.0f - (feverTime / maxfeverTime);
        return retValue;
    }

    //フィーバーカウント（１回のフェーバーでお客ふえすぎ防止用)
    public int GetFerverCount()
    {
        return feverCount;
    }

    /// <summary>
    /// Sets the counter to 1 instead of adding, so repeated calls within one fever leave it at 1.
    /// </summary>
    public void AddFerverCount()
    {
        feverCount = 1;
    }

    public bool isFeverNow()
    {
        if (feverMode != FEVERMODE.NONE)
        {
            return true;
        }
        return false;
    }

    public void refreshFrontView()
    {
        refmainFrontViewObserver.refreshMoney();
        refmainFrontViewObserver.refreshGachaPoint();
        refmainFrontViewObserver.refreshRainbowBallCount();
    }

    public int GetPlayCount()
    {
        return playCount;
    }

    public void AddPlayCount()
    {
        ++playCount;
        UniqueObject<workManager>.instance.FinishJob("NUMBER_OF_START", -1, -1);
    }

    /// <summary>
    /// Converts the accumulated seconds to whole minutes by truncation; for example, 150 s returns
    /// 2.
    /// </summary>
    public int GetPlayTime()
    {
        int retValue = (int)(playTime / 60);
        return retValue;
    }

    //------ここからセーブとロード------//

    private void AllSave()
    {
        //次の周期でのセーブを防ぐためセーブ前に追加を行う
        UniqueObject<coinManager>.instance.ForceAdd();

        //情報の保存
        Save();
        UniqueObject<TimeManager>.instance.Save();
        UniqueObject<seasonManager>.instance.Save();
        UniqueObject<BGManager>.instance.Save();
        UniqueObject<strategyManager>.instance.Save();
        UniqueObject<facilityManager>.instance.Save();
        UniqueObject<customerManager>.instance.Save();
        UniqueObject<stockManager>.instance.Save();
        UniqueObject<bookManager>.instance.Save();
        UniqueObject<gachaManager>.instance.Save();
        UniqueObject<rainbowManager>.instance.Save();
        UniqueObject<workManager>.instance.Save();
        UniqueObject<goodsManager>.instance.Save();
        if (Debug.isDebugBuild)
        {
            // The debug manager's data is saved only in debug builds.
            UniqueObject<debugManager>.instance.Save();
        }

        PlayerPrefs.Save();
    }

    private void AllLoad()
    {
        // This class's Load runs first, so the sound flags and fever state are restored before the
        // other managers load. workManager is loaded right after TimeManager, earlier than in the
        // save order.
        Load();
        UniqueObject<TimeManager>.instance.Load();
        UniqueObject<workManager>.instance.Load();
        UniqueObject<seasonManager>.instance.Load();
        UniqueObject<BGManager>.instance.Load();
        UniqueObject<strategyManager>.instance.Load();
        UniqueObject<facilityManager>.instance.Load();
        UniqueObject<customerManager>.instance.Load();
        UniqueObject<stockManager>.instance.Load();
        UniqueObject<bookManager>.instance.Load();
        UniqueObject<gachaManager>.instance.Load();
        UniqueObject<rainbowManager>.instance.Load();
        UniqueObject<goodsManager>.instance.Load();
        refreshFrontView();

        if(!isBackGround)
        {
            //レビューウィンドウが出現するかチェック
            if (PlayerPrefs.HasKey("isReview"))
            {
                isReview = bool.Parse(PlayerPrefs.GetString("isReview"));
            }
            if (PlayerPrefs.HasKey("reviewCount"))
            {
                reviewCount = PlayerPrefs.GetInt("reviewCount");
            }
            // Each counted launch adds one. Once the count reaches reviewTiming with no review
            // recorded, the counter resets and the window opens. For example, the fourth launch
            // from 0 shows the window. The new count is persisted only by the next Save.
            ++reviewCount;
            if (reviewCount >= reviewTiming && isReview == false)
            {
                reviewCount = 0;
                ShowReview();
            }
        }
    }

    void OnApplicationQuit()
    {
        AllSave();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Resuming: the scheduled notifications are cancelled, and state is reloaded only if a
        // background pause was recorded, so AllLoad sees isBackGround still true and skips the
        // review check.
        if(!pauseStatus)
        {
            localNotification.CancelLocalNotification(1);
            localNotification.CancelLocalNotification(2);
            localNotification.CancelLocalNotification(3);

            if (isBackGround)
            {
                // バックグラウンド状態から復帰した時のロード
                AllLoad();
                isBackGround = false;
            }
        }
        if(pauseStatus)
        {
            // Backgrounding: the flag is set before saving so the later resume knows to reload.
            // State is saved after scheduling, as the code's own comment notes, because play time
            // and similar values change after a load.
            isBackGround = true;
            //ロード後にPlayTime等が変わるため、
            //バックグラウンド移行の場合は予めセーブしておく

            // プッシュ通知
            if(isPushNotifySend)
            {
                long sec = UniqueObject<stockManager>.instance.GetStockFinishTime();
                // When the stock finish time is 0, a fixed 86400 is used as the delay for
                // notification 1 instead.
                if(sec == 0)
                {
                    sec = 86400;
                }
                localNotification.addLocalNotification(UniqueObject<LocalizeManager>.instance.GetString("LocalNotificationMessage01"), 1, sec);
                // Notification 2 uses a fixed delay, while notification 3 uses the rainbow
                // manager's finish time without a zero check.
                localNotification.addLocalNotification(UniqueObject<LocalizeManager>.instance.GetString("LocalNotificationMessage02"), 2, 129600L);

                sec = UniqueObject<rainbowManager>.instance.GetFinishTime();
                localNotification.addLocalNotification(UniqueObject<LocalizeManager>.instance.GetString("LocalNotificationMessage03"), 3, sec);
            }

            AllSave();
        }
    }

    /// <summary>
    /// Both start and stop clear the elapsed time, so recording always begins from zero.
    /// </summary>
    public void StartRecPlayTime()
    {
        isRecPlayTime = true;
        playTime = 0;
    }

    public void StopRecPlayTime()
    {
        isRecPlayTime = false;
        playTime = 0;
    }

    /// <summary>
    /// Each Get call passes the current value as its default, so missing keys keep the OnAwake
    /// constants. Booleans are stored as the strings from bool.ToString and read back with
    /// bool.Parse.
    /// </summary>
    private void Load()
    {
        money = PlayerPrefs.GetInt("money", money);
        gachaCoin = PlayerPrefs.GetInt("gachaCoin", gachaCoin);
        playCount = PlayerPrefs.GetInt("playCount", playCount);
        playTime = PlayerPrefs.GetFloat("playTime", playTime);

        if (PlayerPrefs.HasKey("isRecPlayTime"))
        {
            isRecPlayTime = bool.Parse(PlayerPrefs.GetString("isRecPlayTime"));
        }

        // The int is cast back to the enum. A non-NONE mode re-runs InitFeverMode to restore the
        // canvas and BGM, and the saved remaining feverTime then overwrites the full duration that
        // InitFeverMode set.
        feverMode = (FEVERMODE)PlayerPrefs.GetInt("feverMode", (int)feverMode);
        if (feverMode != FEVERMODE.NONE)
        {
            bool isUltraFeverMode = false;
            if (feverMode == FEVERMODE.ULTRA) isUltraFeverMode = true;
            InitFeverMode(isUltraFeverMode);
        }
        feverCustomerEntryTime = PlayerPrefs.GetFloat("feverCustomerEntryTime", feverCustomerEntryTime);
        feverTime = PlayerPrefs.GetFloat("feverTime", feverTime);
        feverCount = PlayerPrefs.GetInt("feverCount", feverCount);

        if (PlayerPrefs.HasKey("isBGMPlay"))
        {
            isBGMPlay = bool.Parse(PlayerPrefs.GetString("isBGMPlay"));
        }
        if (PlayerPrefs.HasKey("isSEPlay"))
        {
            isSEPlay = bool.Parse(PlayerPrefs.GetString("isSEPlay"));
        }
        if (PlayerPrefs.HasKey("isPushNotifySend"))
        {
            isPushNotifySend = bool.Parse(PlayerPrefs.GetString("isPushNotifySend"));
        }

        // The loaded flags are pushed to SoundManager so the saved mute settings take effect
        // immediately.
        UniqueObject<SoundManager>.instance.canPlayBGM = isBGMPlay;
        UniqueObject<SoundManager>.instance.canPlaySE = isSEPlay;

        if (PlayerPrefs.HasKey("isAlreadyComplete"))
        {
            isAlreadyComplete = bool.Parse(PlayerPrefs.GetString("isAlreadyComplete"));
        }
    }

    private void Save()
    {

        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("gachaCoin", gachaCoin);

        PlayerPrefs.SetInt("playCount", playCount);
        PlayerPrefs.SetFloat("playTime", playTime);
        PlayerPrefs.SetString("isRecPlayTime", isRecPlayTime.ToString());

        PlayerPrefs.SetInt("feverMode", (int)feverMode);
        PlayerPrefs.SetFloat("feverTime", feverTime);
        PlayerPrefs.SetFloat("feverCustomerEntryTime", feverCustomerEntryTime);
        PlayerPrefs.SetInt("feverCount", feverCount);
        PlayerPrefs.SetString("isBGMPlay", isBGMPlay.ToString());
        PlayerPrefs.SetString("isSEPlay", isSEPlay.ToString());
        PlayerPrefs.SetString("isPushNotifySend", isPushNotifySend.ToString());

        PlayerPrefs.SetString("isAlreadyComplete", isAlreadyComplete.ToString());

        // These two keys are written here but read back in AllLoad's review check, not in Load.
        PlayerPrefs.SetString("isReview", isReview.ToString());
        PlayerPrefs.SetInt("reviewCount", reviewCount);
    }

    //------ここまで------//

    public void debugLocalNotification()
    {
        if (Debug.isDebugBuild)
        {
            localNotification.addLocalNotification("デバッグからの通知です", 1, 30);
        }

    }

    //レインボーボール購入完了
    public void BuyRainbowBallFinish()
    {
        // GameObject.Find returns only active objects, so a missing shop observer means the
        // purchase completed with the shop closed, which the else branch treats as a restore.
        GameObject objshop = GameObject.Find("Canvas-shop/ViewObserver");
        if (objshop)
        {
            UniqueObject<rainbowManager>.instance.SetRainbowItem();

            shopViewObserver obs = objshop.GetComponent<shopViewObserver>();
            obs.CloseRainbowButton();

            // IAPマネージャ取得
            GameObject iap = GameObject.Find("IAPManager");
            IAPManager mng = iap.GetComponent<IAPManager>();
            // During a restore only the item flag is set. The three balls, sound, effect and info
            // popup are given only for a live purchase, which also hides the shop's parent object.
            if (!mng.IsRestoring())
            {
                UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUY);
                UniqueObject<rainbowManager>.instance.SetRainbowBall(3);
                UniqueObject<effectManager>.instance.Create(effectManager.TYPE.FACILITY_BUILD, GameObject.Find("Canvas-main_front/DocumentRoot/BUTTON_rainbowBall").gameObject.transform.position);
                GameObject objinfo = GameObject.Find("Canvas-information/ViewObserver");
                objinfo.GetComponent<informationViewObserver>().Show(informationViewObserver.CATEGORY.RAINBOWBALL);

                objshop.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            //リストア買いだった時用
            UniqueObject<rainbowManager>.instance.SetRainbowItem();
        }
    }

    //猫の招き猫購入完了
    public void BuyNekoFinish()
    {
        GameObject objshop = GameObject.Find("Canvas-shop/ViewObserver");
        if (objshop)
        {
            // Inside the shop the second argument is true; the closed-shop branch passes false
            // instead.
            UniqueObject<facilityManager>.instance.SetPaidObject(0, true);

            shopViewObserver obs = objshop.GetComponent<shopViewObserver>();
            obs.CloseNekoButton();

            // IAPマネージャ取得
            GameObject iap = GameObject.Find("IAPManager");
            IAPManager mng = iap.GetComponent<IAPManager>();
            if (!mng.IsRestoring())
            {
                UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUY);
                objshop.transform.parent.gameObject.SetActive(false);
                UniqueObject<stockManager>.instance.SetGodsEffect();

                GameObject objinfo = GameObject.Find("Canvas-information/ViewObserver");
                objinfo.GetComponent<informationViewObserver>().Show(informationViewObserver.CATEGORY.FACILITY);
            }
        }
        else
        {
            //リストア買いだった時用
            UniqueObject<facilityManager>.instance.SetPaidObject(0, false);
        }
    }

    //金の招き猫購入完了
    public void BuyGodFinish()
    {
        GameObject objshop = GameObject.Find("Canvas-shop/ViewObserver");
        if (objshop)
        {
            // Index 1 is the same paid item that AddMoney checks for its 30 percent bonus.
            UniqueObject<facilityManager>.instance.SetPaidObject(1, true);

            shopViewObserver obs = objshop.GetComponent<shopViewObserver>();
            obs.CloseGodButton();

            //IAPマネージャ取得
            GameObject iap = GameObject.Find("IAPManager");
            IAPManager mng = iap.GetComponent<IAPManager>();
            if (!mng.IsRestoring())
            {
                UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUY);
                GameObject objinfo = GameObject.Find("Canvas-information/ViewObserver");
                objinfo.GetComponent<informationViewObserver>().Show(informationViewObserver.CATEGORY.FACILITY);

                objshop.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            //リストア買いだった時用
            UniqueObject<facilityManager>.instance.SetPaidObject(1, false);
        }
    }

    //レビューウィンドウオープン
    public void ShowReview()
    {
        //アプリ内レビューがクルクル回る仕様だったら抜ける
        bool isShowInAppReview = false;
        // The window is activated only while the local flag is false.
        if (!isShowInAppReview)
        {
            reviewWindow.gameObject.SetActive(true);
        }
    }

}
