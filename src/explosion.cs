using UnityEngine;

public class explosion : MonoBehaviour
{ //script to control explosion animation
    public float destroyTimer;

    // Use this for initialization
    void Start () {
        // Lifetime comes from destroyTimer. Zero removes the object at the end of the current
        // frame.
        Destroy(gameObject, destroyTimer);
    }
    
    // Update is called once per frame
    void Update () {
        
    }
}
