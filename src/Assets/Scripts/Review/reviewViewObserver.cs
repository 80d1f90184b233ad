/*
 * Review prompt panel. OK opens the localized app address, marks GameManager.isReview and closes;
 * Later only closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class reviewViewObserver : menuViewObserver
{
    public GameObject refButtonImage;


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


        // The buttons are wired once, but the image mirroring below runs on every enable.
        if (!isInitialized)
        {
            initButton("BUTTON_ok", OnClickOK);
            initButton("BUTTON_later", OnClickLater);

        }

        // A negative x scale flips refButtonImage horizontally.
        refButtonImage.transform.localScale = new Vector3(-1, 1, 1);

        isInitialized = true;

    }

    protected new void OnDisable()
    {
        base.OnDisable();
    }


    void OnClickOK()
    {
        Application.OpenURL(LocalizeManager.instance.GetString("AppURL"));
        // isReview is set right after opening the address, whether or not a review is actually
        // written.
        GameManager.instance.isReview = true;

        OnCLickCloseButton();

    }
    void OnClickLater()
    {
        OnCLickCloseButton();
    }

}
