// The host's part: the Upgrade and Upgrade_Fighters levels, the shop and the stat board.
using UnityEngine;

public static partial class Levels {
	static void Upgrade(bool fighters) {
	}
}
