using UnityEngine;

public class UpgradeBtnManager : MonoBehaviour {
    private GUILayer gLayer;

	// Use this for initialization
	void Start () {
        gLayer = Camera.main.GetComponent<GUILayer>();
	}
	
	// Update is called once per frame
	void Update () {
        GUITouchReader();
	}

    /// <summary>
    /// Routes a finished touch to the GUI element under it as OnMouseDown, so shop buttons work on
    /// touch screens.
    /// </summary>
    void GUITouchReader() {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    // Only GUIElements on the main camera's GUILayer can be hit.
                    GUIElement element = gLayer.HitTest(Input.GetTouch(0).position);
                    if (element)
                    {
                        element.gameObject.SendMessage("OnMouseDown"); // Send a message to the button
                    }
                }
            }
        }

    }

}
