using UnityEngine;

public class CreateConfetti : MonoBehaviour {
    public GameObject confettiObj;

    // Use this for initialization
    void Start () {
        // Spawns 100 pieces around the main camera's x, then removes itself so the burst happens
        // once.
        for(int i = 0; i < 100; i++)
        {
            GameObject.Instantiate(confettiObj, new Vector3(Camera.main.transform.position.x + Random.Range(-100.0f, 100.0f), Random.Range(-150.0f, 300.0f), 0), Quaternion.identity);

        }
        Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
