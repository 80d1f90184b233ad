/*
 * Scene-wide factory that instantiates a prefab under a parent and resets its local scale to one;
 * the second overload also places it at a local position.
 */
using UnityEngine;

public class PrefabFactory : UniqueObject<PrefabFactory>
{
    override protected void OnAwake()
    {
        // DoNothing.
    }

    public GameObject CreateInstance(GameObject aPrefab, Transform aParent)
    {
        GameObject wkInstance = GameObject.Instantiate(aPrefab, aParent) as GameObject;
        wkInstance.transform.localScale = Vector3.one;
        return wkInstance;
    }

    public GameObject CreateInstance(GameObject aPrefab, Transform aParent, Vector3 aLocalPosition)
    {
        GameObject wkInstance = CreateInstance(aPrefab, aParent);
        wkInstance.transform.localPosition = aLocalPosition;
        wkInstance.transform.localScale = Vector3.one;
        return wkInstance;
    }
}
