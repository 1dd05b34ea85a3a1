/*
 * Tests for sound, visual effects, GUI helpers, the score board, debug keys, persistent managers
 * and the serializer, in two styles. Play.Boot runs the whole game through its menus. Host.Reset
 * builds a bare scene by hand with Levels.Make, and a Host.LevelLayout callback fills each level
 * that Application.LoadLevel opens. Sounds are checked through the "One shot audio" objects that
 * Unity creates for clips played at a point. Timed effects are checked just before and just after
 * the moment each one changes or disappears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EffectsTests {
	/// <summary>
	/// Manager types that must stay exactly one instance, and the same instance, across level
	/// loads.
	/// </summary>
	static readonly Type[] persistent = { typeof(SaveManager), typeof(Serializer), typeof(SaveWrapper), typeof(DialogueManager), typeof(CombatStateManager), typeof(OptionsWrapper), typeof(CombatSplash), typeof(MainSoundEffectsHelper), typeof(ButtonManager) };

	static float Angle(Transform t) {
		// The z rotation in degrees, read from the right vector.
		return Mathf.Atan2(t.right.y, t.right.x) * Mathf.Rad2Deg;
	}

	static GameObject[] Tagged(string tag) {
		return GameObject.FindGameObjectsWithTag(tag);
	}

	static string[] OneShots() {
		// Only sources named "One shot audio" count; a finished one-shot destroys itself, so the
		// list shows what is still playing.
		return Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.name == "One shot audio").Select(a => a.clip.name).ToArray();
	}

	static string[] Volumes() {
		// Pairs each clip with its volume, e.g. "explosion 0.7", so tests can check volumes.
		return Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.name == "One shot audio").Select(a => a.clip.name + " " + a.volume).ToArray();
	}

	/// <summary>Main Menu, Battles, then the given button, and waits for the level.</summary>
	static void Enter(string button, float wait) {
		Play.Click("Battles");
		Host.Run(0.5f);
		Play.Click(button);
		// The wait is a parameter because the shop needs 2.5 s and battles 1.5 s.
		Host.Run(wait);
	}

	/// <summary>A copy of the shot, fired by the given side, laid on the target.</summary>
	static void Hit(Rigidbody2D shot, string by, Transform at) {
		((Rigidbody2D)Object.Instantiate(shot, at.position, Quaternion.identity)).GetComponent<Projectile>().shotBy = by;
	}

	[Fact]
	public void SoundsPlayByNameAndMusicStartsFadesAndStops() {
		Play.Boot();
		Play.Click("New Game");
		Assert.Equal(new[] { "beep-glitchy" }, OneShots());
		// The click's beep is over within 1 s, and the Dialogue level plays bgm_mellow_s.
		Host.Run(1);
		Assert.Empty(OneShots());
		AudioSource music = GameObject.Find("Sounds").audio;
		Assert.Equal("Dialogue", Application.loadedLevelName);
		Assert.Equal("bgm_mellow_s", music.clip.name);
		Assert.True(music.isPlaying);

		MainSoundEffectsHelper sounds = music.GetComponent<MainSoundEffectsHelper>();
		// Invoke calls the helper's methods by name with no delay; bgm_sad switches the clip and
		// fadeout takes the volume to 0 over about 1 s, about half at 0.5 s.
		sounds.Invoke("bgm_sad", 0);
		sounds.Invoke("fadeout", 0);
		Host.Run(0.5f);
		Assert.Equal("bgm_sad_s", music.clip.name);
		Assert.InRange(music.volume, 0.4f, 0.6f);
		Host.Run(0.6f);
		Assert.True(music.volume <= 0);
		// fadein climbs back to at least 1 at the same rate.
		sounds.Invoke("fadein", 0);
		Host.Run(0.5f);
		Assert.InRange(music.volume, 0.4f, 0.6f);
		Host.Run(0.6f);
		Assert.True(music.volume >= 1);
		// nomusic stops the music; beep and beep2 play beep-glitchy and knife_sheath5.
		sounds.Invoke("nomusic", 0);
		sounds.Invoke("beep", 0);
		sounds.Invoke("beep2", 0);
		Host.Frame();
		Assert.False(music.isPlaying);
		Assert.Equal(new[] { "beep-glitchy", "knife_sheath5" }, OneShots());
		// After nosounds only knife_sheath5 is still playing.
		sounds.nosounds();
		Host.Frame();
		Assert.Equal(new[] { "knife_sheath5" }, OneShots());

		PlayerPrefs.SetString("Options_SFX", "Off");
		PlayerPrefs.SetString("Options_Music", "Off");
		// The 1 s wait lets the earlier one-shots end; with both options Off, Backlog and bgm_sad
		// play nothing.
		Host.Run(1);
		Play.Click("Backlog");
		sounds.Invoke("bgm_sad", 0);
		Host.Frame();
		Assert.Empty(OneShots());
		Assert.False(music.isPlaying);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SoundEffectsHelperPlaysItsClipsFromTheLatestInstance() {
		Host.Reset(1);
		Levels.Make("Effects").AddComponent<SoundEffectsHelper>();
		// The second helper at (2, 3) is the one Instance points to.
		SoundEffectsHelper helper = Levels.Make("Effects", null, 2, 3).AddComponent<SoundEffectsHelper>();
		Levels.Clips(helper);
		Assert.Same(helper, SoundEffectsHelper.Instance);
		string[] names = { "hit", "throw", "buy", "ting", "wood" };
		// Builds each method name from the clip name: "hit" becomes "MakeHitSound", which plays
		// the clip named hitSound.
		foreach (string name in names) helper.SendMessage("Make" + char.ToUpper(name[0]) + name.Substring(1) + "Sound");
		Assert.Equal(names.Select(n => n + "Sound"), OneShots());
		// The one-shot plays at the helper's position.
		Assert.Equal(new Vector3(2, 3, 0), GameObject.Find("One shot audio").transform.position);
	}

	[Fact]
	public void ShopSoundsPlayAtFullAndBattleSoundsAtTheirVolumesUntilSfxIsOff() {
		Play.Boot();
		Enter("Upgrades", 2.5f);
		Play.Tap("combat_shield");
		UpgradeSoundHelper.Instance.Error();
		UpgradeSoundHelper.Instance.Beep();
		// Shop sounds play at volume 1.
		Assert.Equal(new[] { "purchase 1", "error 1", "beep 1" }, Volumes());

		Play.Click("Back");
		Host.Run(0.5f);
		Enter("Warship", 1.5f);
		Transform player = GameObject.FindGameObjectWithTag("Player").transform, enemy = Tagged("Enemy")[0].transform;
		Rigidbody2D laser = player.GetComponent<PlayerControl>().laser, knife = player.GetComponent<PlayerControl>().missile;
		Play.Click("shoot");
		Host.Run(0.6f);
		Hit(laser, "Player", enemy);
		Hit(knife, "Player", enemy);
		Hit(knife, "Enemy", player);
		Host.Run(0.05f);
		// Battle sounds have their own volumes: charge and laser 0.5, and explosions at 0.7, 0.4
		// and 0.2.
		Assert.Superset(new HashSet<string> { "main_laser_charge 0.5", "main_laser 0.5", "explosion 0.7", "explosion 0.4", "explosion 0.2" }, new HashSet<string>(Volumes()));
		// After SFX is set Off, a shot 1 s later plays nothing.
		PlayerPrefs.SetString("Options_SFX", "Off");
		Host.Run(1);
		Play.Click("shoot");
		Host.Run(0.6f);
		Assert.Empty(Volumes());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EffectsSpinDriftSpawnFollowAndGoInTime() {
		Host.Reset(1);
		SpriteRenderer blood = Levels.Make("Blood").AddComponent<SpriteRenderer>();
		blood.gameObject.AddComponent<BloodEffect>();
		GameObject slash = Levels.Make("Slash");
		slash.transform.position = new Vector3(1, 2, 5);
		slash.AddComponent<SlashEffect>();
		Transform spinner = Levels.Make("Spinner").AddComponent<SelectionSpinner>().transform;
		Transform rock = Levels.Make("Rock").AddComponent<Moving_Asteroid>().transform;
		Moving_Ship ship = Levels.Make("Ship").AddComponent<Moving_Ship>();
		Rigidbody2D body = ship.gameObject.AddComponent<Rigidbody2D>();
		ship.speed = 10;
		// The ship's thrust lasts only while limit counts down; once it reaches 0 the velocity
		// stays fixed.
		ship.limit = 0.1f;
		SpriteRenderer screen = Levels.Make("Screen").AddComponent<SpriteRenderer>();
		screen.gameObject.AddComponent<ScreenEffect>();
		GameObject shield = Levels.Make("ShieldEffect");
		shield.AddComponent<SpriteRenderer>();
		shield.AddComponent<DamageEffect>();
		// Registers shield as a prefab, so the instantiated copy is named ShieldEffect(Clone).
		Host.Prefab(shield);
		SpriteRenderer[] hits = { Levels.Make("Hit").AddComponent<SpriteRenderer>(), ((GameObject)Object.Instantiate(shield)).GetComponent<SpriteRenderer>() };
		hits[0].gameObject.AddComponent<DamageEffect>();

		GameObject planet = Levels.Make("Planet");
		planet.tag = "Planet";
		planet.AddComponent<backgroundScroll>();
		// The spawner at (-20, 3) copies the planet prefab.
		Host.Prefab(planet);
		Levels.Make("Planets", null, -20, 3).AddComponent<backgroundSpawn>().bg = planet.transform;

		GameObject enemy = Levels.Make("Enemy");
		enemy.tag = "Enemy";
		Host.Prefab(enemy);
		EnemySpawn spawner = Levels.Make("Spawner").AddComponent<EnemySpawn>();
		spawner.Enemy = enemy.AddComponent<Rigidbody2D>();
		// Each enemy spawn lowers endTime by 0.1, down to 0.95: 1.15, then 1.05, then 0.95.
		spawner.endTime = 1.15f;
		Vector3[] points = new Vector3[7];
		for (int i = 0; i < 7; i++) {
			points[i] = new Vector3(i, -4, 0);
			// The spawner's points are public fields spawn1 to spawn7, set by reflection; each is
			// recorded so spawns can be matched.
			typeof(EnemySpawn).GetField("spawn" + (i + 1)).SetValue(spawner, Levels.Make("Point", null, i, -4).transform);
		}

		CameraFollow follow = Levels.Make("Main Camera").AddComponent<CameraFollow>();
		follow.target = Levels.Make("Target", null, 100, 1).transform;
		follow.min_x = follow.min_y = -5;
		// The camera must stay inside x and y from -5 to 5.
		follow.max_x = follow.max_y = 5;

		Host.Frame();
		// On the first frame the slash moves up 0.5 and its z becomes 0.
		Assert.Equal(new Vector3(1, 2.5f, 0), slash.transform.position);
		// The target at (100, 1) is clamped to x = 5, while y starts at 0.1 and only later reaches
		// 1; the camera keeps z = -10.
		Assert.Equal(new Vector3(5, 0.1f, -10), follow.transform.position);
		float turn = Angle(rock);
		Assert.NotEqual(0, turn);
		Assert.Single(Tagged("Enemy"));
		Assert.Equal(new Color(1, 1, 1, 1), screen.color);
		// A damage effect on a plain object turns (0, 0.8, 1), while the ShieldEffect clone turns
		// (0, 1, 0.6).
		Assert.Equal(new Color(0, 0.8f, 1, 1), hits[0].color);
		Assert.Equal(new Color(0, 1, 0.6f, 1), hits[1].color);

		Host.Run(0.5f);
		// Screen and hit effects fade to half alpha by 0.5 s, hits drift up to y 1.5–1.6, and all
		// are gone by 1 s.
		Assert.InRange(screen.color.a, 0.45f, 0.55f);
		Assert.All(hits, h => Assert.InRange(h.color.a, 0.45f, 0.55f));
		Assert.All(hits, h => Assert.InRange(h.transform.position.y, 1.5f, 1.6f));
		Host.Run(0.5f);
		Assert.False(screen);
		Assert.All(hits, h => Assert.False(h));
		// After 61 frames at 60 per second, the spinner has turned 100 degrees per second × 61/60
		// s, and the rock has turned 61 times its first-frame step.
		Assert.Equal(100 * 61 / 60f, Angle(spinner), 0.01);
		Assert.Equal(61 * turn, Angle(rock), 0.01);
		Assert.True(ship.limit <= 0);
		float speed = body.velocity.x;
		Assert.InRange(speed, 1.9f, 2.3f);
		GameObject first = Assert.Single(Tagged("Planet"));
		// The first planet has drifted from x = -20 to about -14 after about 1 s.
		Assert.InRange(first.transform.position.x, -14.5f, -13.5f);
		Assert.Equal(3, first.transform.position.y);
		Assert.Equal(1.05f, spawner.endTime, 3);
		Assert.True(slash);
		Assert.Equal("Default", blood.sortingLayerName);

		// By 3.2 s the slash is gone, the blood has moved to layer NodeGrid order 1, a second
		// planet exists, and four enemies sit on the spawn points.
		Host.Run(2.2f);
		Assert.False(slash);
		Assert.Equal("NodeGrid", blood.sortingLayerName);
		Assert.Equal(1, blood.sortingOrder);
		Assert.Equal(2, Tagged("Planet").Length);
		Assert.Equal(4, Tagged("Enemy").Length);
		Assert.All(Tagged("Enemy"), e => Assert.Contains(e.transform.position, points));
		Assert.Equal(0.95f, spawner.endTime, 3);
		Assert.Equal(speed, body.velocity.x);
		Assert.Equal(new Vector3(5, 1, -10), follow.transform.position);

		// By 7.3 s the first planet is gone; the blood lasts past 12.9 s and is gone by 13.3 s.
		Host.Run(4.1f);
		Assert.False(first);
		Assert.Equal(2, Tagged("Planet").Length);
		Assert.Equal(0.95f, spawner.endTime, 3);
		Host.Run(5.6f);
		Assert.True(blood);
		Host.Run(0.4f);
		Assert.False(blood);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BattleBlastsSparksAndTouchMarkersGoInTime() {
		Play.Boot();
		Enter("Warship", 1.5f);
		// The tap leaves a touch marker whose lifetime is checked at the end.
		Host.Tap(640, 630);
		Ship enemy = Tagged("Enemy")[0].GetComponent<Ship>();
		Vector3 at = enemy.transform.position;
		enemy.handleDamage(1000);
		GameObject blast = GameObject.Find("explosion(Clone)"), spark = GameObject.Find("spark(Clone)"), touch = GameObject.Find("TouchEffect(Clone)");
		// The battle explosion is spawned at twice the prefab's scale of 3.
		Assert.Equal(new Vector3(6, 6, 1), blast.transform.localScale);
		Assert.Equal(new Vector3(3, 3, 1), VisualEffects.Instance.explosion.transform.localScale);
		Assert.Equal(at, spark.transform.position);
		// The spark lives between 0.45 and 0.55 s, the blast between 1.05 and 1.55 s, and the
		// touch marker between 1.65 and 1.75 s.
		Host.Run(0.45f);
		Assert.True(spark);
		Host.Run(0.1f);
		Assert.False(spark);
		Assert.True(blast);
		Host.Run(0.5f);
		Assert.False(blast);
		Host.Run(0.6f);
		Assert.True(touch);
		Host.Run(0.1f);
		Assert.False(touch);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RouteIconsShowEachRoutesScore() {
		Play.Boot();
		Play.Click("New Game");
		Host.Run(0.5f);
		PlayerPrefs.SetInt("RouteA", 5);
		PlayerPrefs.SetInt("RouteC", 1);
		Play.Click("Map");
		Host.Run(0.5f);
		// Alpha rises 0.03 per point of route score from 0.15: score 5 gives 0.3, 0 gives 0.15 and
		// 1 gives 0.18.
		Assert.Equal(new[] { 0.3f, 0.15f, 0.18f }, new[] { "RouteA", "RouteB", "RouteC" }.Select(n => GameObject.Find(n).guiTexture.color.a));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GuiHelpersScaleFadeCountShowBarsAndEndTheGame() {
		Host.Reset(1);
		Host.SetScreen(1024, 768);
		GUITexture art = Levels.Make("Art").AddComponent<GUITexture>();
		// On a 1024×768 screen, a widthSize of 4 makes the 200×50 texture 1024/4 = 256 wide with
		// its aspect kept, 64 high; heightSize 4 makes 50×100 into 96×192.
		art.texture = new Texture2D { width = 200, height = 50 };
		art.gameObject.AddComponent<GUITextureScale>().widthSize = 4;
		art.gameObject.AddComponent<GuiRatioFixer>();
		GUITexture tall = Levels.Make("Tall").AddComponent<GUITexture>();
		tall.texture = new Texture2D { width = 50, height = 100 };
		tall.gameObject.AddComponent<GUITextureScale>().heightSize = 4;
		GUIText font = Levels.Label("Font", "");
		font.gameObject.AddComponent<FontSize>().custom = 32;
		GUIText count = Levels.Label("Count", "");
		count.gameObject.AddComponent<enemyCount>();
		PlayerPrefs.SetInt("enemies", 3);
		GUIText title = Levels.Label("Title", "");
		title.gameObject.AddComponent<TitleFade>();
		GUIText fade = Levels.Label("Fade", "");
		fade.gameObject.AddComponent<GUITextFadeIn>();
		GUICredits credits = Levels.Label("Credits", "").gameObject.AddComponent<GUICredits>();
		credits.StartCoroutine(credits.UpdateCredits(12));

		Host.Run(0.25f);
		Assert.Equal(new Rect(0, 0, 256, 64), art.pixelInset);
		Assert.Equal(new Rect(0, 0, 96, 192), tall.pixelInset);
		// GuiRatioFixer scales x by the screen ratio 1024/768 = 4/3.
		Assert.Equal(4 / 3f, art.transform.localScale.x, 3);
		Assert.Equal(32, font.fontSize);
		Assert.Equal(20, count.fontSize);
		Assert.Equal("3", count.text);
		// TitleFade reaches only 0.1–0.2 alpha at 0.25 s, while GUITextFadeIn is already near 0.5.
		Assert.InRange(title.color.a, 0.1f, 0.2f);
		Assert.InRange(fade.color.a, 0.45f, 0.55f);
		Assert.Equal("1c", credits.guiText.text);
		// Disabling and re-enabling the fade restarts it from alpha 0.
		fade.gameObject.SetActive(false);
		fade.gameObject.SetActive(true);
		Assert.Equal(0, fade.color.a);
		Host.Run(2);
		Assert.InRange(title.color.a, 1, 1.02f);
		// Credits count up to the amount given, with the suffix c.
		Assert.Equal("12c", credits.guiText.text);

		Host.SetScreen(1280, 720);
		ScoreBoard board = null;
		Host.LevelLayout = level => {
			if (level == "Board") {
				GameObject save = Levels.Make("SaveManager");
				save.AddComponent<SaveManager>().serializer = save.AddComponent<Serializer>();
				Enemy enemy = Levels.Make("Enemy").AddComponent<Enemy>();
				// The enemy is disabled so it does not run; the bar reads its shield, "III" for 5
				// and "I" for 2.
				enemy.enabled = false;
				enemy.shield = 5;
				Levels.Label("Bar", "").gameObject.AddComponent<EnemyHPGUI>().fontScale = 40;
				board = Levels.Make("ScoreBoard").AddComponent<ScoreBoard>();
				board.contButton = Levels.Make("Continue");
				foreach (string field in new[] { "value_1", "value_2", "value_3", "value_4", "sp_1", "sp_2" }) typeof(ScoreBoard).GetField(field).SetValue(board, Levels.Label(field, ""));
			} else if (level == "Over" || level == "Win") {
				GameObject player = Levels.Make("Player");
				player.tag = "Player";
				player.AddComponent<SpriteRenderer>();
				Levels.Make("Booster", player.transform).AddComponent<SpriteRenderer>();
				GameObject screen = Levels.Make("Screen");
				if (level == "Over") screen.AddComponent<GameOverScript>();
				else screen.AddComponent<Light>().gameObject.AddComponent<GameWinScript>();
			}
		};
		Application.LoadLevel("Board");
		Host.Frame();
		Host.Frame();
		GUIText bar = GameObject.Find("Bar").guiText;
		Assert.Equal("III", bar.text);
		// A fontScale of 40 becomes font size 32 on the 1280×720 screen.
		Assert.Equal(32, bar.fontSize);
		Assert.Equal(0.8f, bar.color.g);
		GameObject.Find("Enemy").GetComponent<Enemy>().shield = 2;
		Host.Frame();
		Assert.Equal("I", bar.text);

		PlayerPrefs.SetInt("Upgrade_SP", 10);
		// EndGame hides Continue, adds the fifth value to Upgrade_SP (10 + 2) and saves to Save0;
		// the totals then count up over about 3 s before time pauses.
		board.EndGame(50, 3, 80, 133, 2, 1);
		Assert.False(board.contButton.activeSelf);
		Assert.Equal("30", board.value_1.text);
		Assert.Equal(12, PlayerPrefs.GetInt("Upgrade_SP"));
		Assert.Equal(1, PlayerPrefs.GetInt("Upgrade_UP"));
		Assert.True(PlayerPrefs.HasKey("Save0"));
		Host.Run(2);
		Assert.Equal(1, Time.timeScale);
		Host.Run(1);
		Assert.Equal(new[] { "50", "3", "80", "133", "2", "1" }, new[] { board.value_1, board.value_2, board.value_3, board.value_4, board.sp_1, board.sp_2 }.Select(l => l.text));
		Assert.Equal(0, Time.timeScale);

		foreach (string level in new[] { "Over", "Win" }) {
			foreach (string next in new[] { "House", "StartMenu" }) {
				// Both end scripts pause time, so each pass first sets it back to 1.
				Time.timeScale = 1;
				Application.LoadLevel(level);
				Host.Frame();
				Host.Frame();
				Assert.Equal(0, Time.timeScale);
				// The player's own and child renderers are all hidden, and the win screen's light
				// is off.
				Assert.All(GameObject.Find("Player").GetComponentsInChildren<SpriteRenderer>(), s => Assert.False(s.enabled));
				if (level == "Win") Assert.Equal(0, GameObject.Find("Screen").light.intensity);
				// A tap at y = 480 loads House and at y = 240 loads StartMenu.
				Host.Tap(640, next == "House" ? 480 : 240);
				Assert.Equal(next, Application.loadedLevelName);
			}
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PersistentObjectsSurviveLoadsAndDebugKeysWinClearResetAndLeave() {
		Play.Boot();
		Object[] kept = persistent.Select(t => Object.FindObjectsOfType(t)[0]).ToArray();
		Enter("Warship", 1.5f);
		Host.SetDebugBuild(false);
		// In a non-debug build V, X and C do nothing: no win, no credits, and Sequence is kept.
		foreach (KeyCode key in new[] { KeyCode.V, KeyCode.X, KeyCode.C }) Host.Key(key);
		Assert.False(GameObject.Find("GameWin"));
		Assert.Equal(0, PlayerPrefs.GetInt("credits"));
		Assert.True(PlayerPrefs.HasKey("Sequence"));
		Host.SetDebugBuild(true);
		// With the debug build on, V wins at once, pauses time and shows the score headings.
		Host.Key(KeyCode.V);
		Host.Frame();
		Assert.True(GameObject.Find("GameWin"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "Damage", "Turns", "HP", "Total" }, new[] { "Score0", "Score1", "Score2", "Score3" }.Select(Play.Text));
		Play.Click("Return");
		Play.Click("New Game");
		Host.Run(0.5f);
		Assert.Equal("Dialogue", Application.loadedLevelName);
		// After two level loads each manager is still one instance, the same one recorded at boot.
		Assert.Equal(kept, persistent.Select(t => Assert.Single(Object.FindObjectsOfType(t))));

		// X sets credits by paid state: 1000 unpaid, 5000 paid; it also removes Upgrade_SP and
		// writes the paid key.
		Host.Key(KeyCode.X);
		Assert.Equal(1000, PlayerPrefs.GetInt("credits"));
		Assert.False(PlayerPrefs.HasKey("Upgrade_SP"));
		Assert.True(PlayerPrefs.HasKey("paid"));
		PlayerPrefs.SetInt("paid", 1);
		Host.Key(KeyCode.X);
		Assert.Equal(5000, PlayerPrefs.GetInt("credits"));
		Assert.Equal(1, PlayerPrefs.GetInt("paid"));
		// C deletes the keys, credits and paid included.
		Host.Key(KeyCode.C);
		Assert.False(PlayerPrefs.HasKey("credits") || PlayerPrefs.HasKey("paid"));

		// Q leaves the dialogue marked finished and loads Navigation.
		Host.Key(KeyCode.Q);
		Assert.Equal("Navigation", Application.loadedLevelName);
		Assert.True(GameObject.Find("DialogueManager").GetComponent<DialogueManager>().finished);
		Assert.Equal(kept, persistent.Select(t => Assert.Single(Object.FindObjectsOfType(t))));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SerializerRoundTripsAndProgressionStatsGoOnNodesInNavOrder() {
		Host.Reset(1);
		Host.LevelLayout = level => {
			Levels.Make("NavigationManager").AddComponent<NavigationManager>();
			GameObject save = Levels.Make("SaveManager");
			save.AddComponent<SaveManager>().serializer = save.AddComponent<Serializer>();
			// Nodes are made out of nav order, so the checks show that values follow navOrder, not
			// creation order.
			foreach (int order in new[] { 2, 0, 1 }) {
				GameObject node = Levels.Make("Node" + order);
				node.tag = "Node";
				node.AddComponent<NavNode>().navOrder = order;
			}
		};
		Application.LoadLevel("Map");
		Host.Frame();
		SaveManager manager = GameObject.Find("SaveManager").GetComponent<SaveManager>();
		Serializer serializer = manager.serializer;
		string[] words = { "01 - The Mechanic", "", "b" };
		// Round trips keep empty strings and negative numbers.
		Assert.Equal(words, serializer.DeserializeStringData(serializer.SerializeStringData(words)));
		int[] numbers = { 3, -1, 40 };
		Assert.Equal(numbers, serializer.DeserializeIntData(serializer.SerializeIntData(numbers)));
		Assert.Equal("", serializer.SerializeIntData(new int[0]));
		// An empty array serializes to "", but deserializing "" throws, so that trip does not
		// round-trip.
		Assert.Throws<FormatException>(() => serializer.DeserializeIntData(""));

		// "5;6;7" gives navOrder 0 the 5 and navOrder 2 the 7, and GetProgressionStats returns the
		// same string.
		manager.SetProgressionStatsOnNav("5;6;7");
		Assert.Equal(7, GameObject.Find("Node2").GetComponent<NavNode>().storyProg);
		Assert.Equal(5, GameObject.Find("Node0").GetComponent<NavNode>().storyProg);
		Assert.Equal("5;6;7", manager.GetProgressionStats());
		// Four values with only three nodes throws.
		Assert.Throws<IndexOutOfRangeException>(() => manager.SetProgressionStatsOnNav("1;2;3;4"));
		Assert.Empty(Host.Exceptions);
	}
}
