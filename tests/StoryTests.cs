// The story jobs, played from the start through the Dialogue and Navigation levels.
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class StoryTests {
	static void NewGame() {
		Play.Boot();
		Go("New Game");
	}

	/// <summary>Presses a button and waits for its action and the level it loads.</summary>
	static void Go(string name) {
		Play.Click(name);
		Host.Run(1);
	}

	/// <summary>Taps the story on, then runs the frame in which the music it names starts.</summary>
	static void Taps(int count) {
		for (int i = 0; i < count; i++) {
			Host.Tap(600, 300);
			Host.Frame();
		}
	}

	/// <summary>Taps the map node at world x (on the middle line) and waits for the walk.</summary>
	static void TapNode(float x) {
		// Screen x is 640 plus 72 per world unit, so TapNode(2) taps (784, 360).
		Host.Tap(640 + x * 72, 360);
		Host.Run(2);
	}

	static string Text() {
		return Play.Text("Text");
	}

	static string Pref(string key) {
		return PlayerPrefs.GetString(key);
	}

	static Vector3 Player() {
		return GameObject.Find("NavPlayer").transform.position;
	}

	[Fact]
	public void TapsReadTheStoryAndChangeBackgroundAndMusic() {
		NewGame();
		SpriteRenderer background = GameObject.Find("background").GetComponent<SpriteRenderer>();
		AudioSource music = GameObject.Find("Sounds").audio;
		Assert.Equal("The engines fell silent over the old city.", Text());
		Assert.Equal("city", background.sprite.name);
		Assert.Equal("bgm_mellow_s", music.clip.name);
		Taps(1);
		Assert.Equal("Kes: Another night, another broken ship.", Text());
		// lineNumber records the script line of the shown text, which is 3 after one tap.
		Assert.Equal(3, PlayerPrefs.GetInt("lineNumber"));
		// LineText mirrors the shown line.
		Assert.Equal(Text(), Pref("LineText"));
		Taps(1);
		Assert.Equal("Rain hammered the hangar roof.", Text());
		Assert.Equal("hangar", background.sprite.name);
		Assert.Equal("hangar", Pref("currentBG"));
		// The playing clip carries an _s suffix, while the stored currentBGM name has none.
		Assert.Equal("env_rain_s", music.clip.name);
		Assert.Equal("env_rain", Pref("currentBGM"));
		Taps(3);
		Assert.Equal("Kes: Fix it, or sell it for scrap?", Text());
		Assert.Equal(8, PlayerPrefs.GetInt("lineNumber"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BacklogShowsTheLastLinesAndHoldsReading() {
		NewGame();
		Taps(2);
		// Backlog shows the last three lines joined by newlines, and while it is open, taps do not
		// move the story on.
		Play.Click("Backlog");
		string backlog = "The engines fell silent over the old city.\nKes: Another night, another broken ship.\nRain hammered the hangar roof.";
		Assert.Equal(backlog, Text());
		Taps(1);
		Assert.Equal(backlog, Text());
		// Closing it brings back the current line, and reading goes on from there.
		Play.Click("Backlog");
		Assert.Equal("Rain hammered the hangar roof.", Text());
		Taps(1);
		Assert.Equal("Kes: Fix it, or sell it for scrap?", Text());
	}

	[Fact]
	public void RouteChoiceCountsOnceAndReadsOnAtItsLine() {
		NewGame();
		Taps(4);
		Assert.Equal(new[] { "Fix the engine.", "Call the guard.", "Wait a moment." }, new[] { "Route1", "Route2", "Route3" }.Select(Play.Text).ToArray());
		// Route3 counts once in RouteC and sets RouteCompleted to 11; the later Route1 pick leaves
		// RouteA at 0.
		Go("Route3");
		Assert.Equal("Kes: Let me think again.", Text());
		Assert.Equal(1, PlayerPrefs.GetInt("RouteC"));
		Assert.Equal(11, PlayerPrefs.GetInt("RouteCompleted"));
		Taps(1);
		Go("Route1");
		Assert.Equal("Kes: I will fix it myself.", Text());
		Assert.Equal(0, PlayerPrefs.GetInt("RouteA"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BattleLineShowsTheSplashAndLoadsTheBattleUnlessBattlesAreOff() {
		NewGame();
		// Map, then Story, opens the next story, and two taps reach its battle line.
		Go("Map");
		Go("Story");
		Taps(2);
		Assert.Equal("Battle Starting...", Play.Text("SplashText"));
		// fromDialogue is set before the level changes; the battle loads one second later.
		Assert.True(GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>().fromDialogue);
		Assert.Equal("Dialogue", Application.loadedLevelName);
		Host.Run(1);
		Assert.Equal("Battle", Application.loadedLevelName);

		NewGame();
		// With battles off, the battle line is passed over, and two more taps end the story in
		// Navigation.
		PlayerPrefs.SetString("Options_Battle", "Off");
		Go("Map");
		Go("Story");
		Taps(2);
		Assert.Equal("Kes: That was close.", Text());
		Taps(2);
		Assert.Equal("Navigation", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StoryEndUnlocksItsNodeAndMapSkipsTheSaveDuringChoices() {
		NewGame();
		Taps(4);
		// Leaves while the route choice is up; the loop waits for the level to change, with no
		// frame limit.
		Play.Click("Map");
		while (Application.loadedLevelName == "Dialogue") Host.Frame();
		// No save is written, and the next node stays locked while a choice is open.
		Assert.Equal("", Pref("Save0"));
		Host.Run(1);
		Assert.False(GameObject.Find("02 - The Docks").GetComponent<Node>().walkable);

		NewGame();
		Taps(4);
		// Finishing the story through a choice unlocks 02 - The Docks.
		Go("Route2");
		Taps(2);
		Host.Run(1);
		Assert.Equal("Navigation", Application.loadedLevelName);
		Assert.True(GameObject.Find("02 - The Docks").GetComponent<Node>().walkable);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MapWalksToOpenNodesSwitchesSequencesAndGoesBackToTheMenu() {
		NewGame();
		Go("Map");
		// The player starts on the first node at x = -2; tapping x = 0 leaves it there, and
		// tapping x = 2 walks to that node and records its level.
		Assert.Equal(new Vector3(-2, 0, 0), Player());
		Assert.Equal("01 - The Mechanic", Play.Text("CityTitle"));
		Assert.Equal("Story", Play.Text("Story"));
		TapNode(0);
		Assert.Equal(new Vector3(-2, 0, 0), Player());
		TapNode(2);
		Assert.Equal(new Vector3(2, 0, 0), Player());
		Assert.Equal("03 - The Gate", Play.Text("CityTitle"));
		Assert.Equal("03 - The Gate", Pref("CurrentLevel"));
		Assert.Contains("/03 - The Gate/", Pref("Save0"));
		Assert.Equal("Next story", Play.Text("Story"));
		// Next switches to sequence 2 and its first level; Prev goes back to sequence 1.
		Go("Next");
		Assert.Equal("2", Play.Text("SequenceLabel"));
		Assert.Equal("04 - The Outpost", Play.Text("CityTitle"));
		Go("Prev");
		Assert.Equal("01 - The Mechanic", Play.Text("CityTitle"));
		Go("Menu");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StoryButtonStartsANewStoryOrGoesOnWhereItStopped() {
		NewGame();
		// The first Story press opens a new story; once a line of it has been read, the button
		// says Continue and resumes at the next line.
		Taps(1);
		Go("Map");
		Go("Story");
		Assert.Equal("Kes: Somebody is in the hangar.", Text());
		Taps(1);
		Go("Map");
		Assert.Equal("Continue", Play.Text("Story"));
		Go("Story");
		Assert.Equal("Stranger: Only a friend. And the drones behind me.", Text());
	}

	[Fact]
	public void EndingNodeOpensOnlyWhenItsRouteHasForty() {
		NewGame();
		// With RouteB at 39, the tap on the ending node stays at 04 - The Outpost; at 40, after a
		// round trip through Story reloads the map, it walks on to 05 - The Last Light.
		PlayerPrefs.SetInt("RouteB", 39);
		Go("Map");
		Go("Next");
		TapNode(2);
		Assert.Equal("04 - The Outpost", Pref("CurrentLevel"));
		PlayerPrefs.SetInt("RouteB", 40);
		Go("Story");
		Go("Map");
		TapNode(2);
		Assert.Equal("05 - The Last Light", Pref("CurrentLevel"));
	}

	[Fact]
	public void SaveSlotOnTheMapHoldsTheStateAndLabelsIt() {
		NewGame();
		Go("Map");
		Go("Save");
		// Picking a slot copies the current Save0 string into it, and its label shows S1 with the
		// level split onto two lines.
		Go("Save3");
		Assert.Equal(Pref("Save0"), Pref("Save3"));
		Go("Save");
		Assert.Equal("S1 | 01\n The Mechanic", Play.Text("Save3"));
	}

	[Fact]
	public void ChapterBeepsAndRestartsReadingAtItsLineOfBookOne() {
		NewGame();
		Play.Click("Chapters");
		Host.Run(1.5f);
		// The beep plays at once; half a second later, reading restarts at the chapter's line, and
		// one tap ends that story on the map.
		Play.Click("Chapter 7");
		Assert.Equal("beep-glitchy", GameObject.Find("One shot audio").audio.clip.name);
		Host.Run(0.5f);
		Assert.Equal("Kes: The summit at last.", Text());
		Assert.Equal(9574, PlayerPrefs.GetInt("lineNumber"));
		Taps(1);
		Host.Run(1);
		Assert.Equal("Navigation", Application.loadedLevelName);
		Assert.True(GameObject.Find("02 - The Docks").GetComponent<Node>().walkable);
	}

	[Fact]
	public void DialogueTapsShowAnAdEveryAdLimitTapsUnlessPaid() {
		NewGame();
		// With adLimit 2, the first tap requests no interstitial and the second requests one.
		GameObject.Find("Ads").GetComponent<cbAdObject>().adLimit = 2;
		int ads = Chartboost.interstitialsRequested;
		Taps(1);
		Assert.Equal(ads, Chartboost.interstitialsRequested);
		Taps(1);
		Assert.Equal(ads + 1, Chartboost.interstitialsRequested);

		Play.Boot();
		// When paid, taps still raise adCount, but no interstitial is requested.
		PlayerPrefs.SetInt("paid", 1);
		Go("New Game");
		Taps(3);
		Assert.Equal(1, PlayerPrefs.GetInt("adCount"));
		Assert.Equal(ads + 1, Chartboost.interstitialsRequested);
	}
}
