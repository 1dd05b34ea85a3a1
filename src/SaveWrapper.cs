using UnityEngine;

/// <summary>
/// Keeps its object across scene loads and removes any later duplicate, so only the first instance
/// survives.
/// </summary>
public class SaveWrapper : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Debug.Log("Destroying object..." + FindObjectsOfType(GetType()));
            Destroy(gameObject);
        }
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
