/*
 * Fills the debug menu in development builds. Awake clears the list on refDebugFunctionContent's
 * DebugFunctionListCreator, then RegisterDebugFunctions adds one captioned entry per action, each
 * pointing at a method of this class. Most actions call a singleton such as GameManager,
 * bookManager or debugManager, or reach an object found by name. In other builds, Awake only
 * deactivates Canvas-Debug if that object exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// デバッグメニューに機能を追加するスクリプト
/// </summary>
public class debugMenuCreator : MonoBehaviour
{
    public GameObject refDebugFunctionContent; // デバッグ機能ボタンを生成する先のオブジェクト

    private void Awake()
    {
        if (Debug.isDebugBuild)
        {
            { 
                // Without a Canvas-Debug object, the list is neither cleared nor filled.
                var canvasDebug = GameObject.Find("Canvas-Debug"); 
                if (canvasDebug == null)
                {
                    Debug.Log("Canvas-Debugが存在しません！");
                    return;
                }
            }

            // Clearing first leaves only the entries registered below in the list.
            this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Clear();

            RegisterDebugFunctions();
        }
        else
        {
            var targetView = GameObject.Find("Canvas-Debug");
            if (targetView == null)
            {
                return;
            }
            targetView.SetActive(false);
        }
    }

    private void RegisterDebugFunctions()
    {
        // Entries are added in this order, each pairing a caption with the method it runs.
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("進行度の表示", ShowProgress));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("お金+10000", AddMoney));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("ガチャコイン+100", AddGacha));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("虹の玉+1", AddRainbow));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("5倍速モード", Timex5));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("おしごと+1", AddWork));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("客を枯れさせる", Change2Kare));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("レビュー誘導", ShowReview));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("図鑑を適当に15個埋める", zukanRandomFill));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("図鑑をフルゲット！", zukanFull));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("バナー表示", ShowBanner));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("インタースティシャル表示", ShowInterstitial));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("動画再生", PlayRewardMovie));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("フィーバーモード開始", GoFever));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("ウルトラフィーバーモード開始", GoUltraFever));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("ローカル通知", ResitLocalNotification));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("ダイアログテスト", ShowDialog));
        this.refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add(new DebugFunctionData("オートプレイ(原則使用禁止!)",StartAutoPlay));
    }

    public void BGMFade()
    {
        SoundManager.instance.ChangeBGMTest();
    }

    public void GoFever()
    {
        // false starts normal fever; GoUltraFever passes true for ultra fever.
        GameManager.instance.InitFeverMode(false);

    }

    public void GoUltraFever()
    {
        GameManager.instance.InitFeverMode(true);
    }

    public void Timex5()
    {
        // Needs an object named TimeManager that carries a TimeManager component.
        var time = GameObject.Find("TimeManager");
        var timesc = time.GetComponent<TimeManager>();
        timesc.gameSpeed = TimeManager.GameSpeed.ゲーム中の１秒を5秒;
    }

    /// <summary>
    /// 全員をかれっかれにしちゃうホーーォオオオン
    /// </summary>
    private void Change2Kare()
    {
        // FindGameObjectsWithTag returns only active objects, so inactive customers are not
        // withered.
        var kosys = GameObject.FindGameObjectsWithTag("Customer");
        foreach (GameObject kos in kosys)
        {
            kos.GetComponent<customer>().SetKare(true);
        }
    }

    private void AddPlayCount()
    {
        GameManager.instance.AddPlayCount();
    }

    private void zukanFull()
    {
        bookManager.instance.debugFull();
    }

    private void zukanRandomFill()
    {
        bookManager.instance.debugRandomFill();
    }

    private void ShowInterstitial()
    {
        AdInterstitialManager.instance.Show();
    }

    private void ShowBanner()
    {
        // SendMessage calls a Show method on any component of the named object and, by default,
        // logs an error when no component has one.
        GameObject.Find("AdMobManager").SendMessage("Show");
    }


    private void PlayRewardMovie()
    {
        GameObject.Find("AdRewardManager").SendMessage("Show");
    }

    private void ResitLocalNotification()
    {
        GameManager.instance.debugLocalNotification();
    }

    private void AddMoney()
    {
        GameManager.instance.AddMoney(10000);
    }

    /// <summary>
    /// お仕事を１つ追加する
    /// </summary>
    private void AddWork()
    {
        // Plays the telephone animation only when workManager allows another work; otherwise
        // nothing happens.
        if (workManager.instance.canEntryWork())
        {
            GameObject.Find("Game/telephonAnim").GetComponent<telephoneAnim>().Play();
        }
    }

    /// <summary>
    /// ガチャコイン１００追加する
    /// </summary>
    private void AddGacha()
    {
        GameManager.instance.AddGachaCoin(100);
    }

    private void AddRainbow()
    {
        rainbowManager.instance.AddRainbowBall();
    }
    private void ShowReview()
    {
        GameManager.instance.ShowReview();
    }

    private void StartAutoPlay()
    {
        debugManager.instance.StartAutoPlay();
    }

    private void ShowDialog()
    {
        // Uses the IAP connection error dialog as the test dialog.
        GameObject.Find("IAPManager").GetComponent<IAPManager>().ShowConnectErrorDialog();
    }

    private void ShowProgress()
    {
        // Shows the status window through DispStats, which also ends auto play.
        debugManager.instance.DispStats();
    }
}
