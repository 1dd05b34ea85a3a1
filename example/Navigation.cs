// The host's part: the Navigation level, the map of story nodes.
using UnityEngine;

public static partial class Levels {
	static void Navigation() {
	}
}
