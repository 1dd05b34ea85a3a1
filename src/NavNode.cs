/*
 * For a player whose "paid" value is 0, an ending node stays enabled in two cases: its route count
 * is at least 40 and equals the highest of RouteA, RouteB and RouteC, or it is ending A while no
 * route has reached 40. Otherwise Start disables its Node. With RouteA 45 and RouteB 20, ending A
 * stays and ending B is disabled.
 */
using UnityEngine;

public class NavNode : MonoBehaviour {
	public int navOrder;
	public int storyProg;

	public string background;

	public bool nextSequence;
	public bool ending;

	public string endingType;

	public int nextSequence_num;

	// Use this for initialization
	void Start () {
		if(ending && PlayerPrefs.GetInt ("paid") == 0) {
			int routesComplete = PlayerPrefs.GetInt ("Route" + endingType);
			int neededForEnding = 40;
			Node node = gameObject.GetComponent<Node> ();
			int rA = PlayerPrefs.GetInt("RouteA");
			int rB = PlayerPrefs.GetInt("RouteB");
			int rC = PlayerPrefs.GetInt("RouteC");
			int lr = Mathf.Max (new int[]{rA, rB, rC});

			if(routesComplete == lr && routesComplete >= neededForEnding) {
				return;
			}
			else if(endingType == "A" && lr < neededForEnding) {
				return;
			}
			else {
					node.disableNode();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
