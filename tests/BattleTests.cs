/*
 * Integration tests that play the game's battle levels on a simulated host. Play.Boot starts the
 * game, Play.Click, Play.Tap, Host.Tap and Host.Key feed input, and Host.Run and Host.Frame
 * advance simulated time. Assertions then read scene objects, PlayerPrefs, ad counts and the
 * lengths of on-screen bar texts. Helpers find the player, enemies and shots, start a battle from
 * the menu or as a story does, place ships and wait for the loss screen. Every test here boots
 * first, and most finish by requiring that Host.Exceptions is empty, so an exception thrown by
 * game code during the run fails the test.
 */
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class BattleTests {
	/// <summary>
	/// Looks up the object tagged Player when called, so after a level reload it returns the new
	/// instance, not the old one.
	/// </summary>
	static PlayerControl Player() {
		return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
	}

	/// <summary>Main Menu, Battles, then Warship or Fighter: the splash, then the level.</summary>
	static PlayerControl Enter(string button) {
		Play.Click("Battles");
		Host.Run(0.5f);
		Play.Click(button);
		// The 1.5 s wait must cover the splash; if the level is not loaded yet, no Player-tagged
		// object exists and GetComponent on the null result throws.
		Host.Run(1.5f);
		return Player();
	}

	/// <summary>A warship battle as a story's #battle line starts it.</summary>
	static PlayerControl Story(string ships, int boss) {
		// fromDialogue is set before StartCombat so the battle ends the way a story battle does:
		// Continue moves to Dialogue and advances lineNumber.
		CombatStateManager combat = GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>();
		combat.fromDialogue = true;
		combat.StartCombat("warship", ships, boss);
		Host.Run(1.5f);
		return Player();
	}

	static void Lose() {
		// Polls once per simulated second and gives up after 60 s, so a battle that never ends
		// cannot hang the test; the Assert then fails it.
		for (int i = 0; i < 60 && !GameObject.Find("Retry"); i++) Host.Run(1);
		Assert.True(GameObject.Find("Retry"));
	}

	static Projectile[] Shots(string by) {
		// shotBy is the side name the shooter wrote on the projectile, such as "Player" or
		// "Enemy".
		return Object.FindObjectsOfType(typeof(Projectile)).Cast<Projectile>().Where(p => p.shotBy == by).ToArray();
	}

	static Ship[] Enemies() {
		// Order follows FindGameObjectsWithTag, so index 0 is simply whichever enemy comes first.
		return GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<Ship>()).ToArray();
	}

	/// <summary>Places a ship at rest, facing the given way.</summary>
	static void Place(Ship ship, Vector3 at, Vector3 facing) {
		ship.transform.position = at;
		// transform.right ends up along facing: facing (-1, 0) gives Atan2(0, -1) = 180 degrees.
		ship.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(facing.y, facing.x) * Mathf.Rad2Deg, Vector3.forward);
		// Zeroing the velocity keeps physics from carrying the ship off the spot before the test
		// acts.
		ship.rigidbody2D.velocity = Vector2.zero;
	}

	static float Along(Vector3 v, Vector3 direction) {
		// A 2D dot product that ignores z; with a unit direction it is v's component along it,
		// e.g. v = (3, 4) and direction (0, 1) give 4.
		return v.x * direction.x + v.y * direction.y;
	}

	[Fact]
	public void BattleEndButtonsLeaveOrRetryWithAnAdToTheUnpaid() {
		Play.Boot();
		// Ad requests are counted as deltas from here: one more for each battle end while unpaid.
		int ads = Chartboost.interstitialsRequested;
		Enter("Warship");
		// V ends the battle at once and shows the end buttons.
		Host.Key(KeyCode.V);
		Play.Click("Return");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		// Leaving a menu battle by Return leaves lineNumber at 1 and writes no battleScore.
		Assert.Equal(1, PlayerPrefs.GetInt("lineNumber"));
		Assert.False(PlayerPrefs.HasKey("battleScore"));
		Assert.Equal(ads + 1, Chartboost.interstitialsRequested);
		Assert.Empty(Host.Exceptions);

		// Story position 6; a won story battle must move it to 7 on Continue.
		PlayerPrefs.SetInt("lineNumber", 6);
		PlayerControl player = Story("crf,ngc,aug", 5);
		Lose();
		// Unpaid players get no Skip button on the loss screen; the paid test expects one.
		Assert.Null(GameObject.Find("Skip"));
		Play.Click("Retry");
		Assert.Equal("Battle", Application.loadedLevelName);
		// The loss paused time, so Retry must restore timeScale along with reloading Battle and
		// creating a new player.
		Assert.Equal(1f, Time.timeScale);
		Assert.NotSame(player, Player());
		Assert.Equal(ads + 2, Chartboost.interstitialsRequested);
		Host.Key(KeyCode.V);
		Host.Frame();
		// After a story win the unpaid end screen has no Return button, only Continue.
		Assert.Null(GameObject.Find("Return"));
		Play.Click("Continue");
		Assert.Equal("Dialogue", Application.loadedLevelName);
		Assert.Equal(7, PlayerPrefs.GetInt("lineNumber"));
		Assert.Equal(1, PlayerPrefs.GetInt("continue"));
		// Unpaid story wins pay 1000 credits; the paid test expects 5000 for the same battle.
		Assert.Equal(1000, PlayerPrefs.GetInt("credits"));
		Assert.Equal(1, PlayerPrefs.GetInt("battleScore"));
		Assert.Equal(ads + 3, Chartboost.interstitialsRequested);
	}

	[Fact]
	public void PaidBattleEndShowsNoAdAndThePaidButtons() {
		Play.Boot();
		PlayerPrefs.SetInt("paid", 1);
		int ads = Chartboost.interstitialsRequested;
		Story("crf,ngc,aug", 5);
		Lose();
		// With paid set, Skip appears on loss, Return after a win, and no ad is requested at any
		// point.
		Assert.True(GameObject.Find("Skip"));
		Play.Click("Retry");
		Host.Key(KeyCode.V);
		Host.Frame();
		Assert.True(GameObject.Find("Return"));
		Play.Click("Continue");
		Assert.Equal("Dialogue", Application.loadedLevelName);
		Assert.Equal(5000, PlayerPrefs.GetInt("credits"));
		Assert.Equal(ads, Chartboost.interstitialsRequested);
	}

	[Fact]
	public void WarshipBattleShootsDownAnEnemyAndIsLostToEnemyFire() {
		Play.Boot();
		// A stored laser level of 10 gives the player 100 laser damage.
		PlayerPrefs.SetInt("combat_laser_dmg", 10);
		PlayerControl player = Enter("Warship");
		Assert.Equal(new[] { 100, 90, 60 }, new[] { player.laser_dmg, player.shield, player.hull });
		Ship enemy = Enemies()[0];
		// The product of the two x positions is negative, so the enemy starts on the other side of
		// x = 0.
		Assert.True(enemy.transform.position.x * player.transform.position.x < 0);
		// The enemy sits 8 units straight ahead, facing the player, so a forward laser must reach
		// it.
		Place(enemy, player.transform.position + player.transform.right * 8, -player.transform.right);
		int armour = enemy.shield + enemy.hull;
		Play.Click("shoot");
		Host.Run(0.4f);
		// No player shot exists 0.4 s after the click, while the cooldown bar is 26 characters
		// long.
		Assert.Empty(Shots("Player"));
		Assert.Equal(26, Play.Text("shoot cooldown").Length);
		// Waits up to 60 frames for the first hit, which removes exactly laser_dmg (100) from
		// shield plus hull.
		for (int i = 0; i < 60 && enemy.shield + enemy.hull == armour; i++) Host.Frame();
		Assert.Equal(armour - 100, enemy.shield + enemy.hull);
		// Warship bars draw one character per point.
		Assert.Equal(enemy.shield, Play.Text("EnemyShield").Length);
		Assert.Equal(enemy.hull, Play.Text("EnemyHull").Length);
		// A destroyed Unity object compares as false, so the loop stops once the enemy is gone; 5
		// shots a second apart is the limit.
		for (int i = 0; i < 5 && enemy; i++) {
			Play.Click("shoot");
			Host.Run(1);
		}
		Assert.False(enemy);
		// Each kill pays 50 credits.
		Assert.Equal(50, PlayerPrefs.GetInt("credits"));
		Host.Run(2);
		// The announcement may use any of these phrasings.
		Assert.Matches("Computer: (One enemy remaining|\\d+ enemies left|\\d+ remaining)\\.", Play.Text("Text"));
		Assert.Empty(Host.Exceptions);
		// The remaining enemies then destroy the player, and the loss pauses time.
		Lose();
		Assert.False(player);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void FighterBattleBurstsSlowsTimeAndDashes() {
		Play.Boot();
		// A fighter hull level of 12 gives shield 12 and hull 36, with laser damage 1.
		PlayerPrefs.SetInt("f_combat_hull", 12);
		PlayerControl player = Enter("Fighter");
		Assert.Equal(new[] { 1, 12, 36 }, new[] { player.laser_dmg, player.shield, player.hull });
		// Shield regenerates: 11 is back to 12, its maximum, after 1.1 s.
		player.shield = 11;
		Host.Run(1.1f);
		Assert.Equal(12, player.shield);
		// Fighter bars draw 20 characters per point: 36 hull points make 720.
		Assert.Equal(720, Play.Text("PlayerHull").Length);
		Assert.All(Enemies(), e => Assert.IsType<Fighter>(e));
		Assert.All(Enemies(), e => Assert.Contains((e.hull, e.shield), new[] { (15, 5), (29, 10) }));
		Ship target = Enemies()[0];
		Place(target, player.transform.position + player.transform.right * 4, -player.transform.right);
		int armour = target.shield + target.hull;
		Play.Click("shoot");
		HashSet<Projectile> shots = new HashSet<Projectile>();
		// Shots are gathered into a set over 60 frames because each may be destroyed on a hit
		// before the next one appears; one click fires a burst of 10.
		for (int i = 0; i < 60; i++, Host.Frame()) shots.UnionWith(Shots("Player"));
		Assert.Equal(10, shots.Count);
		Assert.True(target.shield + target.hull < armour);
		Assert.Equal(target.shield * 20, Play.Text("EnemyShield").Length);
		// In a fighter battle the repair button halves the time scale.
		Play.Click("repair");
		Assert.Equal(0.5f, Time.timeScale);
		// up is taken before the dash so both checks measure along the same axis.
		Vector3 up = player.transform.up;
		Play.Click("asquad");
		Host.Run(0.1f);
		// asquad dashes more than 4 units/s along up, dsquad then nearly stops it, and neither
		// spawns ally fighters here.
		Assert.True(Along(player.rigidbody2D.velocity, up) > 4);
		Play.Click("dsquad");
		Host.Run(0.1f);
		Assert.True(Along(player.rigidbody2D.velocity, up) < 1);
		Assert.Empty(GameObject.FindGameObjectsWithTag("AllyFighter"));
		// The slow is still on 5.9 s of Host.Run after the click and gone by 6.1 s.
		Host.Run(5.7f);
		Assert.Equal(0.5f, Time.timeScale);
		Host.Run(0.2f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SteeringByTapsInTouchModeAndByTheJoystick() {
		Play.Boot();
		PlayerPrefs.SetString("Options_Control", "Touch");
		PlayerControl player = Enter("Warship");
		// Touch mode shows no joystick; a tap at (640, 630) puts a marker at world (0, 3.75, 0).
		Assert.Null(GameObject.Find("Joystick"));
		Host.Tap(640, 630);
		Transform marker = GameObject.Find("TouchEffect(Clone)").transform;
		Assert.Equal(new Vector3(0, 3.75f, 0), marker.position);
		Host.Run(0.3f);
		Vector3 to = marker.position - player.transform.position;
		// The ship must face the marker to within a cosine of 0.99 after 0.3 s.
		Assert.True(Along(player.transform.right, to) > 0.99f * to.magnitude);

		Play.Click("Menu");
		Host.Run(0.5f);
		PlayerPrefs.SetString("Options_Control", "Joystick");
		player = Enter("Warship");
		// A known position and heading make the joystick's turn measurable.
		Place(player, new Vector3(-15, 8, 0), Vector3.right);
		Host.Tap(204, 176);
		Host.Run(0.3f);
		// The tap at (204, 176) must turn the ship toward the diagonal (65, 65), and the tap at
		// (139, 46) must make it face straight down.
		to = new Vector3(65, 65, 0);
		Assert.True(Along(player.transform.right, to) > 0.99f * to.magnitude);
		Host.Tap(139, 46);
		Host.Run(0.3f);
		Assert.True(-player.transform.right.y > 0.99f);
		// Joystick taps leave no touch marker, and Play.Tap on shoot fires a single shot within
		// 0.6 s.
		Assert.Null(GameObject.Find("TouchEffect(Clone)"));
		Play.Tap("shoot");
		Host.Run(0.6f);
		Assert.Single(Shots("Player"));
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>Waits for the next asteroid: it comes from an edge, inward; its way is returned.</summary>
	static Asteroid NextAsteroid(out Vector3 way) {
		AsteroidSpawn spawn = GameObject.Find("AsteroidSpawn").GetComponent<AsteroidSpawn>();
		Rigidbody2D last = spawn.asteroidInstance;
		while (spawn.asteroidInstance == last) Host.Frame();
		Transform rock = spawn.asteroidInstance.transform;
		Vector3 from = rock.position;
		// Spawns lie exactly on an edge: |x| = 23 or |y| = 14.
		Assert.True(System.Math.Abs(from.x) == 23 || System.Math.Abs(from.y) == 14);
		Host.Frame();
		// The way is measured over one frame and normalised; a negative dot product with the start
		// position means it is heading inward.
		way = rock.position - from;
		way = way * (1 / way.magnitude);
		Assert.True(Along(way, from) < 0);
		return rock.GetComponent<Asteroid>();
	}

	[Fact]
	public void AsteroidsComeFromTheEdgesSplitUnderFireAndHitTheShield() {
		Play.Boot();
		PlayerControl player = Enter("Warship");
		Host.Tap(640, 360);
		Vector3 way;
		Asteroid rock = NextAsteroid(out way);
		// The player sits 5 units behind the rock on its own path, facing the same way, so the
		// missile chases it; enemies are moved 50 units ahead.
		Place(player, rock.transform.position - way * 5, way);
		foreach (Ship enemy in Enemies()) enemy.transform.position = rock.transform.position + way * 50;
		Play.Click("missile");
		for (int i = 0; i < 180 && rock; i++) Host.Frame();
		Assert.False(rock);
		// A large asteroid destroyed by fire leaves 3 small ones tagged AsteroidSm.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("AsteroidSm").Length);
		rock = NextAsteroid(out way);
		// The second rock meets the player head on, 3 units ahead; the hit costs 3 to 5 shield and
		// leaves the hull at 60.
		Place(player, rock.transform.position + way * 3, -way);
		int shield = player.shield;
		for (int i = 0; i < 60 && rock; i++) Host.Frame();
		Assert.InRange(shield - player.shield, 3, 5);
		Assert.Equal(60, player.hull);
		Assert.Equal(player.shield, Play.Text("PlayerShield").Length);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DamageTakesTheShieldFirstThenOverflowsToTheHull() {
		Play.Boot();
		PlayerControl player = Enter("Warship");
		Ship enemy = Enemies()[0];
		// With shield 3 and hull 10, damage 2 leaves shield 1, then damage 5 spends that 1 and the
		// other 4 go to the hull, leaving 0 and 6.
		enemy.shield = 3;
		enemy.hull = 10;
		enemy.handleDamage(2);
		enemy.handleDamage(5);
		Assert.Equal(new[] { 0, 6 }, new[] { enemy.shield, enemy.hull });
		enemy.handleDamage(2);
		// One more hit of 2 leaves 4 hull points, drawn as four characters, and the empty shield
		// draws nothing.
		Assert.Equal("llll", Play.Text("EnemyHull"));
		Assert.Equal("", Play.Text("EnemyShield"));
		enemy.handleDamage(4);
		// Hull 0 destroys the ship by the next frame, pays 50 credits and spawns an explosion.
		Host.Frame();
		Assert.False(enemy);
		Assert.Equal(50, PlayerPrefs.GetInt("credits"));
		Assert.True(GameObject.Find("explosion(Clone)"));

		// From shield 90 and hull 60, damage 91 empties the shield and 1 spills over, leaving 59
		// hull.
		player.handleDamage(91);
		Assert.Equal(new[] { 0, 59 }, new[] { player.shield, player.hull });
		Assert.Equal("Computer: WARNING! Shield depleted.", Play.Text("Text"));
		player.handleDamage(30);
		Assert.Equal("Computer: Hull damage critical.", Play.Text("Text"));
		Play.Click("repair");
		// While repair is on, this 10 damage leaves the hull at 29; after 1.1 s the empty shield
		// has regenerated to 1.
		player.handleDamage(10);
		Assert.Equal(29, player.hull);
		Host.Run(1.1f);
		Assert.Equal(1, player.shield);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>A shot of 10 damage laid on the target; true while it is still flying two frames later.</summary>
	static bool Fire(Rigidbody2D prefab, string by, GameObject at, out Projectile shot) {
		// The shot appears on the target, so any collision it reacts to happens within the two
		// frames.
		shot = ((Rigidbody2D)Object.Instantiate(prefab, at.transform.position, Quaternion.identity)).GetComponent<Projectile>();
		shot.shotBy = by;
		shot.damage = 10;
		Host.Frame();
		Host.Frame();
		// The implicit Unity bool is false once the shot was destroyed, meaning it hit something.
		return shot;
	}

	static bool Fire(Rigidbody2D prefab, string by, GameObject at) {
		Projectile shot;
		return Fire(prefab, by, at, out shot);
	}

	[Fact]
	public void ProjectilesHitTheOtherSideByTagAndShooter() {
		Play.Boot();
		PlayerControl player = Enter("Warship");
		Ship enemy = Enemies()[0];
		// Puts one enemy fighter (tag EnemyFighter) in the scene; asquad then adds an ally
		// fighter.
		enemy.DeployFighters(1, 5, 5, 1, 1, 1, "Player", "Player");
		Play.Click("asquad");
		GameObject raider = GameObject.FindGameObjectWithTag("EnemyFighter"), ally = GameObject.FindGameObjectWithTag("AllyFighter");
		Asteroid rock = (Asteroid)Object.FindObjectsOfType(typeof(Asteroid))[0];
		GameObject[] targets = { player.gameObject, enemy.gameObject, raider, ally, rock.gameObject };
		// Targets are spread 40 units apart at y = 40, so each shot can only touch the object it
		// is laid on.
		for (int i = 0; i < targets.Length; i++) targets[i].transform.position = new Vector3(40 * i, 40, 0);
		Rigidbody2D laser = player.laser, knife = player.missile;
		// Shots laid on their own side, a player laser on a fighter or asteroid, and a player
		// missile on an ally all fly on.
		Assert.True(Fire(laser, "Player", player.gameObject));
		Assert.True(Fire(laser, "Enemy", enemy.gameObject));
		Assert.True(Fire(laser, "Player", raider));
		Assert.True(Fire(laser, "Player", rock.gameObject));
		Assert.True(Fire(knife, "Player", ally));
		int shield = enemy.shield;
		Assert.False(Fire(laser, "Player", enemy.gameObject));
		// A player laser on the enemy costs it 10 shield; an enemy laser on the player takes
		// shield 90 to 80 and leaves the camera off the origin.
		Assert.Equal(shield - 10, enemy.shield);
		Assert.False(Fire(laser, "Enemy", player.gameObject));
		Assert.Equal(80, player.shield);
		Assert.Equal(80, Play.Text("PlayerShield").Length);
		Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
		// A player missile destroys the enemy fighter, and an EnemyFighter missile leaves the ally
		// with 2 hull.
		Assert.False(Fire(knife, "Player", raider));
		Assert.False(raider);
		Assert.False(Fire(knife, "EnemyFighter", ally));
		Assert.Equal(2, ally.GetComponent<Ship>().hull);
		Projectile mine;
		Assert.True(Fire(knife, "Player", player.gameObject, out mine));
		// An enemy missile laid on the player's missile destroys both shots.
		Assert.False(Fire(knife, "Enemy", mine.gameObject));
		Assert.False(mine);
		Assert.False(Fire(knife, "Enemy", rock.gameObject));
		// An enemy missile on the asteroid is used up and leaves the asteroid at health 3.
		Assert.Equal(3, rock.health);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EnemiesScaleWithThePlayerAndAreWeakerAboveDifficultyThree() {
		Play.Boot();
		PlayerPrefs.SetInt("Options_Difficulty", 3);
		Story("crf", 2);
		Enemy enemy = (Enemy)Enemies()[0];
		// At difficulty 3 the story enemy has these stats; at 4 each of the first five is lower.
		Assert.Equal(new[] { 120, 180, 40, 16, 3, 5, 5, 13 }, new[] { enemy.hull, enemy.shield, enemy.laser_dmg, enemy.missile_dmg, enemy.f_missiles, enemy.f_shield, enemy.f_hull, (int)enemy.maxFightersAllowed });
		PlayerPrefs.SetInt("Options_Difficulty", 4);
		Play.Load("Battle");
		enemy = (Enemy)Enemies()[0];
		Assert.Equal(new[] { 86, 129, 29, 12, 2 }, new[] { enemy.hull, enemy.shield, enemy.laser_dmg, enemy.missile_dmg, enemy.f_missiles });
		// Replacing ships before loading BattleFighter sets which fighters appear; the first has
		// 16 hull and 16 shield, the second 31 and 31.
		GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>().ships = new[] { "crf", "crf_big" };
		Play.Load("BattleFighter");
		Assert.Equal(new[] { 16, 16, 2, 31, 31 }, Enemies().SelectMany(e => new[] { e.hull, e.shield, e.laser_dmg }).Take(5).ToArray());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AbilitiesActOnceAWhileAndTheArmorHoldsForTheRepairLevel() {
		Play.Boot();
		// A shield level of 4 gives a 120 maximum: 119 regenerates to 120 and no further.
		PlayerPrefs.SetInt("combat_shield", 4);
		PlayerControl player = Enter("Warship");
		player.shield = 119;
		Host.Run(1.1f);
		Assert.Equal(120, player.shield);
		// Each ability is clicked twice in a row; the counts of 5 show only the first click of
		// each acted.
		foreach (string ability in new[] { "missile", "dsquad", "asquad", "repair", "missile", "dsquad", "asquad", "repair" }) Play.Click(ability);
		Host.Run(1.1f);
		Assert.Equal(5, Shots("Player").Length);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("AllyFighter").Length);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("AllyDFighter").Length);
		// The four cooldown bars are 33, 39, 39 and 39 characters long after 1.1 s.
		Assert.Equal(new[] { 33, 39, 39, 39 }, new[] { "missile", "dsquad", "asquad", "repair" }.Select(b => Play.Text(b + " cooldown").Length).ToArray());
		int shield = player.shield;
		// Right after repair, 50 damage is ignored; 4 s later the same damage comes off the
		// shield.
		player.handleDamage(50);
		Assert.Equal(shield, player.shield);
		Host.Run(4);
		shield = player.shield;
		player.handleDamage(50);
		Assert.Equal(shield - 50, player.shield);
		Play.Click("boost");
		float speed = player.rigidbody2D.velocity.magnitude;
		Host.Run(0.1f);
		// boost adds more than 0.5 units/s of speed within 0.1 s.
		Assert.True(player.rigidbody2D.velocity.magnitude > speed + 0.5f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EachKillTellsTheEnemiesLeftUnlessCombatDialogueIsOffAndTheLastBringsTheWinPanel() {
		Play.Boot();
		Story("crf,ngc,aug", 0);
		Ship[] enemies = Enemies();
		enemies[0].handleDamage(1000);
		Host.Run(2.1f);
		// Each kill announces the count left, with "One enemy remaining." for the last.
		Assert.Matches("^Computer: 2 (enemies left|remaining)\\.$", Play.Text("Text"));
		enemies[1].handleDamage(1000);
		Host.Run(2.1f);
		Assert.Equal("Computer: One enemy remaining.", Play.Text("Text"));
		Assert.Null(GameObject.Find("Continue"));
		// With CombatDialogue at 0, emptying the player's shield leaves the text as it was instead
		// of a warning.
		PlayerPrefs.SetInt("CombatDialogue", 0);
		Player().handleDamage(Player().shield + 1);
		Assert.Equal("Computer: One enemy remaining.", Play.Text("Text"));
		enemies[2].handleDamage(1000);
		Host.Run(2.1f);
		// The last kill shows Continue, pauses time and brings the total to 150 credits, 50 per
		// kill.
		Assert.True(GameObject.Find("Continue"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(150, PlayerPrefs.GetInt("credits"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AsteroidHitsBreakThroughAnEmptyShieldAndOnlyLargeOnesSplit() {
		Play.Boot();
		PlayerControl player = Enter("Warship");
		Asteroid large = GameObject.Find("AsteroidSpawn").GetComponent<AsteroidSpawn>().asteroid.GetComponent<Asteroid>();
		player.shield = 2;
		// A large asteroid laid on a player with shield 2 drives the shield below zero and costs 2
		// to 4 hull.
		Object.Instantiate(large, player.transform.position, Quaternion.identity);
		Host.Run(0.05f);
		Assert.True(player.shield <= -1 && player.hull <= 58 && player.hull >= 56);
		Ship enemy = Enemies()[0];
		int armour = enemy.shield + enemy.hull;
		Object.Instantiate(large, enemy.transform.position, Quaternion.identity);
		Host.Run(0.05f);
		// The same asteroid on an enemy costs it 2 to 4 of shield plus hull.
		Assert.InRange(armour - enemy.shield - enemy.hull, 2, 4);
		Asteroid small = ((Rigidbody2D)Object.Instantiate(large.small, new Vector3(0, 40, 0), Quaternion.identity)).GetComponent<Asteroid>();
		// A small asteroid at health 0 is destroyed by the next frame and makes no smaller pieces.
		small.health = 0;
		Host.Frame();
		Assert.False(small);
		Assert.Empty(GameObject.FindGameObjectsWithTag("AsteroidSm"));
		Assert.Empty(Host.Exceptions);
	}
}
