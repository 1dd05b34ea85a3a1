/*
 * When enabled, fills a save-slot label from the slot numbered by the last character of the
 * object's name. A new slot shows nothing. Otherwise it shows "S", the summed progression and the
 * first two characters of the level name, then on a new line the level name from its fifth
 * character onward.
 */
using UnityEngine;

public class SaveSlotLabel : MonoBehaviour {
	private SaveManager saveManager;
	// Use this for initialization
	void OnEnable () {
		saveManager = GameObject.Find("SaveManager").GetComponent<SaveManager>();
		int slotNum = int.Parse (gameObject.name[gameObject.name.Length-1].ToString());
		string location = saveManager.GetSlotLocation(slotNum);
		string prog = saveManager.GetSlotProgression(slotNum).ToString();
		if (location == "New") {
			guiText.text = string.Empty;
		} else {
			guiText.text = "S" + prog + " | " + location.Substring(0, 2) + "\n" + location.Substring(4);
		}
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
