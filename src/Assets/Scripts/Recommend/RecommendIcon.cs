using UnityEngine;

public class RecommendIcon : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}

    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Sends the tap event through TalkingDataGA and writes a debug log line.
    /// </summary>
    public void Tap()
    {
        TalkingDataGA.DoCallTap();
        Debug.Log("-----------------aaaaaaaaaaa");
    }


}
