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

    //重みで抽選する。候補がなければ-1
    public int Get()
    {
        int sum = 0;
        for (int i = 0; i < weightList.Count; i++)
        {
            sum += Mathf.Max(0, weightList[i]);
        }
        if (sum <= 0)
        {
            return -1;
        }

        int rand = Random.Range(0, sum);
        for (int i = 0; i < weightList.Count; i++)
        {
            int weight = Mathf.Max(0, weightList[i]);
            if (rand < weight)
            {
                return idList[i];
            }
            rand -= weight;
        }
        return -1;
    }
}
