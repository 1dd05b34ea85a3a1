using UnityEngine;

public class Moving_Asteroid : MonoBehaviour {
    private float rand;
	// Use this for initialization
	void Start () {
        // Spin per frame in degrees, between -1 and 1, so rate depends on frame rate.
        rand = Random.Range(-1f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0,0,rand);
	}
}
