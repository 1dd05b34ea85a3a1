/*
 * Controls a fighter ship built on Ship, in two modes chosen by IsFighterMode. In fighter mode it
 * alternates every moveTimer seconds between chasing the player and turning toward a random point.
 * Otherwise it flies at the player or the closest enemy, as patrolTarget says, and looks that
 * enemy up again when it is lost. Repeating invokes reroll the aim offset every 3 seconds and fire
 * on the shootFrequency timer.
 */
using UnityEngine;
using System.Collections;

public class Fighter : Ship {
    public float moveTimer = 3f;
    //Two Modes
    public string patrolTarget;
    public string target;
    public GameObject playerShip;
    public GameObject enemyShip;
    public float shootFrequency;
    private int randSpawn;
    private int randMoveX;
    private int randMoveY;
    private Vector3 rotateTarget;
    private float temp_moveTimer;
    public bool followPlayer = true;
    private float rand = 0.3f;

    // Use this for initialization
    void Start () {
        enemyShip = FindClosestEnemy();
        playerShip = GameObject.FindGameObjectWithTag("Player");

        // A jitter of up to 0.2 seconds keeps fighters from all firing in step.
        shootFrequency = shootFrequency + UnityEngine.Random.Range(-0.2f, 0.2f);

        InvokeRepeating("PatrolRandom", 0f, 3f);
        InvokeRepeating("Shoot", shootFrequency, shootFrequency);
        temp_moveTimer = moveTimer;
    }
    
    void FixedUpdate () {
        if(IsFighterMode()){
            // MoveUpdate runs here in FixedUpdate, where Time.deltaTime is the fixed step, so the
            // countdown still follows real time.
            MoveUpdate();
            FighterPatrol();
        }else{
            Patrol();
        }
    }

    private void FighterPatrol(){
        ThrustForward();
        if(playerShip && followPlayer){
            RotateToPoint(new Vector3(playerShip.transform.position.x + randMoveX/5f, playerShip.transform.position.y + randMoveY/4f, playerShip.transform.position.z), 12f);
        }else{
            RotateToPoint(rotateTarget, 0.5f);
        }
    }

    void Patrol() {
        if(playerShip && enemyShip){
            ThrustForward();
            if (patrolTarget == "Player") {
                // The same offset is added to x and y, so the aim point sits on a diagonal near
                // the target. Any other patrolTarget thrusts without turning.
                RotateToPoint(new Vector3(playerShip.transform.position.x + rand, playerShip.transform.position.y + rand, playerShip.transform.position.z), 6f);
            } else if (patrolTarget == "Enemy") {
                RotateToPoint(new Vector3(enemyShip.transform.position.x + rand, enemyShip.transform.position.y + rand, enemyShip.transform.position.z), 6f);
            }    
        }else{
            // Without both ships, the fighter neither thrusts nor turns, and only the enemy is
            // looked up again.
            enemyShip = FindClosestEnemy();
        }
    }
 
    void MoveUpdate() {
        if (moveTimer <= 0) {
            randMoveX = UnityEngine.Random.Range(-15, 15);
            randMoveY = UnityEngine.Random.Range(-9, 9);
            rotateTarget = new Vector3(randMoveX, randMoveY, 0);
            moveTimer = temp_moveTimer;
            followPlayer = !followPlayer;
        }else{
            moveTimer -= Time.deltaTime;
        }
    }

    void PatrolRandom(){
        if(IsFighterMode()){
            rand = UnityEngine.Random.Range(-3f, 3f);    
        }else{
            rand = UnityEngine.Random.Range(-1f, 1f);
        }
    }

    void Shoot(){
        // Values run from -2 to 1, so three rolls in four fire one missile at target.
        int rand = UnityEngine.Random.Range(-2, 2);
        
        if( rand <= 0 ){
            StartCoroutine(ShootMissiles(1, target));
        }else{
            if(IsFighterMode()){
                if(followPlayer){
                    // Ten lasers 0.1 seconds apart take about a second, so a shootFrequency
                    // shorter than that lets bursts overlap.
                    StartCoroutine(ShootMultipleLasers());
                }else{
                    StartCoroutine(ShootMissiles(3, target));
                }
            }else{
                ShootLaser();
                BattleSounds.Instance.FighterLaser();
            } 
        }
    }

    public IEnumerator ShootMultipleLasers()
    {
        var i = 0;
        while (i < 10) {
            ShootLaser();
            BattleSounds.Instance.FighterLaser();
            yield return new WaitForSeconds(0.1f);
            i++;
        }
    }
}
