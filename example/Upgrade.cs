// The host's part: the Upgrade and Upgrade_Fighters levels, the shop and the stat board.
using UnityEngine;

public static partial class Levels {
	// The shop's buttons: the key PlayerControl reads, the label and the cost in credits.
	static readonly (string key, string label, int cost)[] shipUpgrades = {
		("combat_laser_dmg", "Laser", 200), ("combat_missile_dmg", "Missile Damage", 200),
		("combat_missiles", "Missiles", 150), ("combat_shield", "Shield", 150),
		("combat_hull", "Hull", 150), ("combat_speed", "Speed", 100),
		("combat_boost", "Boost", 100), ("combat_repair", "Repair", 150),
		("combat_fighters", "Squad", 250), ("combat_defensive_fighters", "Defense Squad", 250)
	};
	/// <summary>
	/// The fighter keys carry an f_ prefix, and the five entries fill three rows in the shop.
	/// </summary>
	static readonly (string key, string label, int cost)[] fighterUpgrades = {
		("f_combat_laser_dmg", "Laser", 150), ("f_combat_missile_dmg", "Missiles", 150),
		("f_combat_shield", "Shield", 100), ("f_combat_hull", "Hull", 100),
		("f_combat_speed", "Speed", 100)
	};
	/// <summary>
	/// Each stat gets a button with action "Upgrade_" plus its name, and a level label.
	/// </summary>
	static readonly string[] boardStats = { "Attack", "Crit", "Block", "CritDmg", "Potion", "Trade" };

	static void Upgrade(bool fighters) {
		Persistent();
		// UpgradeBtnManager rides on the camera object.
		Camera().AddComponent<UpgradeBtnManager>();
		Label("Credits", "", null, 0.05f, 0.95f);
		Clips(Make("UpgradeSounds").AddComponent<UpgradeSoundHelper>());

		(string key, string label, int cost)[] upgrades = fighters ? fighterUpgrades : shipUpgrades;
		for (int i = 0; i < upgrades.Length; i++) {
			// Two columns at x 0.02 and 0.32, with rows 0.15 apart; i = 9 lands at (0.32, 0.2).
			float x = 0.02f + i % 2 * 0.3f, y = 0.8f - i / 2 * 0.15f;
			GameObject go = Make(upgrades[i].key, null, x, y);
			go.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 360, 50);
			UpgradeButton button = go.AddComponent<UpgradeButton>();
			button.upgradeType = upgrades[i].key;
			button.cost = upgrades[i].cost;
			// "left" or "right" matches the column that i % 2 picks.
			button.position = i % 2 == 0 ? "left" : "right";
			// The name label sits 0.03 above the button and the stat bar at 524 sits 0.02 below
			// it.
			button.textValue = Label(upgrades[i].key + " text", upgrades[i].label, go.transform, x, y + 0.03f);
			// The text component points back to its button through template.
			button.textValue.gameObject.AddComponent<UpgradeButtonText>().template = button;
			button.statbar = Label(upgrades[i].key + " bar", "", go.transform, x, y - 0.02f);
		}

		GameObject board = Make("UpgradeBoard", null, 0.65f, 0);
		UpgradeBoard upgradeBoard = board.AddComponent<UpgradeBoard>();
		GUIText[] levels = new GUIText[boardStats.Length];
		for (int i = 0; i < boardStats.Length; i++) {
			Button(boardStats[i], "Upgrade_" + boardStats[i], board.transform, 0.65f, 0.8f - i * 0.1f);
			// Each level label sits 0.03 above its button's y.
			levels[i] = Label(boardStats[i] + " Level", "", board.transform, 0.8f, 0.83f - i * 0.1f);
		}
		// The first five stats fill value_1 to value_5; Trade's label goes to sp_2.
		upgradeBoard.value_1 = levels[0];
		upgradeBoard.value_2 = levels[1];
		upgradeBoard.value_3 = levels[2];
		upgradeBoard.value_4 = levels[3];
		upgradeBoard.value_5 = levels[4];
		upgradeBoard.sp_2 = levels[5];
		// The points label is separate from the six stat rows.
		upgradeBoard.sp_1 = Label("Points", "", board.transform, 0.8f, 0.2f);

		Button("Back", "Main_Menu", null, 0.85f, 0.05f);
	}
}
