// The host's part: the Battle and BattleFighter levels.
using UnityEngine;

public static partial class Levels {
	static void Battle(bool fighter) {
	}
}
