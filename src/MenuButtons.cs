/*
 * Holds tables of starting line numbers for three books and exposes the one matching the "book"
 * preference as chapters; Start stores 1 under "book", so part1 is selected at start, and resetCh
 * re-selects later, leaving chapters unchanged for values other than 1 to 3. Update forwards a
 * touch whose phase is Canceled to the GUI element under it as OnMouseDown.
 */
using UnityEngine;

public class MenuButtons : MonoBehaviour {
	
	private int[] part1, part2, part3;
	public int[] chapters;
	private GUILayer gLayer;
	// Use this for initialization
	void Start () {
		gLayer = Camera.main.GetComponent<GUILayer>();
		part1 = new int[] {221, 2014, 3574, 4925, 6937, 8260, 9574};
		part2 = new int[] {167, 1032, 1576, 2257, 2786, 3404, 3950, 4482, 5039};
		part3 = new int[] {81, 1074, 1698, 2397, 3081, 3864, 4335, 5426};		
		PlayerPrefs.SetInt("book", 1);
		if (PlayerPrefs.GetInt("book") == 1) {
			chapters = part1;
		}
		else if (PlayerPrefs.GetInt("book") == 2) {
			chapters = part2;
		}
		else if (PlayerPrefs.GetInt("book") == 3) {
			chapters = part3;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase ==TouchPhase.Canceled)
			{
				if(Input.GetTouch(0).phase ==TouchPhase.Canceled)
				{
					GUIElement e = gLayer.HitTest(( Input.GetTouch(0).position));
					if (e) {
						e.gameObject.SendMessage("OnMouseDown");
					}	
				}	
			}			
		}
		
		
	}
	
	public void resetCh () {
		if (PlayerPrefs.GetInt("book") == 1) {
			chapters = part1;
		}
		else if (PlayerPrefs.GetInt("book") == 2) {
			chapters = part2;
		}
		else if (PlayerPrefs.GetInt("book") == 3) {
			chapters = part3;
		}
	}
}
