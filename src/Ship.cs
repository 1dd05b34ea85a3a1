/*
 * Tracks a combat ship's shield and hull and spawns its weapons: single lasers, missile salvos and
 * fighters, each given its damage values and the firing object's tag. handleDamage takes damage
 * from the shield before the hull and stores the first hull value it sees as top_hull, which the
 * critical-hull warning measures against. It refreshes the enemy HUD bars, and when an enemy's
 * hull runs out it plays effects, checks the player's win condition and awards 50 credits.
 * ShootMissiles is an iterator and only runs when started with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class Ship : Movable {

	public int hull;
	public int shield;

	public int laser_dmg;
	public int missile_dmg;

	/// <summary>
	/// Stays zero until the first handleDamage call copies hull into it, so it holds the hull value
	/// from before the first hit.
	/// </summary>
	private int top_hull;

	//Laser Prefab
	public Rigidbody2D laser;								//Reference to the bullet.
	public Rigidbody2D laserInstance; 

	//Missile to shoot
	public Rigidbody2D missile;
	public Rigidbody2D missileInstance; 

	//Fighter
	public Rigidbody2D fighter;
	public Rigidbody2D fighterInstance; 

	/// <summary>
	/// Set after the first warning, so the shield-depleted message is shown only once per ship.
	/// </summary>
	private bool playerShieldDepleteFlag;
	
	public void ShootLaser() {	
		Vector3 shotSpawn = new Vector3 (transform.position.x, transform.position.y);
		laserInstance = Instantiate (laser, shotSpawn, Quaternion.Euler(new Vector3(0,0,180))) as Rigidbody2D;

		Projectile p = laserInstance.GetComponent<Projectile>();
		p.damage = laser_dmg;
		p.shotBy = gameObject.tag.ToString();

		(laserInstance.transform.rotation) = transform.rotation;	
	}
	
	public IEnumerator ShootMissiles(int num, string target) {	

		float yPosTop = 0.6f;
		float yPosBot = -0.6f;
		bool top = true;
		// With num 4 the missiles appear at +0.6, -0.6, +0.4 and -0.4 from the ship's y, 0.2
		// seconds apart, alternating sides and closing in toward the centre.
		for (int i=0; i<num; i++) {
			yield return new WaitForSeconds(0.2f);

			//Missile sound
			if (gameObject.tag == "Player" || gameObject.tag == "Enemy") {
				BattleSounds.Instance.MainMissile();
			}

			Vector3 bulletPosition;
			if (top) {
				bulletPosition = new Vector3 (transform.position.x, transform.position.y + yPosTop);
				yPosTop -= 0.2f;
			}
			else {
				bulletPosition = new Vector3 (transform.position.x, transform.position.y + yPosBot);
				yPosBot += 0.2f;
			}

			//Should the missile go above or below?
			top = !top;

			missileInstance = Instantiate (missile, bulletPosition, Quaternion.Euler(new Vector3(0,0,180))) as Rigidbody2D;

			Projectile p = missileInstance.GetComponent<Projectile>();
			p.damage = missile_dmg;
			p.shotBy = gameObject.tag.ToString();

			Missile m = missileInstance.GetComponent<Missile>();
			m.target = target;

			(missileInstance.transform.rotation) = transform.rotation;	
		}
	}

	public void DeployFighters (int num, int f_shield, int f_hull, int f_speed, int missileDmg, int laserDmg, string target, string patrolTarget) {
		if (transform && transform.gameObject) {
			for (int i=0; i<num; i++) {
				// The same random offset goes into both x and y, so fighters spawn along a
				// diagonal through the ship, up to one unit away.
				float randPos = Random.Range(-1f,1f);
				Vector3 fighterSpawn = new Vector3 (transform.position.x + randPos, transform.position.y + randPos);
				fighterInstance = Instantiate (fighter, fighterSpawn, Quaternion.Euler(new Vector3(0,0,180))) as Rigidbody2D;

				Fighter f = fighterInstance.GetComponent<Fighter>();

				f.shield = f_shield;
				f.hull = f_hull;
				f.speed = f_speed;
				f.missile_dmg = missileDmg;
				f.laser_dmg = laserDmg;

				//Change tag if fighter deployed from an enemy ship and target is player
				if (target == "Enemy" && patrolTarget == "Player") {
					f.gameObject.tag = "AllyDFighter";
				}

				f.target = target;
				f.patrolTarget = patrolTarget;

				(fighterInstance.transform.rotation) = transform.rotation;	
			}
		}
	}

	private void playerWarningDialogue() {
		if (!playerShieldDepleteFlag) {
			playerShieldDepleteFlag = true;
			GameObject.Find ("Text").GetComponent<Dialogue>().showText(string.Empty, "Computer: WARNING! Shield depleted.");
		}
		// With top_hull 10 and hull 5 the ratio is 0.5, below 0.6, so the critical message shows;
		// this runs only when a hit gets past the shield.
		if (((float)hull/((float)top_hull/1f)) < 0.6f) {
			GameObject.Find ("Text").GetComponent<Dialogue>().showText(string.Empty, "Computer: Hull damage critical.");
		}
	}

	public void handleDamage (int damage) {
    if (gameObject.tag == "Player" && gameObject.GetComponent<PlayerControl>().invincible) {
      return;
    }
		if (top_hull == 0) {
			top_hull = hull;
		}
		// With shield 3 and damage 5, the shield drops to 0 and the hull loses 2; damage equal to
		// the shield only empties the shield.
		if (damage > shield) {
			damage -= shield;
			shield = 0;
			hull -= damage;
			if (gameObject.tag == "Player") {
				playerWarningDialogue();
			}
		}
		else {
			if (shield > 0) {
				shield -= damage;
			}
			else {
				hull -= damage;
			}
		}

		//Draw Enemy Ship HUD
		if (gameObject.tag != "Player") {
			if (gameObject.tag == "Enemy") {
				GameObject.Find ("EnemyHull").GetComponent<GUIText>().text = IntToGUI(hull);
				GameObject.Find ("EnemyShield").GetComponent<GUIText>().text = IntToGUI(shield);

				//Destroy Enemy Ship
				if (hull <= 0) {
					VisualEffects.Instance.DeathEffect(gameObject.transform.position);
					VisualEffects.Instance.SparkEffect(gameObject.transform.position);

					//Destroy ship sound
					BattleSounds.Instance.ShipDestroyed();

					//Win Dialogue etc.
					GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().CheckWinCondition();

					//Give Credits
					PlayerPrefs.SetInt("credits", PlayerPrefs.GetInt("credits") + 50);

					Destroy (gameObject);
				}
			}

			// Other non-player tags, such as fighters, are destroyed without effects, credits or
			// HUD updates.
			if (hull <= 0) {
				Destroy (gameObject);
			}
		}
	}

	//Turns an int to a GUI Text bar of 'l' characters
	private string IntToGUI (int num) { 
		//Multiply by 20 if fighter mode (200% display)
    if (IsFighterMode()) {
      // In fighter mode a value of 3 becomes 60 bar characters.
      num = num * 20;
    }

		string text = string.Empty;
		for (int i=0; i<num; i++) {
			text += 'l';
		}
		return text;
	}

	public void BoostSpeed (int power) {
		//Make sure that we actually have a rigidbody to work with
		if (rigidbody2D) {
			// The force grows with both the inherited speed and power; for example, speed 2 and
			// power 3 push with 60 times transform.right.
			rigidbody2D.AddForce(transform.right * speed * power * 10);
		}
	}

	public void Repair (int repair) {
		hull += repair;
		// Refreshes the player's GUI, so this expects a PlayerControl component on the same
		// object.
		gameObject.GetComponent<PlayerControl>().updateGUI();
	}
}
