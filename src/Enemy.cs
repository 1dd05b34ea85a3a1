/*
 * Runs an enemy warship on top of Ship. It thrusts every physics step and steers each frame toward
 * a point near the player or a random point, switching every moveTimer seconds. It fires its main
 * laser on a random timer. Repeating invokes call DeployFighters while fewer than
 * maxFightersAllowed "EnemyFighter" objects exist, and fire missile volleys. A glow child named
 * EnemyIgnite flashes at full color when a shot is armed, then fades.
 */
using UnityEngine;
using System;
using System.Collections;

public class Enemy : Ship {
    public float shootInterval = 9f;
    public float shootTimer;
    public float moveTimer = 3f;
    public float spawnSquadInterval = 8f;
    public float missileInterval = 7f;
    public float maxFightersAllowed = 12f;
    public int f_shield = 100;
    public int f_hull = 100;
    public int f_speed = 1;
    public int f_laser_dmg = 12;
    public int f_missile_dmg = 10;
    public int f_missiles = 6;
    public int missiles = 5;
    public Transform player;
    
    private SpriteRenderer igniteEffect;
    private Color igniteColor;
    private Animator igniteAnim;
    private float temp_moveTimer;
    public float currentFighters;
    private int randSpawn;
    private int randMoveX;
    private int randMoveY;
    private Vector3 rotateTarget;
    public bool followPlayer = true;

    // Use this for initialization
    void Start () {
        PlayerPrefs.SetInt("continue", 0);
        player = GameObject.FindGameObjectWithTag("Player").transform;
        igniteEffect = transform.Find("EnemyIgnite").GetComponent<SpriteRenderer>();
        igniteAnim = transform.Find("EnemyIgnite").GetComponent<Animator>();
        igniteAnim.speed = 3f;
        
        igniteColor = igniteEffect.GetComponent<SpriteRenderer>().color;
        // The glow starts invisible, and its original color is kept in igniteColor for later
        // flashes.
        igniteEffect.color = new Color(igniteColor.r, igniteColor.g, igniteColor.b, 0f);
        temp_moveTimer = moveTimer;

        randMoveX = UnityEngine.Random.Range(-15, 15);
        randMoveY = UnityEngine.Random.Range(-9, 9);
        rotateTarget = new Vector3(randMoveX, randMoveY, 0);

        shootInterval = UnityEngine.Random.Range(6f, 11f);
        // Values from -2 to 1 shift both repeat intervals. With the default fields, DeployFighters
        // runs every 6 to 9 seconds after a 4-second delay, and missiles fire every 5 to 8
        // seconds.
        randSpawn = UnityEngine.Random.Range(-2, 2);

        InvokeRepeating("EnemyDeployFighters", 4f, spawnSquadInterval + randSpawn);
        InvokeRepeating("EnemyMissiles", missileInterval + randSpawn, missileInterval + randSpawn);
    }
    
    private void EnemyDeployFighters()
    {
        GameObject[] fighters = GameObject.FindGameObjectsWithTag("EnemyFighter");
        if( fighters.Length < maxFightersAllowed ){
            // Values run from -2 to 2, so DeployFighters gets "Enemy" as its last argument in two
            // rolls of five and "Player" otherwise.
            int random = UnityEngine.Random.Range(-2, 3);
            
            if(random <= 0){
                DeployFighters(  5, f_shield, f_hull , f_speed, f_missile_dmg, f_laser_dmg, "Player", "Player");
            }else{
                DeployFighters(  5, f_shield, f_hull, f_speed, f_missile_dmg, f_laser_dmg, "Player", "Enemy");                
            }
        }
    }
    
    void MoveUpdate() {
        if (moveTimer <= 0) {
            randMoveX = UnityEngine.Random.Range(-15, 15);
            randMoveY = UnityEngine.Random.Range(-9, 9);
            rotateTarget = new Vector3(randMoveX, randMoveY, 0);
            moveTimer = temp_moveTimer;
            // Flipping this alternates between chasing the player and wandering to the new random
            // point.
            followPlayer = !followPlayer;
        }else{
            moveTimer -= Time.deltaTime;
        }
    }
    
    private void FleeOrChase(){
        
    }

    private void EnemyMissiles()
    {
        StartCoroutine(ShootMissiles(f_missiles, "Player"));
    }

    void FixedUpdate()
    {
        ThrustForward();
    }

    // Update is called once per frame
    void Update () {
        IgniteFade();
        randomShoot();
        MoveUpdate();

        if(player){
            Patrol();
        }
    }

    private void IgniteFade(){
        if(igniteEffect.color.a >= 0.0f){
            // Alpha drops by 0.2 per second, so an alpha of 1 takes five seconds to vanish. The
            // fade stops once alpha is below zero.
            igniteEffect.color = new Color(igniteColor.r, igniteColor.g, igniteColor.b, igniteEffect.color.a - Time.deltaTime/5);
        }
    }
    
    private void Patrol() {
        if(player && followPlayer){
            // While following, it aims at the player offset by up to 3 in x and about 2.25 in y.
            RotateToPoint(new Vector3(player.position.x + randMoveX / 5f, player.position.y + randMoveY / 4f, player.position.z), 0.5f);
        }else{
            RotateToPoint(rotateTarget, 0.5f);
        }
    }
    
    private void randomShoot()
    {
        shootTimer += Time.deltaTime;
        if(shootTimer > shootInterval)
        {
            // This also moves the wander point onto the player's current position. The glow and
            // pulser animation restart at once while DefaultFire waits 0.5 seconds, so the flash
            // shows before the laser fires.
            if (player) rotateTarget = player.position;
            StartCoroutine("DefaultFire");
            igniteEffect.color = igniteColor;
            igniteAnim.Play("pulser", -1, 0f);
            shootTimer = 0;
        }
    }
    
    private IEnumerator DefaultFire(){
        yield return new WaitForSeconds(0.5f);
        igniteEffect.color = igniteColor;
        BattleSounds.Instance.MainLaser();
        ShootLaser();
    }
}
