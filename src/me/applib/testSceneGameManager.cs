/*
 * Saves TimeManager's timestamp when the app pauses or quits. On resume it loads the timestamp,
 * shows the seconds spent in the background in "sleepSecText", then sends Load to ExecManager.
 */
using UnityEngine;

public class testSceneGameManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	}

    void OnApplicationQuit()
    {
        GameObject.Find("TimeManager").SendMessage("Save");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            // GameObject.Find returns null for a missing name, so each of these objects must exist
            // in the scene.
            GameObject.Find("TimeManager").SendMessage("Load");
            GameObject.Find("sleepSecText").GetComponent<UnityEngine.UI.Text>().text = "バックグラウンドにいた秒数 : " + GameObject.Find("TimeManager").GetComponent<TimeManager>().GetSleepSec().ToString();
            GameObject.Find("ExecManager").SendMessage("Load");

        }

        if (pauseStatus)
        {
            GameObject.Find("TimeManager").SendMessage("Save");
        }
    }
}
