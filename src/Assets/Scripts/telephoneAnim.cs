/*
 * Shows a ringing phone button that wobbles on a looping punch rotation and plays the telephone
 * sound. A click, or auto-play in a debug build while no menu is open, stops the wobble, hides the
 * phone and calls workManager.ChoiceWork when canEntryWork allows it. Play is ignored while
 * already ringing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class telephoneAnim : MonoBehaviour
{
    //鳴っている電話(ボタン付き)
    public GameObject refPhone;

    bool isRinging = false;

    void Awake()
    {
        refPhone.GetComponent<Button>().onClick.AddListener(OnClick);
        refPhone.SetActive(false);
    }

    //オートプレイ中は鳴っている電話に出る
    void Update()
    {
        if (isRinging && Debug.isDebugBuild && debugManager.instance.isAutoPlay && debugManager.instance.canAutoAction() && !menuStatusManager.instance.isOpen())
        {
            debugManager.instance.resetActionWait();
            OnClick();
        }
    }

    public void Play()
    {
        if (isRinging)
        {
            return;
        }
        isRinging = true;

        refPhone.SetActive(true);
        // SetLoops(-1) repeats the punch without end, so OnClick has to DOKill it and reset the
        // rotation before hiding the phone.
        refPhone.transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 15.0f), 1.0f).SetLoops(-1);
        UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.TELEPHON);
    }

    public void OnClick()
    {
        refPhone.transform.DOKill();
        refPhone.transform.rotation = Quaternion.identity;
        refPhone.SetActive(false);
        isRinging = false;

        //共有の抽選表を使うので、引き直してから選ぶ
        if (UniqueObject<workManager>.instance.canEntryWork())
        {
            UniqueObject<workManager>.instance.ChoiceWork();
        }
    }
}
