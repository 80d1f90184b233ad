/*
 * Plays a staggered pop-in and pop-out of the children of one season's group object. It fires
 * onChange once the children have popped in and onEnd after the group is hidden again.
 * StartTransition activates the group, SpringTransitionMove schedules DOTween scale and rotation
 * tweens plus two Invoke callbacks, and OffObj_Spring deactivates the group.
 */
using DG.Tweening;
using UnityEngine;

public class SeasonTransitionManager : UniqueObject<SeasonTransitionManager>
{

	public GameObject[] seasonGrpObj;
	public GameObject[] obj_Spring;
	public Vector3[] goalScale_Spring;
	public float time = 4.93f;

	int season;


	public UnityEngine.Events.UnityEvent onChange;
	public UnityEngine.Events.UnityEvent onEnd;



	public enum SEASON_TYPE { SPRING, SUMMER, AUTUMN, WINTER };

	protected override void OnAwake ()
	{
		// Each target is half the child's authored scale, indexed by child order and taken from
		// group 0 only. Any group passed to StartTransition must have no more children than group
		// 0.
		goalScale_Spring = new Vector3[seasonGrpObj [0].transform.childCount];
		int i = 0;
		foreach (Transform child in seasonGrpObj[0].transform) {
			goalScale_Spring [i] = child.gameObject.transform.localScale*0.5f;
			i++;
		}

	}




    /// <summary>
    /// Reports finished only when no season group is active in the hierarchy.
    /// </summary>
    public bool GetIsMoveEnd()
    {
        for (int i = 0; i < seasonGrpObj.Length; ++i)
        {
            if (seasonGrpObj[i].activeInHierarchy)
                return false;
        }

        return true;
    }

    public void StartTransition(int seasonType)
	{
		season = seasonType;
		seasonGrpObj [season].SetActive (true);
		SpringTransitionMove ();
	}

	private void SpringTransitionMove()
	{
		obj_Spring = new GameObject[seasonGrpObj[season].transform.childCount];

		int i = 0;
		float moveTime = 0;

		foreach (Transform child in seasonGrpObj [season].transform) {

			if (obj_Spring [i] == null) {
				obj_Spring [i] = child.gameObject;
			}

			obj_Spring [i].transform.localScale = new Vector3 (0, 0, 1);
			obj_Spring [i].transform.rotation=Quaternion.Euler(0, 0, obj_Spring [i].transform.rotation.eulerAngles.z-120 );
			// With time 4.93 and 5 children, child i starts after 4.93 × 0.18661 / 5 × i ≈ 0.184 ×
			// i seconds. It then scales to its target, down to 0.8 of it and back, while turning
			// 120 degrees.
			obj_Spring [i].transform.DORotate(new Vector3(0, 0, obj_Spring[i].transform.rotation.eulerAngles.z+120), time*0.0811f+time*0.0811f ,RotateMode.FastBeyond360).SetDelay(time*0.18661f/seasonGrpObj[season].transform.childCount*i);

			obj_Spring [i].transform.DOScale (goalScale_Spring[i], time*0.0811f).SetDelay (time*0.18661f/seasonGrpObj[season].transform.childCount*i).SetEase (Ease.Linear);


			obj_Spring [i].transform.DOScale (goalScale_Spring[i]*0.8f, time*0.0608f).SetDelay (time*0.0811f+time*0.18661f/seasonGrpObj[season].transform.childCount*i).SetEase (Ease.Linear);

			obj_Spring [i].transform.DOScale (goalScale_Spring[i], time*0.0304f).SetDelay (time*0.0608f+time*0.0811f+time*0.18661f/seasonGrpObj[season].transform.childCount*i).SetEase (Ease.Linear);

			// After the loop, moveTime belongs to the last child. In the example this is 0.300 +
			// 0.400 + 0.736 ≈ 1.436 seconds, before its final settle tween.
			moveTime = time*0.0608f+time*0.0811f+time*0.18661f/seasonGrpObj[season].transform.childCount*i;


			i++;
		}


		// Invoke takes the method name as a string, so renaming OnChage or OffObj_Spring silently
		// stops the callbacks.
		Invoke("OnChage", moveTime);



		float fcloseTime=0;
		for(int c=obj_Spring.Length-1; c>=0; c--){
			
			obj_Spring [c].transform.DOScale (new Vector3 (0,0,1), time*0.0811f).SetDelay (moveTime+time*0.18661f/seasonGrpObj[season].transform.childCount*c).SetEase (Ease.Linear);

			// Here i equals the child count, so fcloseTime is 1.436 + 0.920 in the example. The
			// group is hidden at 1.436 + 2.356 ≈ 3.79 seconds.
			fcloseTime = moveTime+time*0.18661f/seasonGrpObj[season].transform.childCount*i;
		}

		Invoke("OffObj_Spring", moveTime+fcloseTime);
	}



	// Use this for initialization
	void Start () {
	}

	void OffObj_Spring(){
        seasonGrpObj [season].SetActive (false);


		for (int c = obj_Spring.Length - 1; c >= 0; c--) {
			obj_Spring[c] = null;
		}

		if (onEnd!=null){

			onEnd.Invoke();

		}


	}

	void OnChage(){

		if (onChange!=null){

			onChange.Invoke();
		}

	}


	// Update is called once per frame
	void Update () {
	}
}
