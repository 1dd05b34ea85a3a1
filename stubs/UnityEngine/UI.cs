// Stand-in for the game engine's UI namespace, which PortraitManager imports and uses nothing from.
namespace UnityEngine.UI {
	internal static class Namespace {
	}
}
