/*
 * Counts game time in seconds against one chosen entry of a parameter table and raises events on a
 * fixed beat. InitParam and SetParam fill the table in days, hours, minutes and seconds. Init
 * picks an entry, converts it to seconds in nowParam and resets the counters. While the manager is
 * active, Update feeds frame time to Advance, which invokes exec every execSpan seconds and
 * execEnd once a non-looping duration runs out. Save and Load keep nowParam in PlayerPrefs, and
 * Load replays the time away through execFromLoad instead of exec.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class ExecManager : MonoBehaviour
{
    [Serializable]
    public struct TIME
    {
        public int Day;
        public int Hour;
        public int Min;
        public float Sec;
    }

    [Serializable]
    public struct PARAM
    {
        public TIME duration;
        public TIME execSpan;
        public bool loop;
    }

    [Serializable]
    public class NOW_PARAM
    {
        /// <summary>
        /// A value of -1 means no entry is running: Advance does nothing and ChangeExecSpan is
        /// ignored.
        /// </summary>
        public int index = -1;
        public bool loop;
        public float duration;
        public float execSpan;
        /// <summary>
        /// time counts seconds since the last exec and elapsedTime counts seconds into the
        /// duration; totalTime keeps the duration set by Init, for GetStartDuration.
        /// </summary>
        public float time;
        public float elapsedTime;
        public float totalTime;
    }

    public PARAM[] param = new PARAM[0];
    public NOW_PARAM nowParam = new NOW_PARAM();

    public UnityEvent exec = new UnityEvent();
    public UnityEvent execFromLoad = new UnityEvent();
    public UnityEvent execEnd = new UnityEvent();

    /// <summary>
    /// This flag gates only Update; the catch-up in Load runs even while the manager is inactive.
    /// </summary>
    bool isActive = true;

    void Update()
    {
        if (isActive)
        {
            Advance(Time.deltaTime, exec);
        }
    }

    /// <summary>
    /// Replaces the whole table and drops earlier entries; nowParam is left as it is.
    /// </summary>
    public void InitParam(int count)
    {
        param = new PARAM[count];
    }

    /// <summary>
    /// index must be below the count given to InitParam, or the array access throws.
    /// </summary>
    public void SetParam(int index, TIME duration, TIME execSpan, bool loop)
    {
        param[index].duration = duration;
        param[index].execSpan = execSpan;
        param[index].loop = loop;
    }

    public void Init(int index, bool loop)
    {
        nowParam.index = index;
        nowParam.loop = loop;
        nowParam.duration = ToSec(param[index].duration);
        nowParam.execSpan = ToSec(param[index].execSpan);
        nowParam.time = 0;
        nowParam.elapsedTime = 0;
        nowParam.totalTime = nowParam.duration;
    }

    /// <summary>
    /// Scales the table's span, not the current one, so repeated calls do not compound, and time is
    /// clamped to the new span. A span of 180 s at rate 0.5 becomes 90; a time of 120 is cut to 90,
    /// so the next Advance fires exec at once. Rate 0 makes the span 0 and stops all firing.
    /// </summary>
    public void ChangeExecSpan(float rate)
    {
        if (nowParam.index >= 0)
        {
            nowParam.execSpan = ToSec(param[nowParam.index].execSpan) * rate;
            nowParam.time = Mathf.Min(nowParam.time, nowParam.execSpan);
        }
    }

    /// <summary>
    /// Returns the full duration set by Init or Load, not the time left.
    /// </summary>
    public float GetStartDuration()
    {
        return nowParam.totalTime;
    }

    public void SetActive(bool active)
    {
        isActive = active;
    }

    //時間を進めて、区切りごとにイベントを呼ぶ
    void Advance(float sec, UnityEvent ev)
    {
        // With a zero span or duration every step would be zero long and sec would never shrink;
        // this guard keeps the loop from spinning.
        while (nowParam.index >= 0 && nowParam.execSpan > 0 && nowParam.duration > 0 && sec > 0)
        {
            float toExec = nowParam.execSpan - nowParam.time;
            float toEnd = nowParam.duration - nowParam.elapsedTime;
            float step = Mathf.Min(sec, Mathf.Min(toExec, toEnd));
            sec -= step;

            if (step >= toExec)
            {
                nowParam.time = 0;
            }
            else
            {
                nowParam.time += step;
            }

            if (step >= toEnd)
            {
                nowParam.elapsedTime = nowParam.loop ? 0 : nowParam.duration;
            }
            else
            {
                nowParam.elapsedTime += step;
            }

            if (step >= toExec)
            {
                ev.Invoke();
            }

            if (step >= toEnd && !nowParam.loop)
            {
                nowParam.index = -1;
                nowParam.time = 0;
                execEnd.Invoke();
            }
        }
    }

    /// <summary>
    /// Day 1, Hour 2, Min 3, Sec 4 gives ((24 + 2) * 60 + 3) * 60 + 4 = 93784 seconds.
    /// </summary>
    static float ToSec(TIME t)
    {
        return ((t.Day * 24 + t.Hour) * 60 + t.Min) * 60 + t.Sec;
    }

    public void Save()
    {
        // The keys carry the object's name, so an object named seasonManager writes
        // seasonManagerExecIndex and so on, and objects that share a name share keys.
        string key = gameObject.name + "Exec";
        PlayerPrefs.SetInt(key + "Index", nowParam.index);
        PlayerPrefs.SetString(key + "Loop", nowParam.loop.ToString());
        PlayerPrefs.SetFloat(key + "Duration", nowParam.duration);
        PlayerPrefs.SetFloat(key + "Span", nowParam.execSpan);
        PlayerPrefs.SetFloat(key + "Time", nowParam.time);
        PlayerPrefs.SetFloat(key + "Elapsed", nowParam.elapsedTime);
        PlayerPrefs.SetFloat(key + "Total", nowParam.totalTime);
    }

    public void Load()
    {
        string key = gameObject.name + "Exec";
        // Without a saved index the current nowParam stays; the catch-up below runs either way.
        if (PlayerPrefs.HasKey(key + "Index"))
        {
            nowParam.index = PlayerPrefs.GetInt(key + "Index");
            nowParam.loop = bool.Parse(PlayerPrefs.GetString(key + "Loop"));
            nowParam.duration = PlayerPrefs.GetFloat(key + "Duration");
            nowParam.execSpan = PlayerPrefs.GetFloat(key + "Span");
            nowParam.time = PlayerPrefs.GetFloat(key + "Time");
            nowParam.elapsedTime = PlayerPrefs.GetFloat(key + "Elapsed");
            nowParam.totalTime = PlayerPrefs.GetFloat(key + "Total");
        }

        //いなかった間の時間を進める
        Advance((float)UniqueObject<TimeManager>.instance.GetSleepSec(), execFromLoad);
    }
}
