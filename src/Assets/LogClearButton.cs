/*
 * Empties the assigned UI Text, so it can serve as a log-clear button handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogClearButton : MonoBehaviour
{
    public Text textUI;

    public void ClearLog()
    {
        textUI.text = string.Empty;
    }
}
