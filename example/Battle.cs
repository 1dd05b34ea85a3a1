// The host's part: the Battle and BattleFighter levels. BattleManager places the player and the
// enemies; the prefabs are kept out of the level until they are copied in.
using UnityEngine;

public static partial class Levels {
	static readonly string[] abilities = { "shoot", "boost", "missile", "dsquad", "asquad", "repair" };

	/// <summary>
	/// The fighter flag changes only the player's fire interval here (2 instead of 1). Prefabs are
	/// built before the ships that hold references to them.
	/// </summary>
	static void Battle(bool fighter) {
		Persistent();
		Camera().AddComponent<PerlinShake>();
		Make("background").AddComponent<SpriteRenderer>();
		GameObject text = Make("Text", null, 0.05f, 0.85f);
		text.AddComponent<GUIText>();
		// Dialogue only loads a script in the Dialogue level, so in battle it just shows messages
		// through showText.
		text.AddComponent<Dialogue>();
		// Only the player's two labels get PlayerHPGUI; the enemy labels are plain GUIText.
		Label("PlayerHull", "", null, 0.02f, 0.97f).gameObject.AddComponent<PlayerHPGUI>();
		Label("PlayerShield", "", null, 0.02f, 0.94f).gameObject.AddComponent<PlayerHPGUI>();
		Label("EnemyHull", "", null, 0.6f, 0.97f);
		Label("EnemyShield", "", null, 0.6f, 0.94f);
		GameObject joystick = Make("Joystick", null, 0.05f, 0.05f);
		// The Joystick stub takes its resting rect from pixelInset in Start, so the 150 by 150
		// inset must be set before the first frame.
		joystick.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 150, 150);
		joystick.AddComponent<Joystick>();
		// Four targets along y 0, at x = -2, 0, 2 and 4 (i = 1 gives -4 + 2 = -2).
		for (int i = 1; i <= 4; i++) Make("EnemyMissileTarget" + i, null, -4 + 2 * i, 0);
		Clips(Make("BattleSounds").AddComponent<BattleSounds>());

		GameObject exp = Make("explosion");
		exp.AddComponent<SpriteRenderer>();
		// The explosion lingers for 1 second; the spark at 32 lasts half that.
		exp.AddComponent<explosion>().destroyTimer = 1;
		Host.Prefab(exp);
		GameObject spark = Make("spark");
		spark.AddComponent<SpriteRenderer>();
		spark.AddComponent<explosion>().destroyTimer = 0.5f;
		Host.Prefab(spark);
		// VisualEffects holds both prefabs for later copies.
		VisualEffects effects = Make("VisualEffects").AddComponent<VisualEffects>();
		effects.explosion = exp;
		effects.spark = spark;

		Projectile laser = Body<Projectile>("laser", "Laser", 0.2f, 3, true);
		laser.speed = 60;
		laser.destroyTimer = 3;
		// The laser and the missile share the explosion prefab as their hit effect.
		laser.exp = exp.transform;
		Missile missile = Body<Missile>("missile", "Knife", 0.2f, 3, true);
		missile.speed = 30;
		missile.destroyTimer = 5;
		missile.exp = exp.transform;

		// The small asteroid is made first with no small of its own, so its rigidbody can be
		// handed to the big one as the piece it breaks into.
		Asteroid small = Rock("asteroid_sm", "AsteroidSm", 0.3f, exp, null);
		AsteroidSpawn asteroids = Make("AsteroidSpawn").AddComponent<AsteroidSpawn>();
		// AsteroidSpawn gets the big asteroid's rigidbody, not the small one.
		asteroids.asteroid = Rock("asteroid", "Asteroid", 0.5f, exp, small.rigidbody2D).rigidbody2D;

		GameObject touch = Make("TouchEffect");
		touch.AddComponent<SpriteRenderer>();
		touch.AddComponent<TouchEffect>();
		Host.Prefab(touch);

