// Stand-in for the game engine: render, sound and 2D physics parts. Nothing is drawn or heard.
using System.Linq;

namespace UnityEngine {
	public class SpriteRenderer : Component {
		public bool enabled = true;
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class Sprite : Object {
	}

	public class Texture : Object {
		public int width = 1;
		public int height = 1;
	}

	public class Texture2D : Texture {
	}

	public class TextAsset : Object {
		public readonly string text;

		public TextAsset(string text) { this.text = text; }
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Animator : Behaviour {
		public float speed = 1;
		internal string state;

		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying;

		/// <summary>
		/// Nothing ends playback here, so isPlaying stays true until Stop; in Unity it turns false
		/// when the clip finishes.
		/// </summary>
		public void Play() { isPlaying = clip; }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip oneShot) { isPlaying |= oneShot; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1); }

		/// <summary>Makes a "One shot audio" object that plays the clip and removes itself after a second.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			if (!clip) return;
			GameObject shot = new GameObject("One shot audio");
			shot.transform.position = position;
			AudioSource source = shot.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			// Unity removes the object when the clip ends; this stub removes it after one second,
			// whatever the clip's length.
			Object.Destroy(shot, 1);
		}
	}

	/// <summary>Moved in the physics step; no gravity.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
		public float drag;
		internal Vector2 force;

		public void AddForce(Vector2 f) { force = force + f; }
	}

	/// <summary>A circle of radius around its object, scaled with it.</summary>
	public class Collider2D : Behaviour {
		public float radius = 0.5f;

		internal Vector3 Centre { get { Vector3 p = transform.position; return new Vector3(p.x, p.y, 0); } }
		internal float Reach { get { return radius * System.Math.Max(System.Math.Abs(transform.localScale.x), System.Math.Abs(transform.localScale.y)); } }
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint(Vector2 point) {
			return Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>()
				.FirstOrDefault(c => c.enabled && Vector3.Distance(c.Centre, point) <= c.Reach);
		}
	}
}
