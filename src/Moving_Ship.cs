using UnityEngine;

public class Moving_Ship : Ship {
    public float limit;
	// Use this for initialization
	void Start () {
 
	}
    void FixedUpdate()
    {
        // limit is fuel: 0.01 per physics step, so 1.0 gives 100 steps of thrust.
        if (limit > 0)
        {
            ThrustForward();
            limit = limit - 0.01f;
        }
    }
	// Update is called once per frame
	void Update () {
 
	}
}
