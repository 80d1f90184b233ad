using DG.Tweening;
using UnityEngine;

public class init : MonoBehaviour
{
    // Use this for initialization
    void Awake () {
        // Set in Awake so it applies before any Start runs.
        ApplicationChrome.navigationBarState = ApplicationChrome.States.Visible;

    }
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
   	}
}
