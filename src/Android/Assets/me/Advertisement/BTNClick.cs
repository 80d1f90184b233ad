/*
 * Clicking calls the Java method "showrelax" on the current Android activity through Unity's JNI
 * bridge; the using blocks release both Java references afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BTNClick : MonoBehaviour {
    public UnityEngine.UI.Button btn;

    // Use this for initialization
    void Start () {
	
	}

    public void OnClick()
    {
        // AndroidJavaClassでUnityPlayerクラスを指定
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // staticフィールドのcurrentActivityからAndroidJavaObjectを取得
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("showrelax");
            }
        }
    }
}
