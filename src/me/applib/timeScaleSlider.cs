using UnityEngine;

public class timeScaleSlider : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnChange()
    {
        // The slider value becomes Time.timeScale directly. In debug builds TimeManager overwrites
        // it on its next Update.
        Time.timeScale = GetComponent<UnityEngine.UI.Slider>().value;
    }
}
