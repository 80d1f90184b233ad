/*
 * Before the first scene loads, turns off all Unity logging in non-debug builds; debug builds keep
 * logging.
 */
using UnityEngine;

public class DebugLogSetting : MonoBehaviour
{

    #region メソッド群

    [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void Init()
    {
        if (!UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.unityLogger.logEnabled = false;
        }
    }

    #endregion
}
