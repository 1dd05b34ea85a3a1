/*
 * Runs the navigation map. On Start it shows the saved sequence's nodes, then either loads save
 * slot 0 or keeps a slot just loaded. It places the NavPlayer at the stored level, applies any
 * unlock passed from DialogueManager and saves slot 0 again. Node arrays are sorted by
 * NavNode.navOrder, and currentNavOrder indexes that sorted array. UpdateCurrentNav records moves.
 * LoadStory hands the current level to DialogueManager and opens the Dialogue scene. The
 * PlayerPrefs keys "Sequence", "CurrentLevel" and "CurrentStory" carry state between scenes.
 */
using UnityEngine;
using System.Linq;

public class NavigationManager : MonoBehaviour {
	public string currentLevel;
	public string currentParty;
	public string currentMap;

	public int currentNavOrder;

	private GameObject[] allNodes;

	public GameObject[] currentNodes;
	public NavNode currentNode;

	public int[] storyProgs;

	private DialogueManager dialogueManager;
	private SaveManager saveManager;

	public GUIText cityTitle;
	public GUIText sequenceLabel;
	public GameObject storyLabel;
	public GameObject scoreBoard;

	public Serializer serializer;

	public GameObject[] sequences;

	public GameObject prevSeqButton;
	public GameObject nextSeqButton;

	public bool clickEnabled = true;

	private void Initialize() {
		Time.timeScale = 1.0f;
		dialogueManager = GameObject.Find("DialogueManager").GetComponent<DialogueManager>();
		saveManager = GameObject.Find("SaveManager").GetComponent<SaveManager>();
		sequences = GameObject.FindGameObjectsWithTag("Sequence");
		GameObject.Find("CombatStateManager").GetComponent<CombatStateManager>().fromDialogue = false;
		// LoadSequence runs before the slot is loaded, so it uses the current "Sequence" value,
		// which must be numeric or int.Parse throws.
		LoadSequence (int.Parse(PlayerPrefs.GetString("Sequence")), false);

		// A set gameLoaded means a slot was just loaded elsewhere, so slot 0 isn't loaded over it,
		// and the flag is cleared for next time.
		if(!saveManager.gameLoaded) {
			saveManager.LoadState(0);
		} else {
			saveManager.gameLoaded = false;
		}

		// A missing or empty level places the player at the first level.
		if(PlayerPrefs.HasKey("CurrentLevel") && PlayerPrefs.GetString("CurrentLevel") != string.Empty) {
			PlayerSet(PlayerPrefs.GetString("CurrentLevel"));
		} else {
			PlayerSet("01 - The Mechanic");
		}

		// The unlock handed over by the dialogue is applied at most once; both flags are then
		// cleared.
		if(dialogueManager.unlockNext) {
			UnlockNextAvailableNode();
		}
		dialogueManager.unlockNext = false;
		dialogueManager.finished = false;

		ScanAllNodes();
		UpdateStoryLabel();

		saveManager.SaveState(0);
		GameObject.Find ("Sounds").GetComponent<MainSoundEffectsHelper>().nomusic();

	}	

	void LoadCurrentParty() {
		// A party passed by DialogueManager overrides the stored one and is cleared after use. The
		// default party applies only when both are empty.
		if(PlayerPrefs.HasKey("CurrentParty") && PlayerPrefs.GetString("CurrentParty") != string.Empty) {
			currentParty = PlayerPrefs.GetString("CurrentParty");
		}
		if(dialogueManager.currentParty != string.Empty) {
			currentParty = dialogueManager.currentParty;
			dialogueManager.currentParty = string.Empty;
		}
		if(currentParty == string.Empty) {
			currentParty = "Kes,Guard,Guard(Archer)";
		}
	}

	private void PlayerSet(string location) {
		GetNodeByName(location).moveCurrentUnitToThisNode(GameObject.Find("NavPlayer"));
	}
	
	void Start () {
		Initialize();
	}

	/// <summary>
	/// Returns the last node with a matching name, or null when none matches; PlayerSet uses the
	/// result without checking.
	/// </summary>
	public Node GetNodeByName(string name) {
		Node returnedNode = null;
		foreach(GameObject node in currentNodes) {
			if(node.name == name) {
				returnedNode = node.GetComponent<Node>();
			}
		}
		return returnedNode;
	}

	public GameObject[] GetNodesByOrder(GameObject[] nodeObjs) {
		/* This function may not work as expected if no order is specified */
		NavNode[] nodes = new NavNode[nodeObjs.Length];
		GameObject[] gos = new GameObject[nodeObjs.Length]; 
		for(int i = 0; i < nodeObjs.Length; i ++) {
			nodes[i] = nodeObjs[i].GetComponent<NavNode>();
		}
		// Every node must carry a NavNode for the sort to work; OrderBy is stable, so nodes with
		// equal navOrder keep their found order.
		nodes = nodes.OrderBy(go=>go.navOrder).ToArray();
		for(int j = 0; j < nodes.Length; j ++) {
			gos[j] = nodes[j].gameObject;
		}
		return gos;
	}

	public void UpdateCurrentNav(string name, string mapName, int navOrder) {
		currentLevel = name;
		currentMap = mapName;
		cityTitle.text = name;
		currentNavOrder = navOrder;
		PlayerPrefs.SetString("CurrentLevel", name);
		clickEnabled = true;
		UpdateStoryLabel();
		saveManager.SaveState(0);
	}

