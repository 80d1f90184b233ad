using UnityEngine;


public class FillBG_Camera : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		Camera cam = this.gameObject.GetComponent<Camera>();
		// Half the screen height makes one world unit one pixel; a 1080-pixel-tall screen gives a
		// size of 540.
		cam.orthographicSize = Screen.height / 2.0f;
	}
}