		// Laid out before the BattleManager, so that the player starts (and finds the Joystick) before
		// the manager hides the Joystick in Touch mode.
		PlayerControl player = Body<PlayerControl>("Player", "Player", 1, 1, false);
		// Turned 180 degrees about z.
		player.transform.rotation = Quaternion.Euler(0, 0, 180);
		// The player's squad is a new ally fighter prefab tagged AllyFighter, separate from the
		// enemy squad made at 101.
		Arm(player, laser, missile, Squad("fighter", "AllyFighter", laser, missile));
		// Each child gets a SpriteRenderer and an Animator and stays parented to the player.
		foreach (string child in new[] { "Booster", "Ignite", "Armor" }) {
			GameObject effect = Make(child, player.transform);
			effect.AddComponent<SpriteRenderer>();
			effect.AddComponent<Animator>();
		}
		player.touchEffect = touch;
		player.rechargeInterval = 1;
		// 2 in BattleFighter, 1 in Battle.
		player.interval_fire = fighter ? 2 : 1;
		player.interval_boost = 3;
		player.interval_missile = 5;
		player.interval_defensiveSquad = 10;
		player.interval_offensiveSquad = 10;
		player.interval_repair = 10;

		// Both end panels are built active so their children can be added, then hidden at 89 and
		// 90.
		player.gameOver = Make("GameOver");
		Button("Retry", "Combat_Retry", player.gameOver.transform, 0.3f, 0.4f);
		Button("Quit", "Combat_Quit", player.gameOver.transform, 0.5f, 0.4f);
		// The Skip button alone gets BattlePaidDisable.
		Button("Skip", "Combat_Continue", player.gameOver.transform, 0.7f, 0.4f).AddComponent<BattlePaidDisable>();
		player.gameWin = Make("GameWin");
		GameObject cont = Button("Continue", "Combat_Continue", player.gameWin.transform, 0.3f, 0.2f);
		Button("Return", "Combat_Quit", player.gameWin.transform, 0.6f, 0.2f).AddComponent<BattleReturnButton>();
		ScoreBoard board = Make("ScoreBoard", player.gameWin.transform).AddComponent<ScoreBoard>();
		board.title = Label("Score", "Victory", board.transform, 0.4f, 0.8f);
		board.contButton = cont;
		GUIText[] rows = new GUIText[10];
		// i / 5 picks the column and i % 5 the row: rows 0 to 4 sit at x 0.35, rows 5 to 9 at x
		// 0.55, and row 7 lands at (0.55, 0.54).
		for (int i = 0; i < rows.Length; i++) rows[i] = Label("Score" + i, "", board.transform, 0.35f + i / 5 * 0.2f, 0.7f - i % 5 * 0.08f);
		// The first column takes the labels and sp_1 and the second the values and sp_2, so
		// label_n and value_n share a row.
		board.label_1 = rows[0]; board.label_2 = rows[1]; board.label_3 = rows[2]; board.label_4 = rows[3]; board.sp_1 = rows[4];
		board.value_1 = rows[5]; board.value_2 = rows[6]; board.value_3 = rows[7]; board.value_4 = rows[8]; board.sp_2 = rows[9];
		player.gameOver.SetActive(false);
		player.gameWin.SetActive(false);

