using UnityEngine;

public class soundDebugMenu : MonoBehaviour {
	public GameObject	refSoundDebugMenu;
	bool	isActive;

	// Use this for initialization
	void Start () {
		// GameObject.Find returns only active objects, so isActive starts true only when the menu
		// is already shown.
		if (GameObject.Find("Canvas-Debug/SoundVolumeDebugMenu")) isActive = true;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void OnClick()
	{
		if (isActive)
		{
			refSoundDebugMenu.SetActive(false);
			isActive = false;
		}
		else
		{
			refSoundDebugMenu.SetActive(true);
			isActive = true;
		}
	}
}
