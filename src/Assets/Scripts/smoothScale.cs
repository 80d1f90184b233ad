using UnityEngine;
using DG.Tweening;

public class smoothScale : MonoBehaviour {
	public Vector3 goal = new Vector3 (1.1f, 1.1f, 1.1f);
	public float duration = 0.5f;


	// Use this for initialization
	void Start () {
		// A loop count of -1 with Yoyo pulses the scale between the start scale and goal forever.
		transform.DOScale (goal, duration).SetLoops (-1, LoopType.Yoyo);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
