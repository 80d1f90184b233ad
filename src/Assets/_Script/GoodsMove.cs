/*
 * Plays a one-shot collect animation for a goods icon: three shrinking bounces, first with a
 * wobble and then a spin, then a curved flight to a goal object while shrinking, then a
 * grow-and-fade after which the object destroys itself. Start chains every step through DOTween
 * OnComplete callbacks and fills the five-point path array, using CalcBezierControllPos for its
 * two random bend points.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GoodsMove : MonoBehaviour {

	/// <summary>
	/// Radius of the circle on which CalcBezierControllPos places each random bend point.
	/// </summary>
	static readonly float _bezierControllDistance = 250f;
	public Image image;

	public string goalObjectName;
	private GameObject goalObject;
	/// <summary>
	/// Flight path points: start, bend near start, bend near goal, goal with up to 100 units of
	/// jitter, goal.
	/// </summary>
	private Vector3[] _bezierControllPos = new Vector3[]{
		Vector3.zero,
		Vector3.zero,
		Vector3.zero,
		Vector3.zero,
		Vector3.zero,
	};
	
	void Start () {
		// goalObjectName must name an active object when Start runs, since the result is
		// dereferenced at once.
		goalObject = GameObject.Find(goalObjectName).gameObject;

		transform.position = new Vector3(transform.position.x,transform.position.y,0);
		float speedTime = 1;
		int jumpPower = 300;
		transform.rotation = Quaternion.Euler(0f,0f,-8f);
		Tween tween = transform.DOPunchRotation(new Vector3(0f,0f,16f),0.18f,0,1f).SetEase(Ease.Linear).SetLoops(6);
		// jumpPower is captured by the callbacks and cut by 20 percent before each later bounce,
		// giving heights 300, 240 and 192 with durations 1, 1.1 and 1.2 seconds.
		transform.DOJump(transform.position + new Vector3(0,-10f,0), jumpPower, 1, speedTime, false).SetEase(Ease.Linear).OnComplete (() => {
			float randomPos = Random.Range (50f, 80f);
			if (Random.Range (0f, 100f) < 50f) {
				randomPos *= -1;
			}
			jumpPower = (int)((float)jumpPower * 0.8f);
			float randomPos2 = Random.Range (50f, 80f);
			if (Random.Range (0f, 100f) < 50f) {
				randomPos2 *= -1;
			}
			tween.Kill(false);
			transform.rotation = Quaternion.identity;
			Tween tw = transform.DOLocalRotate (new Vector3 (0f, 360f, 0f), 0.4f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(100);
			
			// Each random offset is 50 to 80 units with its own sign, so the sum lands 100 to 160
			// units either way or within 30 of zero, e.g. 60 + -70 = -10.
			transform.DOJump (transform.position + new Vector3 (randomPos+randomPos2, -20, 0), jumpPower, 1, speedTime + 0.1f, false).SetEase(Ease.Linear).OnComplete (() => {
				jumpPower = (int)((float)jumpPower * 0.8f);
				
				transform.DOJump (transform.position + new Vector3 (randomPos+randomPos2+Random.Range(-50f,50f), -20, 0), jumpPower, 1, speedTime + 0.2f, false).SetEase(Ease.Linear).OnComplete (() => {
					tw.Kill(false);
					transform.rotation = Quaternion.identity;
					
					_bezierControllPos[0] = transform.position;
					_bezierControllPos[1] = CalcBezierControllPos(transform.position);
					_bezierControllPos[2] = CalcBezierControllPos(goalObject.gameObject.transform.position);
					
					_bezierControllPos[3] = goalObject.gameObject.transform.position + new Vector3(Random.Range(-100f,100f),Random.Range(-100f,100f),0);
					_bezierControllPos[4] = goalObject.gameObject.transform.position;
					
					
					transform.DOScale(new Vector3(0.5f,0.5f,0.5f),1).SetEase(Ease.InCirc);
					transform.DOPath(_bezierControllPos, 1f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InOutCirc).OnComplete (() => {
						
						transform.DOScale(new Vector3(2f,2f,2f),0.5f).SetEase(Ease.Linear);
						
						DG.Tweening.DOTween.ToAlpha(() => image.color, color => image.color = color, 0f, 0.5f).SetEase(Ease.Linear).OnComplete(() => {
							Destroy(gameObject);
						});
					});
				}
				);
			}
			);
		}
		);
	}
	
	public Vector3 CalcBezierControllPos(Vector3 aBasePos)
	{
		// The angle is uniform over a full turn, e.g. PI/2 gives the base plus (0, 250, 0).
		float randomAngle = Random.Range(0f,Mathf.PI*2f);
		Vector3 bezierControllPos = new Vector3(_bezierControllDistance * Mathf.Cos(randomAngle),_bezierControllDistance * Mathf.Sin(randomAngle),0);
		
		return aBasePos + bezierControllPos;
	}

	void Update () {
	
	}

	public void SetGoodsImage(int goodsID){
		// Goods ID 0 requests sprite 1. The sprite is set on this object's Image component.
		gameObject.GetComponent<Image>().sprite = goodsManager.instance.GetSprite(goodsID+1);
	}

}
