/*
 * Measures the wall-clock time the app spent away. Save writes DateTime.Now ticks to PlayerPrefs
 * under the object name plus "time". Load reads them back and stores the elapsed seconds, never
 * negative, for GetSleepSec. In debug builds, Time.timeScale is forced to gameSpeed every frame,
 * and elapsed seconds are multiplied by backgroundTime.
 */
using UnityEngine;
using System;


public class TimeManager : UniqueObject<TimeManager>
{
    double sleepSec;

    [SerializeField]
    public BackgroundTime backgroundTime = BackgroundTime.通常;

    [SerializeField]
    public GameSpeed gameSpeed = GameSpeed.通常;


    [System.Serializable]
    public enum BackgroundTime
    {
        通常 = 1,
        バックグラウンドでの１秒を１分 = 60,
        バックグラウンドでの１秒を１時間 = 60 * 60,
        バックグラウンドでの１秒を１日 = 60 * 60 * 24,
    }

    [System.Serializable]
    public enum GameSpeed
    {
        通常             = 1,
        ゲーム中の１秒を5秒     = 5,
        ゲーム中の１秒を10秒    = 10,
        ゲーム中の１秒を30秒    = 30,
        ゲーム中の１秒を60秒    = 60,
        ゲーム中の１秒を90秒    = 90,
    }

    protected override void OnAwake()
    {
        if (UnityEngine.Debug.isDebugBuild)
            Time.timeScale = (float)this.gameSpeed;
    }

    void Start()
    {
        if (UnityEngine.Debug.isDebugBuild)
            Time.timeScale = (float)this.gameSpeed;
    }

    void Update()
    {
        if (UnityEngine.Debug.isDebugBuild)
            Time.timeScale = (float)this.gameSpeed;
    }

    public long GetNowTime()
    {
        return System.DateTime.Now.Ticks;
	}

    public double GetElapseSec(long from)
	{

        // Ticks are 100 ns, so a difference of 30,000,000 gives 3 seconds; with backgroundTime 60
        // in a debug build this returns 180.
        double wk = (double)(System.DateTime.Now.Ticks - from) / TimeSpan.TicksPerSecond;

        if (UnityEngine.Debug.isDebugBuild)
            return wk * (float)this.backgroundTime;
        else
            return wk;
	}

    public double GetSleepSec()
    {
        return sleepSec;
    }

	public void Save()
	{
        PlayerPrefs.SetString(this.gameObject.name + "time", GetNowTime().ToString());
	}

    public void Load()
    {
        if (PlayerPrefs.HasKey(this.gameObject.name + "time"))
        {
            string str = PlayerPrefs.GetString(this.gameObject.name + "time");
            // Convert.ToInt64 throws if the stored string is not a number.
            long timeValue = System.Convert.ToInt64(str);
            sleepSec = GetElapseSec(timeValue);

            // Clamped so that a clock set backwards yields 0 rather than a negative duration.
            sleepSec = Mathf.Max(0.0f, (float)sleepSec);
        }
    }
}
