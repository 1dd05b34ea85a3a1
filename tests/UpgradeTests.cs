/*
 * Tests the upgrade shop opened from the Main Menu or the map: buying by tap or by label click,
 * the credit and bar texts, the error and purchase sounds, point spending on the board, and Back.
 * Shop clicks Battles then Upgrades and waits 2.5 s for the credits text to count up, so the
 * asserts read the settled value.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests {
	// From the Main Menu: Battles, then Upgrades; runs until the credits have counted up.
	static void Shop() {
		Play.Click("Battles");
		Host.Run(0.5f);
		Play.Click("Upgrades");
		Host.Run(2.5f);
	}

	static int Pref(string key) {
		return PlayerPrefs.GetInt(key);
	}

	// The clip of the newest one-shot sound.
	static string Shot() {
		AudioSource last = null;
		// Keeps the last match in enumeration order; with no one-shot source, last stays null and
		// reading its clip throws.
		foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource))) if (source.name == "One shot audio") last = source;
		return last.clip.name;
	}

	[Fact]
	public void ShopBuysByTouchAndLabelThroughTheButton() {
		Play.Boot();
		Shop();
		Assert.Equal("Upgrade", Application.loadedLevelName);
		Assert.Equal("1,000c", Play.Text("Credits"));
		Assert.Equal("150c             Shield", Play.Text("combat_shield text"));
		Play.Tap("combat_shield");
		Assert.Equal("purchase", Shot());
		// Two buys at 150c each take credits from 1000 to 700 and the shield level to 2.
		Play.Click("combat_shield text");
		Host.Run(2);
		Assert.Equal(2, Pref("combat_shield"));
		Assert.Equal(700, Pref("credits"));
		Assert.Equal("700c", Play.Text("Credits"));
		Assert.Equal(new string('-', 12), Play.Text("combat_shield bar"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShopShowsMaxAtTheLimitAndRefusesThereOrWithoutCredits() {
		Play.Boot();
		PlayerPrefs.SetInt("credits", 250);
		PlayerPrefs.SetInt("combat_speed", 9);
		PlayerPrefs.SetInt("combat_hull", 12);
		Shop();
		Assert.Equal("250c", Play.Text("Credits"));
		Assert.Equal("100c              Speed", Play.Text("combat_speed text"));
		Assert.Equal("Hull               max", Play.Text("combat_hull text"));
		// Speed 9 at 100c buys level 10, leaving 150 credits, and the label then shows max; the
		// next tap fails with the error sound.
		Play.Tap("combat_speed");
		Assert.Equal("max              Speed", Play.Text("combat_speed text"));
		Play.Tap("combat_speed");
		Assert.Equal("error", Shot());
		Assert.Equal(10, Pref("combat_speed"));
		Assert.Equal(150, Pref("credits"));
		// Laser damage is refused at 150 credits, and nothing is spent.
		Play.Tap("combat_laser_dmg");
		Assert.Equal("error", Shot());
		Assert.Equal(0, Pref("combat_laser_dmg"));
		Assert.Equal(150, Pref("credits"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShopOpensWithCreditsAndBarsFromPrefs() {
		Play.Boot();
		// With paid set and no credits stored, the shop opens at 5,000c.
		PlayerPrefs.SetInt("paid", 1);
		PlayerPrefs.SetInt("combat_hull", 2);
		Shop();
		Assert.Equal("5,000c", Play.Text("Credits"));
		Assert.Equal(new string('-', 12), Play.Text("combat_hull bar"));
		Assert.Equal(new string('-', 6), Play.Text("combat_boost bar"));
	}

	[Fact]
	public void BoardSpendsPointsOnItsKeys() {
		Play.Boot();
		PlayerPrefs.SetInt("Upgrade_UP", 2);
		Shop();
		Assert.Equal("2", Play.Text("Points"));
		// Each stat click spends one point from Upgrade_UP; Trade also raises Upgrade_SP, and
		// spending writes Save0.
		Play.Click("Attack");
		Play.Click("Trade");
		Host.Run(0.5f);
		Assert.Equal(1, Pref("Upgrade_Attack"));
		Assert.Equal(1, Pref("Upgrade_SP"));
		Assert.Equal(0, Pref("Upgrade_UP"));
		Assert.Equal("1", Play.Text("Attack Level"));
		Assert.Equal("1", Play.Text("Trade Level"));
		Assert.Equal("0", Play.Text("Points"));
		Assert.NotEqual("", PlayerPrefs.GetString("Save0"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BoardWithNoPointsChangesNothing() {
		Play.Boot();
		Shop();
		// Without points, every click is refused and no Save0 key is created.
		foreach (string stat in new[] { "Attack", "Crit", "Block", "CritDmg", "Potion", "Trade" }) Play.Click(stat);
		Host.Run(0.5f);
		foreach (string key in new[] { "Attack", "Crit", "Block", "CritDmg", "Potion", "SP", "UP" }) Assert.Equal(0, Pref("Upgrade_" + key));
		Assert.Equal("0", Play.Text("Attack Level"));
		Assert.False(PlayerPrefs.HasKey("Save0"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BackReturnsToTheLevelTheShopWasOpenedFrom() {
		Play.Boot();
		Shop();
		Play.Click("Back");
		Host.Run(0.5f);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Play.Click("New Game");
		Host.Run(0.5f);
		Play.Click("Map");
		Host.Run(0.5f);
		// Opened from the map, the shop is the Upgrade_Fighters level, whose keys start with f_,
		// and Back returns to Navigation.
		Play.Click("Upgrade");
		Host.Run(2.5f);
		Assert.Equal("Upgrade_Fighters", Application.loadedLevelName);
		Play.Tap("f_combat_speed");
		Assert.Equal(1, Pref("f_combat_speed"));
		Play.Click("Back");
		Host.Run(0.5f);
		Assert.Equal("Navigation", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PurchaseShowsInTheNextBattle() {
		Play.Boot();
		PlayerPrefs.SetInt("combat_shield", 3);
		Shop();
		Play.Tap("combat_shield");
		Play.Click("Back");
		Host.Run(0.5f);
		Play.Click("Battles");
		Host.Run(0.5f);
		Play.Click("Warship");
		Host.Run(1.5f);
		Assert.Equal("Battle", Application.loadedLevelName);
		// Shield level 4, bought from 3, appears in the battle as a shield of 120.
		Assert.Equal(120, GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().shield);
		Assert.Empty(Host.Exceptions);
	}
}
