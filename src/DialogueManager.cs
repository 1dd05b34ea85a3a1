using UnityEngine;

public class DialogueManager : MonoBehaviour {

	public string scriptName;
	public bool unlockNext;
	public string unlockLocation;
	public int unlockNumber;
	public bool finished;
	public int sequence;
	public int navOrder;
	public string currentParty;

	void Awake(){  
		DontDestroyOnLoad(transform.gameObject);
		// A second copy that arrives with a later scene sees two instances and destroys itself, so
		// only the first one lives on.
		if (FindObjectsOfType(GetType()).Length > 1){
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
