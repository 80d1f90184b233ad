using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// デバッグ用 ---ポップアップ＆メニューのオープン数を表示---
/// </summary>
public class debugMenuCount : MonoBehaviour
{

    public Text text;

    // Use this for initialization
    void Awake()
    {
        // Outside debug builds the object disables itself in Awake, so Update never reads
        // menuStatusManager.
        if (!Debug.isDebugBuild)
        {
            this.gameObject.SetActive(false);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        this.text.text = "POP : " + menuStatusManager.instance.popupOpenCount.ToString() +
            " MENU : " + menuStatusManager.instance.menuOpenCount.ToString();
    }
}
