// The host's part: the Navigation level, the map of story nodes.
using UnityEngine;

public static partial class Levels {
	static void Navigation() {
		// Persistent must come first: the lookup at 310 finds the SaveManager it places.
		Persistent();
		Camera();
		NavigationManager manager = Make("NavigationManager").AddComponent<NavigationManager>();
		manager.cityTitle = Label("CityTitle", "", null, 0.4f, 0.9f);
		manager.sequenceLabel = Label("SequenceLabel", "", null, 0.05f, 0.9f);
		manager.storyLabel = Button("Story", "Nav_Story", null, 0.85f, 0.05f);
		manager.scoreBoard = Make("ScoreBoard");
		// Built empty and hidden.
		manager.scoreBoard.SetActive(false);
		manager.serializer = GameObject.Find("SaveManager").GetComponent<Serializer>();
		manager.prevSeqButton = Button("Prev", "Nav_Prev", null, 0.05f, 0.05f);
		manager.nextSeqButton = Button("Next", "Nav_Next", null, 0.2f, 0.05f);

		// Sequence 1 holds three nodes, with navOrder 0 to 2, and sequence 2 holds two.
		Transform first = Sequence(1);
		Node(first, "01 - The Mechanic", 0, -2, true);
		Node(first, "02 - The Docks", 1, 0, false);
		NavNode gate = Node(first, "03 - The Gate", 2, 2, true);
		// Reaching the gate leads on to sequence 2.
		gate.nextSequence = true;
		gate.nextSequence_num = 2;
		Transform second = Sequence(2);
		Node(second, "04 - The Outpost", 0, -2, true);
		NavNode ending = Node(second, "05 - The Last Light", 1, 2, true);
		// The last node of sequence 2 is an ending, of type "B".
		ending.ending = true;
		ending.endingType = "B";
		string[] places = { "06 - The Ridge", "07 - The Valley", "08 - The Summit" };
		for (int i = 0; i < places.Length; i++) {
			// i + 3 makes Sequences 3, 4 and 5, each holding one walkable node at x 0.
			Node(Sequence(i + 3), places[i], 0, 0, true);
		}

		Make("NavPlayer");
		string[] routes = { "A", "B", "C" };
		for (int i = 0; i < routes.Length; i++) {
			// Route icons A, B and C at x 0.05, 0.11 and 0.17, all at y 0.8.
			GameObject icon = Make("Route" + routes[i], null, 0.05f + i * 0.06f, 0.8f);
			icon.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
			icon.AddComponent<RouteIcon>().route = routes[i];
		}
		Button("Upgrade", "Nav_Upgrade", null, 0.4f, 0.05f);
		Button("Save", "SaveScreen", null, 0.55f, 0.05f);
		Button("Menu", "Main_Menu", null, 0.7f, 0.05f);
	}

	static Transform Sequence(int number) {
		GameObject sequence = Make("Sequence " + number);
		// Every sequence root carries the tag "Sequence", and its nodes are its children.
		sequence.tag = "Sequence";
		return sequence.transform;
	}

	/// <summary>A story node at a point of the map, named after its story script.</summary>
	static NavNode Node(Transform sequence, string name, int navOrder, float x, bool walkable) {
		// The node lies at (x, 0); its name is the story script's name.
		GameObject node = Make(name, sequence, x, 0);
		node.tag = "Node";
		node.AddComponent<SpriteRenderer>();
		node.AddComponent<Collider2D>();
		// The walkable flag goes on Node; the order within the sequence goes on NavNode.
		node.AddComponent<Node>().walkable = walkable;
		NavNode navNode = node.AddComponent<NavNode>();
		navNode.navOrder = navOrder;
		return navNode;
	}
}
