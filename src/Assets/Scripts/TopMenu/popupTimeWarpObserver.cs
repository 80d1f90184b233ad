/*
 * Month picker that lets the player spend a rainbow ball to jump to a chosen month. Each enable
 * rebuilds the twelve month entries, marks the current month, clears any selection and enables the
 * use button only when balls remain. Tapping a month highlights it. The use button spends a ball,
 * warps seasonManager and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class popupTimeWarpObserver : menuViewObserver
{
    public GameObject[] refNow=new GameObject[12];

    private GameObject[] monthNowList=new GameObject[12];
    private GameObject[] monthSelectList=new GameObject[12];

    private int selectedMonth=-1;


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

        for (int i=0; i<12; i++){

			// Builds the suffix for index i, so 0 gives 01 and 11 gives 12, matching the child
			// names.
			string monthfix = (i+1).ToString("D2");

			Transform obj = transform.parent.Find("DocumentRoot/SECTION_"+monthfix+"/IMAGE_now"+monthfix);
			monthNowList[i] = obj.gameObject;
            obj.gameObject.SetActive(false);

            if (i==seasonManager.instance.month){
                obj.gameObject.SetActive(true);
            }

            obj = transform.parent.Find("DocumentRoot/SECTION_"+monthfix+"/SECTION_select"+monthfix);
            monthSelectList[i] = obj.gameObject;
            obj.gameObject.SetActive(false);



			obj = transform.parent.Find("DocumentRoot/SECTION_"+monthfix+"/BUTTON_"+monthfix);

            obj.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            // A fresh copy is captured on each iteration because the for-loop variable is shared,
            // and every lambda would otherwise see 12.
            int index = i;
            obj.gameObject.GetComponent<Button>().onClick.AddListener(() => { OnClick(index); });
        }
        selectedMonth = -1;




        initButton("BUTTON_use", OnClickUseButton);

        if (rainbowManager.instance.GetRainbowBallCount() == 0)
        {
            disactiveButton("BUTTON_use");
        }
        else
        {
            activeButton("BUTTON_use");
        }

        isInitialized = true;
    }
    protected new void OnDisable()
    {
        base.OnDisable();
    }

    public void OnClick(int index){

        SoundManager.instance.PlaySE(SoundData.SE.BUTTON_OK);


		// -1 means nothing is selected; only the previous highlight is turned off.
		if( selectedMonth != -1){
        	monthSelectList[selectedMonth].SetActive(false);
		}

		selectedMonth = index;

        monthSelectList[index].SetActive(true);
    }

    public void OnClickUseButton()
    {


        if (selectedMonth != -1)
        {

            // Both a selection and a ball are required; otherwise the tap does nothing and the
            // popup stays open.
            if (rainbowManager.instance.HasRainbowBall())
            {
                rainbowManager.instance.UseRainbowBall();

                SoundManager.instance.PlaySE(SoundData.SE.BUTTON_OK);

                seasonManager.instance.WarpMonth(selectedMonth);

                // The rainbow canvas is looked up by name at tap time and hidden along with this
                // popup.
                GameObject canvas_rainbow = GameObject.Find("Canvas-rainbowBall");
                canvas_rainbow.gameObject.SetActive(false);

                transform.parent.gameObject.SetActive(false);
            }
        }
    }
}