	public void DisableAllSequences() {
		foreach(GameObject s in sequences) {
			s.SetActive (false);
		}
	}

	public void LoadSequence (int seq_num, bool seqChanged) {
		// The new-game flag is reset when moving to a later sequence or when it is 1.
		if(int.Parse(PlayerPrefs.GetString("Sequence")) < seq_num || PlayerPrefs.GetInt("newGame") == 1) {
			PlayerPrefs.SetInt("newGame", 0);
		}
		PlayerPrefs.SetString("Sequence", seq_num.ToString());
		DisableAllSequences();
		allNodes = GameObject.FindGameObjectsWithTag("Node");
		foreach(GameObject s in sequences) {
			if(s.name == "Sequence " + PlayerPrefs.GetString("Sequence")) {
				s.SetActive (true);
			}
		}
		// FindGameObjectsWithTag returns only active objects, so searching after activation limits
		// currentNodes to the enabled sequence's nodes, sorted by navOrder.
		currentNodes = GetNodesByOrder(GameObject.FindGameObjectsWithTag("Node"));
		foreach(GameObject s in sequences) {
			// Reads only the last character of the name as the number, so only sequences 1 to 9
			// can match here.
			if(int.Parse(s.name.Substring(s.name.Length-1, 1)) == seq_num) {
				s.SetActive (true);
			}
		}
		ScanAllNodes();
		sequenceLabel.text = seq_num.ToString();
		// Sequence 1 hides the back button and sequence 5 or above hides the forward one; numbers
		// in between show both.
		if(seq_num <= 1) {
			prevSeqButton.SetActive (false);
		} else if (seq_num >= 5) {
			nextSeqButton.SetActive(false);
		} else {
			prevSeqButton.SetActive (true);
			nextSeqButton.SetActive (true);
		}
		// Only a player-made change, not a load, moves the player to the first node and saves.
		if(!saveManager.gameLoaded && seqChanged) {
			PlayerSet(currentNodes[0].name);
			UpdateStoryLabel();
			saveManager.SaveState(0);
		}
	}

	private void UpdateStoryLabel() {
		// currentNavOrder must be a valid index into currentNodes.
		NavNode curNode = currentNodes[currentNavOrder].GetComponent<NavNode>();
		string scriptName = currentLevel;
		TextAsset scriptFile = Resources.Load<TextAsset>("Scripts/" + PlayerPrefs.GetString("Sequence") + "/" + scriptName);
		currentNode = curNode;

		// Nodes that lead to another sequence always show a label; its wording depends on whether
		// nextSequence_num is above the current sequence.
		if(curNode.nextSequence) {
			storyLabel.SetActive(true);
			if(curNode.nextSequence_num > int.Parse(PlayerPrefs.GetString("Sequence"))) {
				storyLabel.guiText.text = "Next story";
			} else {
				storyLabel.guiText.text = "Previous story";
			}
			return;
		}

		// With no script at Scripts/<sequence>/<level>, the label is hidden.
		if(!scriptFile) {
			 storyLabel.SetActive(false);
			 return;
		}

		storyLabel.SetActive(true);
		// "Continue" appears when this level's story was the last one opened.
		if(PlayerPrefs.GetString("CurrentStory") == scriptName) {
			storyLabel.guiText.text = "Continue";
		} else {
			storyLabel.guiText.text = "Story";
		}
	}

	private void EnableRandomEncounter() {
		

	}

	public void EnableNavNode(GameObject node) {
		node.GetComponent<Node>().walkable = true;
	}

	public void ScanAllNodes() {
		foreach(GameObject cn in currentNodes) {
			NavNode currentNavNode = cn.GetComponent<NavNode>();
			// Any positive storyProg makes a node walkable; nothing here sets walkable back to
			// false.
			if(currentNavNode.storyProg > 0) {
				EnableNavNode(cn);
			}
		}
	}

	public void UnlockNextAvailableNode() {
		string unlockedNode = dialogueManager.unlockLocation;
		int unlockedNodeNumber = dialogueManager.unlockNumber;
		NavNode node = null;
		// Matches by object name, and the last match wins; no match leaves every node unchanged.
		foreach(GameObject cn in currentNodes) {
			if(cn.name == unlockedNode) {
				node = cn.GetComponent<NavNode>();
			}
		}
		if(node) {
			node.storyProg = unlockedNodeNumber;
			EnableNavNode(node.gameObject);
		}

	}
	
	public void paintWhite(GameObject node) {
		node.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
	}

	public void LoadStory ()  {
		
		string scriptName = currentLevel;
		dialogueManager.scriptName = scriptName;
		dialogueManager.sequence = int.Parse(PlayerPrefs.GetString("Sequence"));
		dialogueManager.navOrder = currentNodes[currentNavOrder].GetComponent<NavNode>().navOrder;

		if(PlayerPrefs.GetString("CurrentStory") != scriptName) {
			PlayerPrefs.SetInt("lineNumber", 0);
			PlayerPrefs.SetInt("continue", 0);
		} else {
			PlayerPrefs.SetInt("continue", 1);
		}
		PlayerPrefs.SetString("CurrentStory", scriptName);
		Application.LoadLevel("Dialogue");
		clickEnabled = true;
	}
}
