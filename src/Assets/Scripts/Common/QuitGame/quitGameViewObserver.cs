/*
 * Wires the back and quit buttons of a confirmation dialog each time it is enabled. Back hides the
 * dialog's parent object and quit ends the application. Buttons are found by path under the
 * parent's DocumentRoot, so renaming those children breaks the lookup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class quitGameViewObserver : MonoBehaviour
{
    // Use this for initialization
	void Start ()
	{
	
	}

    // Update is called once per frame
	void Update ()
	{
	
	}

    protected void OnEnable()
    {
        initButton("BUTTON_back", Back);
        initButton("BUTTON_quitGame", QuitGame);

        GameObject btn_default = transform.parent.Find("DocumentRoot/BUTTON_quitGame/btn_gray").gameObject;
        btn_default.gameObject.transform.localScale = new Vector3(-1, 1, 1);

    }

    void Back()
    {
        transform.parent.gameObject.SetActive(false);
    }

    void QuitGame()
    {
        Application.Quit();
    }


    protected void initButton(string buttonName, UnityAction call)
    {
        GameObject button = transform.parent.Find("DocumentRoot/" + buttonName).gameObject;
        // Listeners are cleared first so that repeated enables don't stack duplicate handlers.
        button.GetComponent<Button>().onClick.RemoveAllListeners();
        button.GetComponent<Button>().onClick.AddListener(call);
    }
}
