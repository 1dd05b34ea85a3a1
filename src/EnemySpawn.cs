/*
 * Spawns the Enemy prefab at one of seven random spawn points on a timer whose interval shortens
 * after each spawn.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour {
    public Transform enemySpawnPoint;
    public Rigidbody2D Enemy;
    public Rigidbody2D enemyInstance;
    public Transform spawn1, spawn2, spawn3, spawn4, spawn5, spawn6, spawn7;
    private float startTime;
    public float endTime;
    public int enemyCount = 100;
    
    // Use this for initialization
    void Start () {
        // Starting the accumulator at 3 brings the first spawn 3 seconds sooner.
        startTime = 3f;
        
    }
    
    // Update is called once per frame
    void Update () {
        startTime += Time.deltaTime;
        if (startTime >= endTime) {
            spawnUnit ();
            startTime = 0;
            // Each spawn cuts the interval by 0.1 until it falls below 1: 2.0, 1.9 and so on, down
            // to about 0.9.
            if(endTime >= 1.0f)
                endTime -= 0.1f;
            Debug.Log("SpawnTimer: " + endTime);
        }
    }

    void spawnUnit()
    {
        // The integer range 0 to 6 maps to spawn1 through spawn7.
        int rand = Random.Range(0, 7);
        Vector3 pos = spawnPosition (rand).position;
        enemyInstance = Instantiate (Enemy, pos, Quaternion.identity) as Rigidbody2D;
    }

    Transform spawnPosition(int random)
    {
        if (random == 0) {
            return spawn1;    
        }else if (random == 1) {
            return spawn2;    
        }else if (random == 2) {
            return spawn3;    
        }else if (random == 3) {
            return spawn4;    
        }else if (random == 4) {
            return spawn5;    
        }else if (random == 5) {
            return spawn6;    
        }else if (random >= 6) {
            return spawn7;
        }
        return null;
    }
    
}
