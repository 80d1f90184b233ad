/*
 * Shows a sliding ad icon. After a countdown it tweens onto the screen. Clicking it opens the ad
 * window with the current character, snaps the icon back to its start position, restarts a
 * 300-second wait and picks the next character sprite. In debug builds with auto-play on, the
 * visible icon clicks itself when the debug manager allows an action and no menu is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class AdIcon_self : MonoBehaviour
{
    const int minWait = 30;
    const int maxWait = 90;
    const float nextWait = 300f;

    public float time;

    public Canvas refAdWindow;

    public Image charImageMain;

    public Sprite[] charImage;

    int charID;

    bool isAnimate = false;

    Vector3 basePos;
    // Use this for initialization
    void Awake()
    {
        // Captured before any tween runs so OnClick can snap the icon back to this position.
        basePos = this.transform.localPosition;
    }

    void Start()
    {
        SetTextute();

        time = nextWait - Random.Range(minWait, maxWait);

        // The first appearance comes after a fixed 45 seconds, replacing the randomized wait
        // computed above.
        time = 45;
    }

    // Update is called once per frame
    void Update()
    {
        if(isAnimate)
        {
            if(Debug.isDebugBuild)
            {
                if (debugManager.instance.isAutoPlay)
                {
                    if(debugManager.instance.canAutoAction())
                    {
                        if (!menuStatusManager.instance.isOpen())
                        {
                            debugManager.instance.resetActionWait();
                            OnClick();
                        }
                    }

                }
            }
        }
        if(!isAnimate)
        {
            time -= Time.deltaTime;
            if (time < 0)
            {
                isAnimate = true;
                GetComponent<RectTransform>().DOLocalMoveX(250f, 1.5f);
            }
        }
    }

    public void OnClick()
    {
        TalkingDataGA.Print("OnClick");
        SoundManager.instance.PlaySE(SoundData.SE.BUTTON_OK);
        refAdWindow.gameObject.SetActive(true);
        // Passes the character shown now; the next character is picked only after this call.
        GameObject.Find("Canvas-windowAd/ViewObserver").GetComponent<adWindowViewObserver>().SetChar(charID);

        DOTween.Kill(transform);
        transform.localPosition = basePos;

        time = nextWait;

        isAnimate = false;
        // Integer Random.Range excludes the upper bound, so this yields 0, 1 or 2, and charImage
        // needs at least three sprites.
        charID = Random.Range(0, 3);
        SetTextute();
    }
    void SetTextute()
    {
        charImageMain.sprite = charImage[charID];
    }
}
