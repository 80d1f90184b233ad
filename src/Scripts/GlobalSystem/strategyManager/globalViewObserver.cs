/*
 * Connects the main menu icon buttons to their panels. Start registers a click handler per icon
 * that passes its array index to OnClick, which toggles that icon's canvas and closes any other
 * open one. In debug builds with auto-play on, Update clicks one of the first three icons at
 * random when its precondition holds. The new-mark helpers switch the badge on the icon at index 3
 * for the ZUKAN type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//TouchフリーズアイコンなどUIが乗ったもの用
//UI処理はこのObserverを介すこと
public class globalViewObserver : MonoBehaviour
{
    public enum TYPE
    {
        ZUKAN = 0,
    }

    //管理クラスを定義する
    [System.Serializable]
    public struct Icon
    {
        public Button refIcon;

        public Canvas activateCanvas;

        //new（新情報）アイテム
        public GameObject newMark;
    }

    /// <summary>
    /// Indices matter: OnClick receives them, auto-play uses 0 to 2, and the ZUKAN badge is at 3.
    /// </summary>
    public Icon[] iconList = new Icon[5];

    void Start()
    {
        for (int i = 0; i < iconList.Length; ++i)
        {
            // Every entry's newMark is touched, so each one needs a mark assigned even if its
            // button is empty.
            iconList[i].newMark.SetActive(false);

            if (iconList[i].refIcon != null)
            {
                // The loop variable is copied so each lambda captures its own index rather than
                // the shared i.
                var index = i;
                iconList[i].refIcon.onClick.AddListener(() => OnClick(index));
            }
        }

    }

    void Update()
    {
        //Debug用のアクションが呼ばれたらボタンを押す
        //処理的にできればノータイムで処理したかったが、
        //このUpdateに入ると直接ボタンを押すと呼ばれないためインターバルをとっている。かなしみ
        if (Debug.isDebugBuild && UniqueObject<debugManager>.instance.isAutoPlay && !UniqueObject<menuStatusManager>.instance.isOpen() && UniqueObject<debugManager>.instance.canAutoAction())
        {
            UniqueObject<debugManager>.instance.resetActionWait();
            // Range with int arguments excludes the maximum, giving 0, 1 or 2. Each case clicks
            // only when its condition holds, such as having no stock or having enough gacha coins.
            switch (UnityEngine.Random.Range(0, 3))
            {
                case 0:
                    if (UniqueObject<stockManager>.instance.stockID == -1) { OnClick(0); }
                    break;
                case 1:
                    if (UniqueObject<facilityManager>.instance.CanBuild()) { OnClick(1); }
                    break;
                case 2:
                    if (UniqueObject<GameManager>.instance.GetGachaCoin() >= UniqueObject<constantParam>.instance.GetIntValue("GachaPlayCost")) { OnClick(2); }
                    break;
                default:
                    break;
            }
        }
    }

    public void OnClick(int index)
    {
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);

        //図鑑プロフィール表示中は抜ける
        if (GameObject.Find("Canvas-bookProfile") != null)
        {
            return;
        }

        // メニューが開いていたら広告を表示する
        if (UniqueObject<menuStatusManager>.instance.isOpen())
        {
            UniqueObject<AdInterstitialManager>.instance.Show();
        }

        //開いているのがあれば閉じる
        for (int i = 0; i < iconList.Length; ++i)
        {
            // Entries without a button are skipped, so their canvases are never closed here.
            if (iconList[i].refIcon != null && i != index && iconList[i].activateCanvas.gameObject.activeSelf)
            {
                iconList[i].activateCanvas.gameObject.SetActive(false);
            }
        }

        //指示されたアイテムを適用する
        if (iconList[index].activateCanvas.gameObject.activeSelf)
        {
            iconList[index].activateCanvas.gameObject.SetActive(false);
        }
        else
        {
            iconList[index].activateCanvas.gameObject.SetActive(true);
        }

        // Reported with the index on every accepted click, whether the panel was opened or closed.
        UniqueObject<workManager>.instance.FinishJob("OPEN_SPECIFIED_MENU", index, -1);
    }

    public void ShowNweMark(TYPE type)
    {
        switch (type)
        {
            case TYPE.ZUKAN:
                // Requires iconList to hold at least four entries.
                iconList[3].newMark.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void HideNweMark(TYPE type)
    {
        switch (type)
        {
            case TYPE.ZUKAN:
                iconList[3].newMark.SetActive(false);
                break;
            default:
                break;
        }
    }
}
