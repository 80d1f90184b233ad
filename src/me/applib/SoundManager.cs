/*
 * Plays music, effects and ambient sounds through AudioSources assigned in the inspector. Music
 * uses two sources: ChangeBGM starts the new clip on the idle one, and Update crossfades until it
 * reaches full volume, then stops the old source and swaps currentBGMIndex. Effects rotate through
 * a pool of eight sources and ambient sounds through three. One extra source plays effects that
 * can be stopped. canPlayBGM gates music, ambient sounds and the crossfade; canPlaySE gates
 * effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : UniqueObject<SoundManager>
{
    public bool canPlaySE = true;
    public AudioSource[] sourceEnv = new AudioSource[ENV_MAX];
    /// <summary>
    /// Next ambient source to use; wraps to 0 at ENV_MAX.
    /// </summary>
    private int nowENV_Index = 0;
    const int ENV_MAX = 3;

    public bool canPlayBGM = true;
    public AudioSource[] sourceBGM = new AudioSource[2];
    private int currentBGMIndex = 0;

    /// <summary>
    /// Enum value of the last requested music, or -1 before any request; ChangeBGM uses it to
    /// ignore repeats.
    /// </summary>
    private int nowBGM = -1;
    private int nowSE_Index = 0;
    const int SE_MAX = 8;
    public AudioSource[] sourceSE = new AudioSource[SE_MAX];
    public AudioSource specialSE;

    bool isBGMChange = false;
    float fadeOutTimeMax = 5f;
    float fadeInTimeMax = 5f;
    float fadeOutTime = 0f;
    float fadeInTime = 0f;

    protected override void OnAwake()
    {

    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // While music is off the crossfade is frozen and resumes where it stopped.
        if (!canPlayBGM)
            return;
        if (isBGMChange)
        {
            fadeOutTime += Time.deltaTime;
            fadeInTime += Time.deltaTime;
            int changeBGMIndex = 0;
            if (currentBGMIndex == 0){
                changeBGMIndex = 1;
            }


            // Example with duration 15: after 7.5 seconds the old source is at 0.5 and the new one
            // at 0.5; at 15 seconds the new one reaches 1 and the swap below happens.
            sourceBGM[currentBGMIndex].volume = 1f - (fadeOutTime / fadeOutTimeMax);
            sourceBGM[changeBGMIndex].volume = fadeInTime / fadeInTimeMax;

            if (sourceBGM[changeBGMIndex].volume >= 1f)
            {
                isBGMChange = false;
                sourceBGM[currentBGMIndex].Stop();
                currentBGMIndex = changeBGMIndex;
            }
        }
    }

    /// <summary>
    /// Cancels a running crossfade by stopping the incoming source; the current source keeps
    /// playing at whatever volume it had reached.
    /// </summary>
    void ResetChangeBGM()
    {
        if (isBGMChange)
        {
            isBGMChange = false;

            int changeBGMIndex = 0;
            if (currentBGMIndex == 0)
            {
                changeBGMIndex = 1;
            }
            sourceBGM[changeBGMIndex].Stop();
        }
    }

    public void ChangeBGMTest()
    {
    }

    public void ChangeBGM(SoundData.BGM nextBGM, float duration = 15f, bool isLoop = true)
    {
        if (!canPlayBGM)
            return;
        // Requesting the music already playing or fading in does nothing, even with a different
        // duration.
        if (nowBGM == (int)nextBGM)
            return;
        nowBGM = (int)nextBGM;
        isBGMChange = true;
        fadeOutTime = 0f;
        fadeInTime = 0f;
        fadeOutTimeMax = duration;
        fadeInTimeMax = duration;

        int changeBGMIndex = 0;
        if (currentBGMIndex == 0)
        {
            changeBGMIndex = 1;
        }
        sourceBGM[changeBGMIndex].loop = isLoop;
        sourceBGM[changeBGMIndex].clip = SoundData.instance.BGM_Tbl[(int)nextBGM];
        sourceBGM[changeBGMIndex].volume = 0f;
        sourceBGM[changeBGMIndex].Play();
    }

    /// <summary>
    /// 効果音鳴らす
    /// </summary>
    public void PlaySE(SoundData.SE seIndex)
    {
        if (!canPlaySE)
            return;
        // Rotates through the pool so consecutive effects start on different sources; the index
        // wraps to 0 after SE_MAX (8).
        sourceSE[nowSE_Index].PlayOneShot(SoundData.instance.SE_Tbl[(int)seIndex]);
        nowSE_Index++;
        if (nowSE_Index >= SE_MAX)
        {
            nowSE_Index = 0;
        }
    }

    public void PlaySpecialSE(SoundData.SE seIndex)
    {
        if (!canPlaySE)
            return;
        specialSE.PlayOneShot(SoundData.instance.SE_Tbl[(int)seIndex]);
    }

    public void PlayENV(int envIndex)
    {
        if (!canPlayBGM)
            return;
        // envIndex is used directly as an ENV_Tbl index, so it must be within that table.
        sourceEnv[nowENV_Index].PlayOneShot(SoundData.instance.ENV_Tbl[envIndex]);
        nowENV_Index++;
        if (nowENV_Index >= ENV_MAX)
        {
            nowENV_Index = 0;
        }
    }

    public void StopSpecialSE()
    {
        specialSE.Stop();
    }

	/// <summary>
	/// 効果音をオフにする
	/// </summary>
	public void OffSE()
	{
		canPlaySE = false;
	}

	/// <summary>
	/// 効果音をオンにする
	/// </summary>
	public void OnSE()
	{
		canPlaySE = true;
	}

    /// <summary>
    /// 効果音の再生モードを設定する
    /// </summary>
    public void SetSEMode(bool mode)
    {
        canPlaySE = mode;
    }

    /// <summary>
    /// BGMを鳴らす
    /// </summary>
    public void PlayBGM(SoundData.BGM bgmIndex,bool isLoop = true)
    {
        // nowBGM and the clip are updated even while music is off, so OnBGM or SetBGMMode(true)
        // later starts this clip.
        nowBGM = (int)bgmIndex;

		ResetChangeBGM();
        sourceBGM[currentBGMIndex].loop = isLoop;
        sourceBGM[currentBGMIndex].clip = SoundData.instance.BGM_Tbl[(int)bgmIndex];
        if (!canPlayBGM)
            return;
        sourceBGM[currentBGMIndex].volume = 1f;
        sourceBGM[currentBGMIndex].Play();
    }

    /// <summary>
    /// BGMを鳴らすストップする(ストップするだけです
    /// </summary>
    public void OffBGM()
    {
        canPlayBGM = false;
        ResetChangeBGM();
        sourceBGM[currentBGMIndex].Stop();
    }

    /// <summary>
    /// BGMを鳴らす(現在のものを再開
    /// </summary>
    public void OnBGM()
    {
        canPlayBGM = true;
        ResetChangeBGM();
        sourceBGM[currentBGMIndex].Play();
    }

    /// <summary>
    /// BGMの再生モードを設定する
    /// </summary>
    public void SetBGMMode(bool mode)
    {
        canPlayBGM = mode;
        ResetChangeBGM();
        if (canPlayBGM)
        {
            sourceBGM[currentBGMIndex].Play();
        }
        if(!canPlayBGM)
        {
            sourceBGM[currentBGMIndex].Stop();
        }
    }
}
