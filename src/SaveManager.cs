/*
 * Keeps one SaveManager alive across scenes and stores each save slot as one PlayerPrefs string
 * under "Save" plus the slot number. A save holds the values of the listed string keys, each
 * followed by "/", then the listed int keys with "/" between them: fifteen fields in all.
 * LoadState splits the string back into the same keys by position. Saving and loading must
 * therefore use the same key order, and no saved string may contain "/".
 */
using UnityEngine;
using System;

public class SaveManager : MonoBehaviour {
	public Serializer serializer;

	public bool gameLoaded;

    public string cachedStats;

    public string[] saveVariableStrings;
    public string[] saveVariableInts;

    void Awake()
    {

		// The object is marked to persist first; a copy in a later scene sees two instances in its
		// own Awake and destroys itself.
		DontDestroyOnLoad(transform.gameObject);
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }
	// Use this for initialization
	void Start () {
		if(!PlayerPrefs.HasKey("Sequence")) {
		PlayerPrefs.SetString("Sequence", "1");
		}

       //Keys for save/load

        saveVariableStrings = new string[]
        {
            "CurrentStory",
            "Sequence",
            "CurrentLevel",
            "CurrentParty",
            "currentBG",
            "LoadChar",
            "LoadCharLg",
            "currentBGM",
            "LineText"
        };

        //Primitive Types
        saveVariableInts = new string[]
        {
            "RedScreen",
            "lineNumber",
            "RouteCompleted",
            "RouteA",
            "RouteB",
            "RouteC"
        };

	}
	
	// Update is called once per frame
	void Update () {
		// In debug builds C wipes all PlayerPrefs. Q in any build needs a DialogueManager object;
		// it marks the dialogue finished and loads Navigation.
		if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.C)) {
			PlayerPrefs.DeleteAll ();
			Debug.Log ("All PlayerPrefs Cleared!");
		}
		if (Input.GetKeyDown (KeyCode.Q)) {
			var DialogueManager = GameObject.Find ("DialogueManager").GetComponent<DialogueManager>();
			DialogueManager.finished = true;
			Application.LoadLevel("Navigation");
		}
	}
	public string GetSlotLocation(int slot) {
		string location = PlayerPrefs.GetString("Save" + slot);
        if (location != string.Empty)
        {
            // Field 2 holds CurrentLevel, by the order of saveVariableStrings.
            return location.Split('/')[2];
        }
        else {
            return "New";
        }
	}

	public int GetSlotProgression(int slot) {
		string prog = PlayerPrefs.GetString("Save" + slot);
       
        if (prog == string.Empty) {
            return 0;
        }
        // Field 1 holds the stored Sequence value; the ints that serializer.DeserializeIntData
        // returns for it are summed. An empty slot gives 0.
        prog = prog.Split('/')[1];
        int[] retArr = serializer.DeserializeIntData(prog);
        int total = 0;
        for (int i = 0; i < retArr.Length; i++)
        {
            total += retArr[i];
        }
        return total;
	}

	public void SaveState(int saveSlot) {
	    string states = string.Empty;
        
        for (int i = 0; i < saveVariableStrings.Length; i++)
        {
            states += PlayerPrefs.GetString(saveVariableStrings[i]);
            states += "/";
        }

        for (int i = 0; i < saveVariableInts.Length; i++)
        {
            states += PlayerPrefs.GetInt(saveVariableInts[i]).ToString();
            // No slash follows the last int, so the string splits into exactly fifteen parts.
            if (i != saveVariableInts.Length - 1) states += "/";
        }

		Debug.Log("Saving state to " + saveSlot + " " + states);
		PlayerPrefs.SetString("Save"+saveSlot, states);
	}

	public void SaveUpgradeState() {
		string states = string.Empty;
        
        // CurrentStory is written back unchanged, then the string is built in the same format as
        // SaveState and always stored in slot 0.
        PlayerPrefs.SetString("CurrentStory", PlayerPrefs.GetString("CurrentStory"));
        for (int i = 0; i < saveVariableStrings.Length; i++)
        {
            states += PlayerPrefs.GetString(saveVariableStrings[i]);
            states += "/";
        }

        for (int i = 0; i < saveVariableInts.Length; i++)
        {
            states += PlayerPrefs.GetInt(saveVariableInts[i]).ToString();
            if (i != saveVariableInts.Length - 1) states += "/";
        }

        PlayerPrefs.SetString("Save" + 0, states);
        Debug.Log("Saving state  " + states);
	}

	public void CopyState(int from, int to) {
        // Replaces the target slot outright; an empty source slot empties it.
        PlayerPrefs.SetString("Save" + to, PlayerPrefs.GetString("Save" + from));
	}

	public string LoadState(int saveSlot) {
		string states = PlayerPrefs.GetString("Save" + saveSlot);
        if (states == string.Empty) {
			return "Not Found";
		}

        //Load keys
        for (int i = 0; i < saveVariableStrings.Length; i++)
        {
            // Field i goes back to key i, and the int fields are parsed, so a non-numeric field
            // throws.
            PlayerPrefs.SetString(saveVariableStrings[i], states.Split('/')[i]);
        }

        for (int i = 0; i < saveVariableInts.Length; i++)
        {
            PlayerPrefs.SetInt(saveVariableInts[i], int.Parse(states.Split('/')[i + saveVariableStrings.Length]));
        }

		Debug.Log("Loading state " + saveSlot + " " + states);
		return "Found";
	}

	public void SetProgressionStatsOnNav(string stats) {
		// Values are assigned by position in navOrder order; this needs no more values than there
		// are nodes.
		int[] parsedProg = serializer.DeserializeIntData(stats);
		GameObject[] allNodes = GameObject.Find("NavigationManager").GetComponent<NavigationManager>().GetNodesByOrder(GameObject.FindGameObjectsWithTag("Node"));
		for (int i = 0; i < parsedProg.Length; i++) {
			allNodes[i].GetComponent<NavNode>().storyProg = parsedProg[i];
		}
	}

	public string GetProgressionStats() {
		GameObject[] allNodes = GameObject.Find("NavigationManager").GetComponent<NavigationManager>().GetNodesByOrder(GameObject.FindGameObjectsWithTag("Node"));
		int[] storyProg = new int[allNodes.Length];
		for (int i = 0; i < allNodes.Length; i++) {
			storyProg[i] = allNodes[i].GetComponent<NavNode>().storyProg;
		}
		return serializer.SerializeIntData(storyProg);
	}

	/// <summary>
	/// Only slot 0 is removed; other slots are kept, and "Sequence" stays unset until something
	/// writes it again.
	/// </summary>
	public void ResetStats() {
		PlayerPrefs.SetString("CurrentLevel", "01 - The Mechanic");
		PlayerPrefs.DeleteKey("Sequence");
		PlayerPrefs.DeleteKey("Save0");
	}
}
