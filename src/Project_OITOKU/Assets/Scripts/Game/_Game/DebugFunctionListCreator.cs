/*
 * On Start, makes one copy of refTemplate for each entry in debugFunctions, parents it under this
 * object, activates it, and passes the entry's description and action to its
 * debugFunctionViewObserver.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// デバッグ機能のボタンを並べるスクリプト
/// </summary>
public class DebugFunctionListCreator : MonoBehaviour
{
    public List<DebugFunctionData> debugFunctions = new List<DebugFunctionData>();
    public GameObject refTemplate; // debugFunctionViewObserverを持つボタンのひな形

    private void Start()
    {
        for (int i = 0; i < debugFunctions.Count; i++)
        {
            GameObject obj = Instantiate(refTemplate);
            obj.transform.SetParent(transform);
            obj.SetActive(true);
            obj.GetComponent<debugFunctionViewObserver>().Init(debugFunctions[i].description, debugFunctions[i].execute);
        }
    }
}
