/*
 * Steers a missile toward a point chosen once when it spawns, while the inherited thrust moves it.
 * With target "Enemy" it aims at the nearest Enemy-tagged object. Otherwise it picks one of four
 * named aim points by the Player ship's speed and adds a random offset of up to 2 units on x and
 * y. Outside fighter mode it turns toward that point every frame, and it thrusts every physics
 * step.
 */
using UnityEngine;
 
public class Missile : Projectile {

    private Vector3 rotateTarget;
    public string target;
    public GameObject playerShip;
    public GameObject enemyShip;

	// Use this for initialization
	void Start () {
	    if (target == "Enemy")
        {
            enemyShip = FindClosestEnemy();
            if (enemyShip)
            {
                rotateTarget = enemyShip.transform.position;
            }
        }
        else
        {
            float shipSpeed = GameObject.FindGameObjectWithTag("Player").rigidbody2D.velocity.magnitude;
            float randomX = Random.Range(-2f, 2f);
            float randomY = Random.Range(-2f, 2f);
            float randomDeviate = Random.Range(-1f, 1f);
            speed = speed + randomDeviate;
            // Example: a Player speed of 2.5 falls in the second band and picks
            // EnemyMissileTarget2. Speed magnitude is never negative, so one of the four bands
            // always matches.
            if (shipSpeed >= 0 && shipSpeed < 2.2)
            {
                playerShip = GameObject.Find("EnemyMissileTarget1");
            }
            else if (shipSpeed >= 2.2 && shipSpeed < 2.8)
            {
                playerShip = GameObject.Find("EnemyMissileTarget2");
            }
            else if (shipSpeed >= 2.8 && shipSpeed < 3.4)
            {
                playerShip = GameObject.Find("EnemyMissileTarget3");
            }
            else if (shipSpeed >= 3.4)
            {
                playerShip = GameObject.Find("EnemyMissileTarget4");
            }
            rotateTarget = new Vector3(playerShip.transform.position.x + randomX, playerShip.transform.position.y + randomY, playerShip.transform.position.z);
        }
        StartCoroutine("destroyObj");
	}
 
    void FixedUpdate()
    {
        ThrustForward();
    }
	// Update is called once per frame
	void Update () {
        if (!IsFighterMode())
        {
            RotateToPoint(rotateTarget, 4f);
        }
	}

    /// <summary>
    /// Re-aims at the current position of the chosen side's ship, but only when both ship fields
    /// are set.
    /// </summary>
    void AdjustRotation()
    {
        if (playerShip && enemyShip )
        {
            if (target == "Player")
            {
                rotateTarget = playerShip.transform.position;
            }
            else if (target == "Enemy")
            {
                rotateTarget = enemyShip.transform.position;
            }
        }
    }
}
