/*
 * Base for lasers, knives and missiles. It thrusts forward every frame and removes itself with an
 * explosion after destroyTimer seconds. On trigger contact it deals damage by comparing its own
 * tag and shotBy with the tag of what it touched. "Laser" hits only between Player and Enemy,
 * while "Knife" also covers ally and enemy fighters, cancels opposing knives and chips asteroids.
 */
using UnityEngine;
using System.Collections;

public class Projectile : Movable {
 
    /// <summary>
    /// Amount passed to Ship.handleDamage on a hit.
    /// </summary>
    public int damage;
    /// <summary>
    /// Lifetime in whole seconds before self-destruct.
    /// </summary>
    public int destroyTimer;
    /// <summary>
    /// Owner label, compared with the touched object's tag to tell friend from foe.
    /// </summary>
    public string shotBy;
 
    /// <summary>
    /// Explosion prefab spawned both on impact and on timeout.
    /// </summary>
    public Transform exp;
 
    // Use this for initialization
    void Start () {
        StartCoroutine("destroyObj");
    }
 
    /// <summary>
    /// Thrust here runs once per rendered frame, unlike Missile, which thrusts in FixedUpdate.
    /// </summary>
    void Update(){
        ThrustForward();
    }

    IEnumerator destroyObj() {
        yield return new WaitForSeconds(destroyTimer);
        Instantiate (exp, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    /// <summary>
    /// Spawns the explosion and destroys this projectile; callers apply damage before calling it.
    /// </summary>
    void doDamage()
    {
        Instantiate(exp, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    void OnTriggerEnter2D (Collider2D col) {
        // ship stays null when the touched object has no Ship component.
        Ship ship = col.gameObject.GetComponent<Ship>();
        if (col.gameObject.GetComponent<Ship>())
        {
            ship = col.gameObject.GetComponent<Ship>();
        }
     	if (gameObject.tag == "Laser"){
            if ( shotBy == "Player" && col.gameObject.tag == "Enemy"){
                ship.handleDamage(damage);
                BattleSounds.Instance.MakeExplosionSound();
                doDamage();
            }
            // Only enemy lasers hitting the player shake the camera.
            if ( shotBy == "Enemy" && col.gameObject.tag == "Player"){
                ship.handleDamage(damage);
                Camera.main.GetComponent<PerlinShake>().PlayShake(0.5f, 5f, 0.2f);
                BattleSounds.Instance.MakeExplosionSound();
                doDamage();
            }
     	}
     	else if (gameObject.tag == "Knife"){
            // The first matching branch wins, so an enemy knife on the Player shakes the camera
            // here and is not handled again by the broader Enemy branch below.
            if ( shotBy == "Enemy" && col.gameObject.tag == "Player"){
            		Camera.main.GetComponent<PerlinShake>().PlayShake(0.5f, 5f, 0.2f);
                    BattleSounds.Instance.MakeSmallExplosionSound();
                    ship.handleDamage(damage);
                    doDamage();
            }
            else if ( shotBy == "Player" && col.gameObject.tag == "Enemy"){
                    BattleSounds.Instance.MakeTinyExplosionSound();
                    ship.handleDamage(damage);
                    doDamage();
            }
            else if (shotBy == "Enemy" || shotBy == "EnemyFighter")
            {
                // Enemy-side knives damage the player or either kind of ally fighter.
                if ( col.gameObject.tag == "AllyFighter" || col.gameObject.tag == "AllyDFighter" || col.gameObject.tag == "Player" )
                {
                    ship.handleDamage(damage);
                    doDamage();
                }
            }
            else if (shotBy == "AllyFighter" || shotBy == "AllyDFighter" || shotBy == "Player")
            {
                // Player-side knives damage enemies and enemy fighters.
                if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "EnemyFighter")
                {
                    ship.handleDamage(damage);
                    doDamage();
                }
            }
            // Opposing knives cancel: this knife is destroyed when the other came from the other
            // side, and the other knife runs the same check in its own callback.
            if( col.gameObject.tag == "Knife" && col.gameObject.GetComponent<Projectile>())
            {
                Projectile projectile = col.gameObject.GetComponent<Projectile>();
                if (shotBy == "Player" || shotBy == "AllyDFighter" || shotBy == "AllyFighter")
                {
                    if (projectile.shotBy == "Enemy" || projectile.shotBy == "EnemyFighter")
                    {
                        doDamage();
                    }
                }
                else if (shotBy == "Enemy" || shotBy == "EnemyFighter")
                {
                    if (projectile.shotBy == "Player" || projectile.shotBy == "AllyFighter" || projectile.shotBy == "AllyDFighter")
                    {
                        doDamage();
                    }
                }
            }

            // Any knife touching an asteroid lowers its health by 1 and is destroyed, whatever
            // shotBy is.
            if ( col.gameObject.tag == "Asteroid" || col.gameObject.tag == "AsteroidSm" )
            {
                Rigidbody2D rb = col.gameObject.rigidbody2D;
                rb.gameObject.GetComponent<Asteroid>().health -= 1;
                doDamage();
            }
                
        }
        // Refreshes the HUD after the damage above, so it shows the new value.
        if (col.gameObject.tag == "Player")
        {
            // This runs for any projectile tag and owner, even when no damage was dealt.
            col.gameObject.GetComponent<PlayerControl>().updateGUI();
        }
    }
}
