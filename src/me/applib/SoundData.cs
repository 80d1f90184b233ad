/*
 * Holds the audio clips that SoundManager plays, indexed by enum value. BGM values index BGM_Tbl
 * and SE values index SE_Tbl, while ENV_Tbl is indexed by a plain int.
 */
using UnityEngine;

/// <summary>
/// SoundManagerで再生するサウンドデータです
/// </summary>
public class SoundData : UniqueObject<SoundData>
{
    public enum BGM
    {
        SPRING = 0,
        SUMMER,
        AUTUMN,
        WINTER,
        FEVER,
    }

    /// <summary>
    /// Each value is cast to int and used as an SE_Tbl index, so the entries must stay in the same
    /// order as the clips in the table.
    /// </summary>
    public enum SE
    {
        BUTTON_OK = 0,
        BUTTON_CANSEL,
        PAGE,
        GAKI_TAP,
        GAKI_VOICE,
        GAKI_BAD,
        CLEEN,
        NOTICE,
        PAGE_ZUKAN,
        OPEN_LETTER,
        GATYA_TAP,
        GATYA_COIN,
        GATYA_DROP,
        GATYA_GET,
        GATYA_NEW,
        MONEY,
        TELEPHON,
        CAT_TAP,
        CAT_VOICE,
        RAINBOW_GET,
        RAINBOW_USE,
        GACHAx11_WHITEOUT,
        INFOMATION,
        REWARD,
        FACILITY_BUILD,
        BUY,
        INFOMATION2,
        CAT_TAP_A,
        CAT_TAP_B,
        CAT_TAP_C,
        CAT_TAP_D,
        CAT_TAP_E,
    }


    public AudioClip[] BGM_Tbl = new AudioClip[3];
    public AudioClip[] SE_Tbl = new AudioClip[1];
    public AudioClip[] ENV_Tbl = new AudioClip[1];

    protected override void OnAwake()
    {

    }
}
