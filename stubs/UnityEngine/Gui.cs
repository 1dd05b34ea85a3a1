// Stand-in for the game engine: the old GUI (GUIText, GUITexture, GUILayer, GUI.Button) and the camera.
using System.Linq;

namespace UnityEngine {
	public class GUIElement : Behaviour {
	}

	public class GUIText : GUIElement {
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class GUITexture : GUIElement {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		/// <summary>The inset, moved by the object's position taken as a fraction of the screen, holds the point.</summary>
		public bool HitTest(Vector3 screenPosition) {
			Vector3 at = transform.position;
			return pixelInset.Holds(screenPosition.x - at.x * Screen.width, screenPosition.y - at.y * Screen.height);
		}
	}

	public class GUILayer : Behaviour {
		/// <summary>The active GUITexture under the point, the one nearest the front when several are.</summary>
		public GUIElement HitTest(Vector3 screenPosition) {
			return Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>()
				.Where(t => t.enabled && t.HitTest(screenPosition)).OrderBy(t => t.transform.position.z).LastOrDefault();
		}
	}

	public static class GUI {
		/// <summary>True in the frame in which a touch ended inside the rect; GUI y runs down.</summary>
		public static bool Button(Rect position, string text) {
			if (Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Ended) return false;
			Vector2 p = Input.GetTouch(0).position;
			return position.Holds(p.x, Screen.height - p.y);
		}

		public static bool Button(Rect position, Texture image) { return Button(position, ""); }
	}

	public static class GUIUtility {
		public static int hotControl;
	}

	/// <summary>Orthographic, 10 units tall, centred on its object.</summary>
	public class Camera : Behaviour {
		public static Camera main {
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float height = 10, width = height * Screen.width / Screen.height;
			Vector3 at = transform.position;
			return new Vector3(at.x + (position.x / Screen.width - 0.5f) * width, at.y + (position.y / Screen.height - 0.5f) * height, at.z + position.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}
	}
}
