using UnityEngine;

public class secNeedle : MonoBehaviour {

    public float sec;

	// Use this for initialization
	void Start () {
        sec = 0;
	}

    // Update is called once per frame
    void Update () {
        sec += Time.deltaTime;
        // Turns 6 degrees per second clockwise around z, so one full turn takes a minute, like a
        // second hand.
        transform.Rotate(new Vector3(0, 0, -1), 1 * 6 * Time.deltaTime);
        if (sec > 360)
            sec -= 360;
	}
}
