using UnityEngine;

public class backgroundSpawn : MonoBehaviour
{ //script to control planet spawning

        public Transform bg; 
        public Transform bgSpawn;

        // Use this for initialization
        void Start ()
        {
        
                // Spawns a copy of bg at this spawner's position every 3.1 s, with the first one
                // right away.
                InvokeRepeating("repeat", 0, 3.1f);
        
        }
    
        // Update is called once per frame
        void Update ()
        {
    
        }
    
        void repeat (){
                Instantiate (bg, transform.position, Quaternion.identity);
        }
}
