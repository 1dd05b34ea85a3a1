// Stand-in for the on-screen touch joystick: a touch that begins on its GUITexture drags the inset's
// centre to the touch, within the inset's own size; when the touch ends the inset goes back.
using UnityEngine;

public class Joystick : MonoBehaviour {
	public Rect defaultRect;
	private bool dragging;

	void Start () {
		defaultRect = guiTexture.pixelInset;
	}

	void Update () {
		if (Input.touchCount == 0) {
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position)) {
			dragging = true;
		}
		if (!dragging) {
			return;
		}
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
			dragging = false;
			guiTexture.pixelInset = defaultRect;
			return;
		}
		float dx = touch.position.x - transform.position.x * Screen.width - (defaultRect.x + defaultRect.width / 2);
		float dy = touch.position.y - transform.position.y * Screen.height - (defaultRect.y + defaultRect.height / 2);
		guiTexture.pixelInset = new Rect(defaultRect.x + Mathf.Clamp(dx, -defaultRect.width, defaultRect.width),
			defaultRect.y + Mathf.Clamp(dy, -defaultRect.height, defaultRect.height), defaultRect.width, defaultRect.height);
	}
}
