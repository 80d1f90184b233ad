/*
 * Runs one notice banner per category through HIDE, WAIT, DISP and FADE. Show queues a hidden
 * category and plays its sound. Update waits until the menu manager reports no open popup, then
 * shows the banner for two seconds, fades it for one and hides it. A separate completion panel
 * counts as an open popup from ShowComplete until the next mouse press.
 */
using DG.Tweening;
using Ninepatch;
using UnityEngine;
using UnityEngine.UI;

public class informationViewObserver : MonoBehaviour
{
    public enum CATEGORY {
        LETTER,
        CUSTOMER,
        GOODS,
		RAINBOWBALL,
        FACILITY,
        WORK,
        MAX
    }
    /// <summary>
    /// Needs one object per category in enum order, six in all; Awake touches each index.
    /// </summary>
    public GameObject[] refInformationImage = new GameObject[(int)CATEGORY.MAX];
    public GameObject refComplete;

    private bool isShowComplete;

    public enum STATE {
        HIDE,
        WAIT,
        DISP,
        FADE,
    }
    /// <summary>
    /// Per-category state and the seconds left in the current timed state.
    /// </summary>
    private STATE[] state = new STATE[(int)CATEGORY.MAX];
    private float[] time = new float[(int)CATEGORY.MAX];

    public const float dispTime = 2.0f;
    public const float fadeOutTime = 1.0f;

    void Awake() {

        for(int i = 0; i < (int)CATEGORY.MAX; i++) {
            refInformationImage[i].SetActive(false);
            state[i] = STATE.HIDE;
            time[i] = 0;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if(isShowComplete) {
            if(Input.GetMouseButtonDown(0)) {
                isShowComplete = false;
                refComplete.SetActive(false);
                menuStatusManager.instance.DeletePopupOpenCount();
            }
        }

        for (int i = 0; i < (int)CATEGORY.MAX; i++) {
            switch(state[i]) {
                case STATE.WAIT:
                    // Queued banners keep waiting while any popup is open, including the
                    // completion panel.
                    if(!menuStatusManager.instance.isOpen()) {
                        refInformationImage[i].SetActive(true);
                        SetAlpha(i,1);
                        state[i] = STATE.DISP;
                        time[i] = dispTime;
                    }
                    break;
                case STATE.DISP:
                    time[i] -= Time.deltaTime;
                    if(time[i] < 0 ) {
                        time[i] = fadeOutTime;
                        state[i] = STATE.FADE;
                    }
                    break;

                case STATE.FADE:
                    time[i] -= Time.deltaTime;
                    // The remaining time is passed as the alpha, so it runs from 1 down toward 0
                    // over the fade.
                    SetAlpha(i,time[i]);
                    if(time[i] < 0) {
                        state[i] = STATE.HIDE;
                        refInformationImage[i].SetActive(false);
                    }
                    break;
            }
        }
	}
    public void Show(CATEGORY category) {

        var globalView = GameObject.Find("Canvas-global/ViewObserver");
        // FACILITY plays no sound. Letter, customer and goods also raise the global view's ZUKAN
        // new mark.
        switch (category) {
            case CATEGORY.LETTER:
            case CATEGORY.CUSTOMER:
            case CATEGORY.GOODS:
                SoundManager.instance.PlaySE(SoundData.SE.INFOMATION2);
                globalView.GetComponent<globalViewObserver>().ShowNweMark(globalViewObserver.TYPE.ZUKAN);
                break;

			case CATEGORY.RAINBOWBALL:
                SoundManager.instance.PlaySE(SoundData.SE.RAINBOW_GET);
                break;
            case CATEGORY.WORK:
                SoundManager.instance.PlaySE(SoundData.SE.INFOMATION2);
                break;

       }
        // A category that is already queued or showing is not restarted by a repeated Show.
        if(state [(int)category] == STATE.HIDE) {
            state [(int)category] = STATE.WAIT;
        }
    }
    private void SetAlpha(int index,float a) {

    }
    public void ShowComplete() {
        isShowComplete = true;
        refComplete.SetActive(true);
        menuStatusManager.instance.AddPopupOpenCount();
    }
}
