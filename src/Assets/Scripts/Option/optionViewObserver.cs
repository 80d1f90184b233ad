/*
 * Settings panel that keeps three on/off pairs (BGM, sound effects and push notification) in step
 * with flags on GameManager, and opens help and localized legal pages. On the setup enable it
 * wires every button, caches each pair's two section objects and shows the one that matches the
 * stored flag. After that, each tap flips the flag and swaps which section is visible, and for
 * audio it also tells SoundManager. After setup or any handler, each pair has exactly one section
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class optionViewObserver : menuViewObserver
{
    public Canvas refHelpCanvas;

    /// <summary>
    /// Index 0 holds a pair's on section and index 1 its off section, and every handler relies on
    /// this order.
    /// </summary>
    private GameObject[] bgmButtons = new GameObject[2];
    private GameObject[] seButtons = new GameObject[2];
    private GameObject[] pushButtons = new GameObject[2];


    // Use this for initialization
    protected new void Awake()
    {
        base.Awake();

    }


    // Use this for initialization
    protected new void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected new void Update()
    {
        base.Update();
    }

    protected new void OnEnable()
    {
        base.OnEnable();


        // Setup runs only while isInitialized is false, so the sections are synced from
        // GameManager only on that enable. Later enables keep whatever the handlers last showed.
        if (!isInitialized)
        {
            initButton("SECTION_bgm/SECTION_on01/BUTTON_on01", OnBGM);
            initButton("SECTION_bgm/SECTION_off02/BUTTON_off02", OffBGM);
            initButton("SECTION_se/SECTION_on03/BUTTON_on03", OnSE);
            initButton("SECTION_se/SECTION_off04/BUTTON_off04", OffSE);
            initButton("SECTION_push/SECTION_on05/BUTTON_on05", OnPush);
            initButton("SECTION_push/SECTION_off06/BUTTON_off06", OffPush);

            bgmButtons[0] = transform.parent.Find("DocumentRoot/SECTION_bgm/SECTION_on01").gameObject;
            bgmButtons[1] = transform.parent.Find("DocumentRoot/SECTION_bgm/SECTION_off02").gameObject;
            bgmButtons[1].SetActive(false);

            seButtons[0] = transform.parent.Find("DocumentRoot/SECTION_se/SECTION_on03").gameObject;
            seButtons[1] = transform.parent.Find("DocumentRoot/SECTION_se/SECTION_off04").gameObject;
            seButtons[1].SetActive(false);

            pushButtons[0] = transform.parent.Find("DocumentRoot/SECTION_push/SECTION_on05").gameObject;
            pushButtons[1] = transform.parent.Find("DocumentRoot/SECTION_push/SECTION_off06").gameObject;
            pushButtons[1].SetActive(false);



            // The flag decides the final visibility: true shows the on section and false shows the
            // off section.
            if (GameManager.instance.isBGMPlay)
            {
                bgmButtons[0].SetActive(true);
                bgmButtons[1].SetActive(false);
            }
            else
            {
                bgmButtons[0].SetActive(false);
                bgmButtons[1].SetActive(true);
            }

            if (GameManager.instance.isSEPlay)
            {
                seButtons[0].SetActive(true);
                seButtons[1].SetActive(false);
            }
            else
            {
                seButtons[0].SetActive(false);
                seButtons[1].SetActive(true);
            }

            if (GameManager.instance.isPushNotifySend)
            {
                pushButtons[0].SetActive(true);
                pushButtons[1].SetActive(false);
            }
            else
            {
                pushButtons[0].SetActive(false);
                pushButtons[1].SetActive(true);
            }

            initButton("SECTION_help/BUTTON_look", OnHelp);

            initButton("BUTTON_rule", OnClickTermsOfService);
            initButton("BUTTON_specificCommercial ", OnClickSpecifiedCommercial);
            initButton("BUTTON_privacy", OnClickPrivacyPolicy);


        }

        // This is set after the block so that later enables skip the one-time wiring and lookups.
        isInitialized = true;

    }
    protected new void OnDisable()
    {
        base.OnDisable();
    }

    /// <summary>
    /// Handler of the on button, which is visible while BGM plays. Tapping it sets isBGMPlay to
    /// false, reveals the off section and stops BGM through SoundManager.
    /// </summary>
    void OnBGM()
    {
        GameManager.instance.isBGMPlay = false;
        bgmButtons[0].SetActive(false);
        bgmButtons[1].SetActive(true);

        SoundManager.instance.OffBGM();

        SoundManager.instance.PlaySE(SoundData.SE.BUTTON_OK);
    }
    /// <summary>
    /// Mirror of OnBGM for the off button: it sets the flag back to true, shows the on section and
    /// resumes BGM.
    /// </summary>
    void OffBGM()
    {
        GameManager.instance.isBGMPlay = true;
        bgmButtons[0].SetActive(true);
        bgmButtons[1].SetActive(false);

        SoundManager.instance.OnBGM();

        SoundManager.instance.PlaySE(SoundData.SE.BUTTON_OK);
    }

    /// <summary>
    /// Same pattern for sound effects. The confirmation sound is requested right after OffSE is
    /// called.
    /// </summary>
    void OnSE()
    {
        GameManager.instance.isSEPlay = false;
        seButtons[0].SetActive(false);
        seButtons[1].SetActive(true);

        SoundManager.instance.OffSE();

        SoundManager.instance.PlaySE(SoundData.SE.BUTTON_OK);
    }

    void OffSE()
    {
        GameManager.instance.isSEPlay = true;
        seButtons[0].SetActive(true);
        seButtons[1].SetActive(false);

        SoundManager.instance.OnSE();

        SoundManager.instance.PlaySE(SoundData.SE.BUTTON_OK);
    }

    /// <summary>
    /// The push handlers only update the flag and the visible section; they don't play a click
    /// sound.
    /// </summary>
    void OnPush()
    {
        pushButtons[0].SetActive(false);
        pushButtons[1].SetActive(true);
        GameManager.instance.isPushNotifySend = false;
    }

    void OffPush()
    {
        pushButtons[0].SetActive(true);
        pushButtons[1].SetActive(false);
        GameManager.instance.isPushNotifySend = true;
    }

    /// <summary>
    /// Each legal link opens the string stored under its key in the localization table, so the
    /// address can differ per language.
    /// </summary>
    void OnClickTermsOfService()
    {
        Application.OpenURL(LocalizeManager.instance.GetString("TermsOfService"));
    }

    void OnClickPrivacyPolicy()
    {
        Application.OpenURL(LocalizeManager.instance.GetString("PrivacyPolicy"));
    }

    void OnClickSpecifiedCommercial()
    {
        Application.OpenURL(LocalizeManager.instance.GetString("SpecifiedCommercial"));
    }

    /// <summary>
    /// refHelpCanvas must be assigned in the inspector or this throws. The options panel itself is
    /// left open.
    /// </summary>
    void OnHelp()
    {
        refHelpCanvas.gameObject.SetActive(true);
    }
}
