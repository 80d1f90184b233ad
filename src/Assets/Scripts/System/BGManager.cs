/*
 * Tracks which background, shop or road, is shown and moves the main camera's x onto that
 * background's base point, keeping the camera's y and z. The choice is saved to and restored from
 * PlayerPrefs under "BG", and Awake applies SHOP.
 */
using UnityEngine;

public class BGManager : UniqueObject<BGManager>
{
    //DAYは道側(ROAD)の別名
    public enum BG { SHOP, ROAD, DAY = ROAD };

    //各背景の基準点(SHOP, ROAD)。カメラは表示中の背景の基準点に合わせる
    public GameObject[] basePoint = new GameObject[2];

    BG bg = BG.SHOP;

    protected override void OnAwake()
    {
        ChangeBG(bg);
    }

    public BG GetBG()
    {
        return bg;
    }

    public void ChangeBG(BG aBG)
    {
        bg = aBG;

        Vector3 pos = Camera.main.transform.position;
        pos.x = basePoint[(int)bg].transform.position.x;
        Camera.main.transform.position = pos;
    }

    public void SwitchBG()
    {
        ChangeBG(bg == BG.SHOP ? BG.ROAD : BG.SHOP);
    }

    public BG GetRandomBG()
    {
        // Random.Range with int arguments excludes the maximum, so this yields only 0 or 1, which
        // is SHOP or ROAD.
        return (BG)Random.Range(0, 2);
    }

    public Vector3 GetBasePos()
    {
        return basePoint[(int)bg].transform.position;
    }

    public void Save()
    {
        PlayerPrefs.SetInt("BG", (int)bg);
    }

    public void Load()
    {
        if (PlayerPrefs.HasKey("BG"))
        {
            ChangeBG((BG)PlayerPrefs.GetInt("BG"));
        }
    }
}
