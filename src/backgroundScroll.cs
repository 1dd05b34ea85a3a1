using UnityEngine;

public class backgroundScroll : MonoBehaviour
{ //script to control planets
    // Use this for initialization
    void Start ()
    {
        // At 6 units per second, the planet travels about 42 units in its 7 s life.
        Destroy (gameObject, 7); //destroy planet after finishing scroll
    }

    // Update is called once per frame
    void Update ()
    {
        transform.Translate (6 * Time.deltaTime, 0, 0); 
    }
}