		// Six ability buttons run from x 0.4 to 0.9; each cooldown label sits under its button as
		// a child.
		for (int i = 0; i < abilities.Length; i++) {
			GameObject button = Make(abilities[i], null, 0.4f + i * 0.1f, 0.03f);
			button.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 100);
			BattleGUIManager manager = button.AddComponent<BattleGUIManager>();
			manager.type = abilities[i];
			manager.cooldown = Label(abilities[i] + " cooldown", "", button.transform, 0.4f + i * 0.1f, 0.02f);
		}
		Button("Menu", "Main_Menu", null, 0.85f, 0.85f);

		// One enemy fighter prefab is shared by all four warships as their squad.
		Rigidbody2D enemyFighter = Squad("enemyfighter", "EnemyFighter", laser, missile);
		BattleManager battle = Make("BattleManager").AddComponent<BattleManager>();
		battle.crf = Warship("crf", laser, missile, enemyFighter);
		battle.ngc = Warship("ngc", laser, missile, enemyFighter);
		battle.pirate = Warship("pirate", laser, missile, enemyFighter);
		battle.aug = Warship("aug", laser, missile, enemyFighter);
		// Scale 1 gives the small raiders; the big ones at 111 use scale 2.
		battle.crf_f = Raider("crf_f", 1, laser, missile);
		battle.ngc_f = Raider("ngc_f", 1, laser, missile);
		battle.pirate_f = Raider("pirate_f", 1, laser, missile);
		battle.aug_f = Raider("aug_f", 1, laser, missile);
		battle.crf_big = Raider("crf_big", 2, laser, missile);
		battle.ngc_big = Raider("ngc_big", 2, laser, missile);
		battle.pirate_big = Raider("pirate_big", 2, laser, missile);
		battle.aug_big = Raider("aug_big", 2, laser, missile);
	}

	/// <summary>A tagged body with a sprite, a rigidbody with drag and a circle collider, made a prefab if asked.</summary>
	static T Body<T>(string name, string tag, float radius, float drag, bool prefab) where T : Component {
		// The tag is what scripts look the object up by; Squad, Raider and Warship pass their own
		// tag.
		GameObject go = Make(name);
		go.tag = tag;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Rigidbody2D>().drag = drag;
		go.AddComponent<Collider2D>().radius = radius;
		// T is attached after the sprite, rigidbody and collider, so they already exist when it is
		// added.
		T component = go.AddComponent<T>();
		// The object becomes a prefab only after all its components are attached.
		if (prefab) Host.Prefab(go);
		return component;
	}

	/// <summary>
	/// Stores the rigidbodies of the laser and missile prefabs. Squad and Raider pass a null
	/// fighter.
	/// </summary>
	static void Arm(Ship ship, Projectile laser, Missile missile, Rigidbody2D fighter) {
		ship.laser = laser.rigidbody2D;
		ship.missile = missile.rigidbody2D;
		ship.fighter = fighter;
	}

	/// <summary>A squad fighter; the ship that deploys it sets its stats and target.</summary>
	static Rigidbody2D Squad(string name, string tag, Projectile laser, Missile missile) {
		// Radius 0.3 and drag 1; a squad fighter carries no fighter of its own.
		Fighter fighter = Body<Fighter>(name, tag, 0.3f, 1, true);
		Arm(fighter, laser, missile, null);
		fighter.shootFrequency = 1.5f;
		return fighter.rigidbody2D;
	}

	static GameObject Warship(string name, Projectile laser, Missile missile, Rigidbody2D fighter) {
		// Not made a prefab in Body, so that the EnemyIgnite child can be added first; Host.Prefab
		// at 149 then takes the object with its child.
		Enemy enemy = Body<Enemy>(name, "Enemy", 1, 1, false);
		Arm(enemy, laser, missile, fighter);
		GameObject ignite = Make("EnemyIgnite", enemy.transform);
		ignite.AddComponent<SpriteRenderer>();
		ignite.AddComponent<Animator>();
		Host.Prefab(enemy.gameObject);
		return enemy.gameObject;
	}

	/// <summary>An enemy in fighter mode; the big ones are twice the size.</summary>
	static GameObject Raider(string name, float scale, Projectile laser, Missile missile) {
		Fighter fighter = Body<Fighter>(name, "Enemy", 0.4f, 1, true);
		Arm(fighter, laser, missile, null);
		// The stub collider scales its radius by localScale, so a big raider reaches 0.4 × 2 =
		// 0.8.
		fighter.transform.localScale = new Vector3(scale, scale, 1);
		fighter.shootFrequency = 2;
		// Unlike squad fighters, raiders get a fixed target tag here.
		fighter.target = "Player";
		return fighter.gameObject;
	}

	static Asteroid Rock(string name, string tag, float radius, GameObject exp, Rigidbody2D small) {
		// Asteroids have no drag.
		Asteroid rock = Body<Asteroid>(name, tag, radius, 0, true);
		rock.exp = exp.transform;
		rock.small = small;
		// Each rock gets three new sprites, named asteroid1 to asteroid3.
		rock.asteroid1 = new Sprite { name = "asteroid1" };
		rock.asteroid2 = new Sprite { name = "asteroid2" };
		rock.asteroid3 = new Sprite { name = "asteroid3" };
		return rock;
	}
}
