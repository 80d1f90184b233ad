/*
 * Rocks the object around its Z axis along a sine wave whose amplitude fades each frame, with a
 * swing speed set by myNumber.
 */
using UnityEngine;


public class LightObj : MonoBehaviour
{
    void Start ()
	{
		Init();
	}

	public void Init()
	{
		//揺れ力
		lightSwingPower = 6.0f - myNumber * 0.4f;
		//揺れ幅
		lightSwingRange = 20.0f;

		swingTime = 0;
	}
	
	void Update ()
	{

		transform.rotation = Quaternion.Euler( 0, 0, Mathf.Sin( lightSwingPower * swingTime ) * lightSwingRange );
		swingTime += Time.deltaTime;
		// Each frame removes about 0.99 × deltaTime of the current range, so the swing dies out
		// roughly exponentially.
		lightSwingRange -= lightSwingRange * 0.99f * Time.deltaTime;
	}

	private float swingTime;				//経過した時間
	private float lightSwingRange = 700;	//揺れ幅
	private float lightSwingPower = 15;    //揺れ力
	public int myNumber;


}
