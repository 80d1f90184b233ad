/*
 * Draws ids by weight without putting them back. Get walks the weights in order: with weights 3
 * and 1, a roll of 0 to 2 picks the first id and 3 picks the second, and the picked id leaves the
 * pool. A total weight of zero or less returns -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomEntry : UniqueObject<RandomEntry>
{
    List<int> idList = new List<int>();
    List<int> weightList = new List<int>();

    protected override void OnAwake()
    {
    }

    public void Init()
    {
        idList.Clear();
        weightList.Clear();
    }

    public void Add(int id, int weight)
    {
        idList.Add(id);
        weightList.Add(weight);
    }

    public int Count()
    {
        return idList.Count;
    }

    //重みで抽選し、当たった候補は外す。候補がなければ-1
    public int Get()
    {
        int sum = 0;
        for (int i = 0; i < weightList.Count; i++)
        {
            sum += weightList[i];
        }
        if (sum <= 0)
        {
            return -1;
        }

        int rand = Random.Range(0, sum);
        int n = 0;
        while (rand >= weightList[n])
        {
            rand -= weightList[n];
            n++;
        }
        int id = idList[n];
        idList.RemoveAt(n);
        weightList.RemoveAt(n);
        return id;
    }
}
