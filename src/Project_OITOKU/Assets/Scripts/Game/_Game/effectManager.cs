using DG.Tweening;
using UnityEngine;

/// <summary>
/// エフェクト管理
/// </summary>
public class effectManager : UniqueObject<effectManager>
{
    /// <summary>
    /// エフェクトタイプの列挙
    /// </summary>
    public enum TYPE : int
    {
        FACILITY_BUILD = 0,
        GRATS,

    }

    public GameObject[] effectList = new GameObject[10];//エフェクトを入れておく

    protected override void OnAwake()
    {
        //特になし
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// エフェクト生成
    /// </summary>
    /// <param name="type"></param>
    /// <param name="pos"></param>
    public void Create(TYPE type, Vector3 pos)
    {
        // The TYPE value is used as the index into effectList, so the array order must match the
        // enum (FACILITY_BUILD at 0, GRATS at 1). Effects are parented to this manager's parent,
        // not to the manager itself.
        Instantiate(this.effectList[(int)type], pos, Quaternion.identity, base.transform.parent.gameObject.transform);
    }

}
