/*
 * Singleton that adds a LightObj to a given object on the first call and restarts the existing
 * swing on later calls.
 */
using UnityEngine;

public class LightControlManager : UniqueObject<LightControlManager>
{
	//振りの力
	public enum SHAKE_POWER
	{
		WEAK = 0,
		SLIGHTLY_WEAK,
		BASE,
		SLIGHTLY_STRONG,
		STRONG,
	}
	public int[] shakePower;

	//振りの時間
	public float[] shakeDuration;

	//振りのやり直し回数
	public int[] shakeCount;

	protected override void OnAwake()
	{

	}

	public void SetMove(GameObject obj, int index)
	{
		// The index is applied only when the component is added; later calls keep the old myNumber
		// and just rerun Init.
		if(obj.GetComponent<LightObj>() == null)
		{
			var lightObj = obj.AddComponent<LightObj>();
			lightObj.myNumber = index;
		}
		else
		{
			obj.GetComponent<LightObj>().Init();
		}
	}
}
