/*
 * Every two seconds, starting at once, spawns an asteroid just off one of the four screen edges
 * and sets its moveDirection so it travels inward across the field.
 */
using UnityEngine;

public class AsteroidSpawn : MonoBehaviour {
    public Rigidbody2D asteroid;
    public Rigidbody2D asteroidInstance;
    private Vector3 bulletPosition;

    // Use this for initialization
    void Start () {
        InvokeRepeating ("Initiate", 0f, 2f);
    }

    // Update is called once per frame
    void Update () {
    }

    void Initiate()
    {
        // The integer range is 0 to 3, one case per edge: the left edge at x -23 moves right, the
        // top at y 14 moves down, and so on.
        int random = Random.Range(0, 4);
        string dir = string.Empty;
        if (random == 0) {
            bulletPosition = new Vector3(-23f, Random.Range(-10f, 10f));
            dir = "right";
        } else if (random == 1) {
            bulletPosition = new Vector3(Random.Range(-18f, 18f), 14f);
            dir = "down";
        } else if (random == 2) {
            bulletPosition = new Vector3(23f, Random.Range(-10f, 10f));
            dir = "left";
        } else if (random == 3) {
            bulletPosition = new Vector3(Random.Range(-18f, 18f), -14f);
            dir = "up";
        }
        asteroidInstance = Instantiate (asteroid, bulletPosition, Quaternion.identity) as Rigidbody2D;
        asteroidInstance.GetComponent<Asteroid> ().moveDirection = dir;
    }
}
