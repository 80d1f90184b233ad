/*
 * Flips refScrollView's active state on each OnToggle call, showing the debug menu when hidden and
 * hiding it when shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// デバッグメニューのスクロールビューを表示したり非表示にする
/// </summary>
public class DebugMenuOnOff : MonoBehaviour
{
    public GameObject refScrollView; // メニュー開閉する対象

    public void OnToggle()
    {
        if (refScrollView.activeSelf == false)
        {
            this.refScrollView.SetActive(true);
        }
        else
        {
            this.refScrollView.SetActive(false);
        }
    }
}
