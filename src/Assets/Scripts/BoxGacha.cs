/*
 * Draws one month's gacha ids like capsules from a box, without putting them back, and refills the
 * box when it is empty. The month is this object's position in gachaManager.refBoxGacha. InitBox
 * adds each entry's index weight times, so weights 2 and 1 give [a, a, b]. Save and Load keep the
 * remaining ids as comma-separated text.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxGacha : MonoBehaviour
{
    //箱の中のカプセル(ガシャID)
    List<int> box = new List<int>();

    int GetMonth()
    {
        return System.Array.IndexOf(UniqueObject<gachaManager>.instance.refBoxGacha, gameObject);
    }

    public void InitBox()
    {
        gachaManager gacha = UniqueObject<gachaManager>.instance;
        int month = GetMonth();

        box.Clear();
        for (int k = 0; k < gacha.GetGachaCount(month); k++)
        {
            int weight = gacha.GetGachaWeightInGroup(month, k);
            for (int w = 0; w < weight; w++)
            {
                box.Add(gacha.GetGachaIndex(month, k));
            }
        }
    }

    //箱から１つ取り出す(戻さない)。空なら詰め直す
    public int GetInBox()
    {
        if (box.Count == 0)
        {
            InitBox();
        }

        int n = Random.Range(0, box.Count);
        int id = box[n];
        box.RemoveAt(n);
        return id;
    }

    public void Save()
    {
        PlayerPrefs.SetString("boxGacha" + GetMonth().ToString(), string.Join(",", box));
    }

    /// <summary>
    /// An empty saved string splits into one empty item that is skipped, so the box loads empty and
    /// the next draw refills it.
    /// </summary>
    public void Load()
    {
        string key = "boxGacha" + GetMonth().ToString();
        if (PlayerPrefs.HasKey(key))
        {
            box.Clear();
            foreach (string s in PlayerPrefs.GetString(key).Split(','))
            {
                if (s != "")
                {
                    box.Add(int.Parse(s));
                }
            }
        }
    }
}
