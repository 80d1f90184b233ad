/*
 * Creates one of three coin prefabs as a child of rootCanvas at a given position and records each
 * instance in coinList. Coins remove themselves through Remove when their flight ends. ForceAdd
 * finishes every tracked coin at once and then empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class coinManager : UniqueObject<coinManager>
{
    public Canvas rootCanvas;
    public GameObject coinObj;
    public GameObject kareCoinObj;
    public GameObject gachaCoinObj;
    public List<GameObject> coinList = new List<GameObject>();
    protected override void OnAwake() { }
    private void Start() { }
    private void Update() { }

    public void CreateCoin(Vector3 pos)
    {
        GameObject coin = Instantiate(coinObj, pos, Quaternion.identity, rootCanvas.gameObject.transform);
        coinList.Add(coin);
    }

    public void CreateKareCoin(Vector3 pos)
    {
        GameObject coin = Instantiate(kareCoinObj, pos, Quaternion.identity, rootCanvas.gameObject.transform);
        coinList.Add(coin);
    }

    public void CreateGachaCoin(Vector3 pos)
    {
        GameObject coin = Instantiate(gachaCoinObj, pos, Quaternion.identity, rootCanvas.gameObject.transform);
        coinList.Add(coin);
    }

    /// <summary>
    /// If obj is not in the list, List.Remove returns false and nothing changes.
    /// </summary>
    public void Remove(GameObject obj)
    {
        coinList.Remove(obj);
    }

    /// <summary>
    /// Every tracked object must carry a CoinMove. ForceFinish does not remove coins from the list,
    /// so the indexes stay valid during the loop, and the list is cleared afterwards.
    /// </summary>
    public void ForceAdd()
    {
        for (int i = 0; i < coinList.Count; i++)
        {
            coinList[i].GetComponent<CoinMove>().ForceFinish();
        }
        coinList.Clear();
    }
}
