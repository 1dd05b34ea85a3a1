using UnityEngine;

public class FontSize : MonoBehaviour {

	public int custom;
	// Use this for initialization
	void Start () {
		// Font scales with screen width: 1080 px with custom 30 gives 36. custom must be nonzero.
		guiText.fontSize = Screen.width / custom; 
	}

	// Update is called once per frame
	void Update () {
	
	}
}
