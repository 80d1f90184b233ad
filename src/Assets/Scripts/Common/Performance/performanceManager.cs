using UnityEngine;

public class performanceManager : MonoBehaviour
{

	public float killTime=1.5f;
    public int FPS=60;

    void Update()
    {
		// Counts down killTime seconds first, then applies the frame-rate settings once and
		// removes this object.
		if( killTime > 0){
        	killTime -= Time.deltaTime;
		}
		else{
            //VSyncCount have priority to target framerate, so turn off it first.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = FPS;

			Destroy( gameObject );
		}
    }
}
