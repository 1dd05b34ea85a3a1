/*
 * Drives one asteroid: Start rolls its speed, lifetime, sprite and spin, and each frame Update
 * slides it along the world axis named by moveDirection while it spins. When health reaches zero,
 * an asteroid tagged "Asteroid" splits into three pieces of the small prefab that inherit its
 * direction, then is destroyed. Hitting the player or an enemy ship deals halved random damage and
 * removes it at once.
 */
using UnityEngine;
public class Asteroid : MonoBehaviour {
    private float rand;
    private float smrand;
    public float moveSpeed;
    public Sprite asteroid1;
    public Sprite asteroid2;
    public Sprite asteroid3;
    public Transform exp;
    public int shieldDmg;
    public int hullDmg;
    public Rigidbody2D small;
    public Rigidbody2D smallInstance1;
    public Rigidbody2D smallInstance2;
    public Rigidbody2D smallInstance3;
    public string moveDirection;
    public int health = 4;

    // Use this for initialization
    void Start () {
        moveSpeed = Random.Range (1.5f, 4.5f);
        if(gameObject.tag == "Asteroid"){
            // About one "Asteroid" in five becomes triple-size and slower, and lives 40 seconds
            // instead of 20.
            if (Random.value <= 0.2f) {
                transform.localScale = new Vector2(3f, 3f);
                moveSpeed = Random.Range (0.5f, 2f);
                Destroy(gameObject, 40);
            }else{
                Destroy (gameObject, 20);
            }
        }else{
            Destroy (gameObject, 12);
        }
        // This is the integer overload, so rand is a whole number from 50 to 199. It picks the
        // sprite below and is also the spin in degrees per second; 150 takes asteroid2.
        rand = Random.Range (50, 200);
        smrand = Random.Range (-1f, 2f);
        if (rand >= 50 && rand <= 100) {
            gameObject.GetComponent<SpriteRenderer>().sprite = asteroid1;
        }else if (rand >= 101 && rand <= 150) {
            gameObject.GetComponent<SpriteRenderer>().sprite = asteroid2;
        }else if(rand >= 150 && rand <= 200){
            gameObject.GetComponent<SpriteRenderer>().sprite = asteroid3;    
        } 
    }
    
    // Update is called once per frame
    void Update () {
        // Only "AsteroidSm" pieces keep the sideways drift rolled in Start.
        if (gameObject.tag != "AsteroidSm") {
            smrand = 0;
        }
        // Moving in world space keeps the spin from bending the path. An unknown moveDirection
        // leaves the asteroid spinning in place.
        if (moveDirection == "left") {
            transform.Translate (-moveSpeed * Time.deltaTime, smrand * Time.deltaTime, 0, Space.World);
        } else if (moveDirection == "right") {
            transform.Translate (moveSpeed * Time.deltaTime, smrand * Time.deltaTime, 0, Space.World);
        } else if (moveDirection == "up") {
            transform.Translate (smrand * Time.deltaTime, moveSpeed * Time.deltaTime, 0, Space.World);
        } else if (moveDirection == "down") {
            transform.Translate (smrand * Time.deltaTime, -moveSpeed * Time.deltaTime, 0, Space.World);
        }
        transform.Rotate (0, 0, rand * Time.deltaTime);
        if (health <= 0) {
            Vector3 posChild = new Vector3(transform.position.x, transform.position.y);
            if(gameObject.tag == "Asteroid"){
                BattleSounds.Instance.MakeAsteroidSound();
                // The pieces copy only the direction; each one rolls its own speed, sprite and
                // drift in its own Start.
                smallInstance1 = Instantiate(small, posChild, Quaternion.identity) as Rigidbody2D;
                smallInstance2 = Instantiate(small, posChild, Quaternion.identity) as Rigidbody2D;
                smallInstance3 = Instantiate(small, posChild, Quaternion.identity) as Rigidbody2D;
                smallInstance1.GetComponent<Asteroid>().moveDirection = moveDirection;
                smallInstance2.GetComponent<Asteroid>().moveDirection = moveDirection;
                smallInstance3.GetComponent<Asteroid>().moveDirection = moveDirection;
            }
            // Small pieces at zero health vanish without splitting.
            Destroy (gameObject);
        }
    }

    // Called when someone collides
    void OnTriggerEnter2D(Collider2D col)
    {
        bool isPlayer = col.gameObject.tag == "Player";
        bool isEnemy = col.gameObject.tag == "Enemy";
        if(isPlayer || isEnemy)
        {
            if(gameObject.tag == "AsteroidSm"){
                BattleSounds.Instance.MakeHitSound();
            }else{
                BattleSounds.Instance.MakeExplosionSound();
            }
            Instantiate(exp, transform.position, Quaternion.identity);
            // The integer maximum is excluded, and both rolls are halved by integer division, so a
            // hit costs 2 to 4 hull or 3 to 5 shield.
            this.hullDmg = Random.Range(5, 9);
            this.shieldDmg = Random.Range(6, 11);
            if(isPlayer){
                Camera.main.GetComponent<PerlinShake>().PlayShake(0.5f, 5f, 0.2f);
                PlayerControl player = col.gameObject.GetComponent<PlayerControl>();
                // The hull check runs after the shield is cut, so breaking the shield also costs
                // hull in the same hit. For example, shield 3 with shieldDmg 8 leaves shield at
                // -1, and hull is then hit too.
                if(player.shield > 0){
                    player.shield  -= shieldDmg/2;
                }
                if(player.shield <= 0){
                    player.hull -= hullDmg/2;
                }
                player.updateGUI();
            }else{
                Ship enemy = col.gameObject.GetComponent<Ship>();
                enemy.handleDamage(hullDmg/2);
            }
            Destroy (this.gameObject);
        }
    }
}
