using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class screenShotViewObserver : menuViewObserver
{


    // Use this for initialization
    protected new void Awake ()
	{
        base.Awake();	
	}


	// Use this for initialization
	protected new void Start ()
	{
		base.Start();
	}
	
	// Update is called once per frame
	protected new void Update ()
	{
		base.Update();
	}

    protected new void OnEnable()
    {
        base.OnEnable();


        // Share is wired once. isInitialized stays true across later enables.
        if (!isInitialized)
        {
            initButton("BUTTON_share", OnClick);

        }

        isInitialized = true;

    }

    protected new void OnDisable()
    {
        base.OnDisable();
    }

    void OnClick()
    {
        // Posting is handed off to SnsManager, and this view stays open.
        SnsManager.instance.DoPost();
    }

}
