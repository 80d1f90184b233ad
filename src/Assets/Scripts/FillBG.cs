/*
 * Scales this object to the screen's pixel width and height once, on Awake.
 */
using UnityEngine;

// UIBGのScaleを指定適正値に代入するコード
// 
// Assets/Scripts/FillBG.cs
public class FillBG : MonoBehaviour
{
	// 起動時に一回だけ
	// UIBGのGameObj要素のScaleの値を書き換える。
	void Awake()
	{
		this.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
	}


}
