using UnityEngine;

public class BattleMenu : MonoBehaviour {

	private GUILayer gLayer;
	
	// Use this for initialization
	void Start () {
		gLayer = Camera.main.GetComponent<GUILayer>();
	}
	
	// Update is called once per frame
	void Update () {
		
 
        if (Input.touchCount > 0){
            if(Input.GetTouch(0).phase == TouchPhase.Began){
	            if (Input.GetTouch(0).phase == TouchPhase.Began){
		            // Looks only at the first touch, when it begins. The GUI element under it then gets
		            // OnMouseDown as if it had been clicked.
		            GUIElement hit = gLayer.HitTest(Input.GetTouch(0).position);
	                if(hit){
	                    hit.SendMessage("OnMouseDown");
	                }
	            }
        	}
		}
	}
}
