/*
 * Shows the fever overlay while GameManager is in a fever mode: two lights alternate every half
 * second and a radial gauge tracks the fever time rate. OnEnable picks the background and captions
 * for NORMAL mode versus other modes. Update hides the overlay's parent and re-shows the ad icon
 * once fever ends.
 */
using UnityEngine;

using UnityEngine.UI;

public class feverViewObserver : MonoBehaviour {

	//ライトの数
	public const int LIGHTMAX = 2;

	//ライトの左右
	int lightSide;

	//左右ライトの間隔
	const float LIGHTANIMCHANGETIME = 0.5f;
	//左右ライトの時間
	float lightAnimTime;

	public Image refGauge;

	public GameObject[] refLightObject = new GameObject[LIGHTMAX];

	public GameObject[] refFeverBG = new GameObject[2];

	public GameObject[] text = new GameObject[3];

	public GameObject AdIcon;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

		if (UniqueObject<GameManager>.instance.feverMode == GameManager.FEVERMODE.NONE)
		{
			// Deactivating the parent also disables this object, so Update stops until the overlay
			// is enabled again.
			transform.parent.gameObject.SetActive(false);
			if(!AdIcon.activeSelf)
			{
				AdIcon.SetActive(true);
			}
			return;
		}

		//左右ライトの切り替え
		lightAnimTime += Time.deltaTime;
		if (lightAnimTime >= LIGHTANIMCHANGETIME)
		{
			// The timer resets to zero instead of subtracting the interval, so any overshoot is
			// dropped; lightSide flips between 0 and 1.
			lightAnimTime = 0f;
			switch (lightSide)
			{
				case 0:
					refLightObject[0].SetActive(false);
					refLightObject[1].SetActive(true);
					lightSide = 1;
					break;

				case 1:
					refLightObject[0].SetActive(true);
					refLightObject[1].SetActive(false);
					lightSide = 0;
					break;
			}
		}

		refGauge.fillAmount = UniqueObject<GameManager>.instance.GetFeverTimeRate();
	}

	private void OnEnable()
	{
		//fill設定
		refGauge.type = Image.Type.Filled;
		refGauge.fillMethod = Image.FillMethod.Radial360;
		// The gauge fills clockwise from the top and starts empty each time the overlay appears.
		refGauge.fillOrigin = (int)Image.Origin360.Top;
		refGauge.fillAmount = 0f;

		//ライト設定
		lightSide = 0;

		if (UniqueObject<GameManager>.instance.feverMode == GameManager.FEVERMODE.NORMAL)
		{
			refFeverBG[0].SetActive(true);
			refFeverBG[1].SetActive(false);

			text[0].SetActive(true);
			text[1].SetActive(false);
			text[2].SetActive(false);
		}
		else
		{
			// Modes other than NORMAL hide the ad icon, which Update restores when fever ends.
			AdIcon.SetActive(false);
			refFeverBG[0].SetActive(false);
			refFeverBG[1].SetActive(true);

			text[0].SetActive(false);
			text[1].SetActive(true);
			text[2].SetActive(true);
		}
	}
}
