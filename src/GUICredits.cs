using UnityEngine;
using System.Collections;

public class GUICredits : MonoBehaviour {
	/// <summary>
	/// Counts up from 0 to creds, one per tenth of a second.
	/// </summary>
	public IEnumerator UpdateCredits (int creds) {
		for(int i = 0; i <= creds; i ++) {
			yield return new WaitForSeconds(0.1f);
			guiText.text = i.ToString("n0") + "c";
		}
	}
}
