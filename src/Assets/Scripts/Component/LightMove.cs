/*
 * Empty behaviour: Start and Update run but do nothing.
 */
using UnityEngine;

public class LightMove : MonoBehaviour
{
    void Start ()
	{

	}

	void Update ()
	{

	}
}
