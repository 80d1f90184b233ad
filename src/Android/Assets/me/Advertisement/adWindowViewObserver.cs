/*
 * Drives an ad offer window. On the first enable it binds BUTTON_watch to OnClickWatch, which
 * plays the OK sound and, if an AdRewardManager object exists and its AdRewardControler has any ad
 * ready, sends it Show. OnReward hides the parent, SetChar swaps the character sprite by index,
 * and in debug autoplay Update watches and then closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Pririmex;

public class adWindowViewObserver : menuViewObserver
{
    public Image refCharImage;
    public Sprite[] charImage;

    protected new void OnEnable()
    {
        base.OnEnable();

        if (!isInitialized)
        {
            initButton("BUTTON_watch", OnClickWatch);
        }

        isInitialized = true;
    }

    //オートプレイ中は動画を見る(見られなければ閉じる)
    new void Update()
    {
        if (Debug.isDebugBuild && debugManager.instance.isAutoPlay && debugManager.instance.canAutoAction())
        {
            debugManager.instance.resetActionWait();
            OnClickWatch();
            if (transform.parent.gameObject.activeSelf) OnCLickCloseButton();
        }
    }

    public void SetChar(int charID)
    {
        refCharImage.sprite = charImage[charID];
    }

    void OnClickWatch()
    {
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.BUTTON_OK);

        GameObject adReward = GameObject.Find("AdRewardManager");
        if (adReward && adReward.GetComponent<AdRewardControler>().IsReadyAny())
        {
            adReward.SendMessage("Show");
        }
    }

    //報酬をもらったら閉じる
    public void OnReward()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
