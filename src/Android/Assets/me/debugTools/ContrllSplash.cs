using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Component with no behaviour; Start does nothing.
/// </summary>
public class ContrllSplash : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }
}
