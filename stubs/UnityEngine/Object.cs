// Stand-in for the game engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) {
			if (obj) Host.destroys.Add(new KeyValuePair<Object, double>(obj, Host.time + t));
		}

		public static void DontDestroyOnLoad(Object obj) { Host.Owner(obj).Root().kept = true; }

		public static Object Instantiate(Object original) { return Host.Copy(original, null, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Host.Copy(original, position, rotation);
		}

		public static Object[] FindObjectsOfType(Type type) {
			return Host.Active().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray<Object>();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab, active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && !prefab && !Host.loading) Host.Activate(this, value);
		}

		internal GameObject Root() { return transform.parent ? transform.parent.gameObject.Root() : this; }

		internal IEnumerable<GameObject> Hierarchy() {
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
		}

		public T AddComponent<T>() where T : Component {
			Type type = typeof(T);
			bool plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
			T c = (T)(plain ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type));
			c.go = this;
			components.Add(c);
			if (!prefab && !Host.loading && activeInHierarchy) Host.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		public void SendMessage(string methodName) {
			if (!activeInHierarchy) return;
			// A method name that no behaviour declares is skipped silently, where Unity's
			// SendMessage by default logs an error for a missing receiver.
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) Host.Send(m, methodName);
		}

		/// <summary>
		/// Matches the whole name only; Unity also accepts a slash-separated path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.Active().FirstOrDefault(g => g.name == name); }

		public static GameObject FindGameObjectWithTag(string tag) { return Host.Active().FirstOrDefault(g => g.tag == tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Active().Where(g => g.tag == tag).ToArray(); }

		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public GUIText guiText { get { return go.guiText; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public AudioSource audio { get { return go.audio; } }
		public Light light { get { return go.light; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		internal Component Copy() {
			// MemberwiseClone copies every field, private and unserialized ones too, while Unity's
			// Instantiate carries over only serialized fields.
			Component c = (Component)MemberwiseClone();
			c.destroyed = false;
			MonoBehaviour m = c as MonoBehaviour;
			if (m is not null) m.awoken = m.started = false;
			return c;
		}
	}

	public class Behaviour : Component {
		internal bool disabled;

		public bool enabled { get { return !disabled; } set { disabled = !value; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }

		public void StartCoroutine(string methodName) { Host.StartCoroutine(this, (IEnumerator)Host.Send(this, methodName)); }

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
	}

	public class Transform : Component, IEnumerable {
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// Position and rotation are kept in world space on each transform alone, so moving or
		/// rotating a parent leaves its children where they are, unlike Unity, where children
		/// follow their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform is not null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value is not null) value.children.Add(this);
			}
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }

		public void Translate(float x, float y, float z) { Translate(x, y, z, Space.Self); }

		public void Translate(float x, float y, float z, Space relativeTo) {
			Vector3 v = new Vector3(x, y, z);
			position += relativeTo == Space.World ? v : rotation * v;
		}

		/// <summary>
		/// Looks only at direct children by name, where Unity's Transform.Find also follows a
		/// slash-separated path.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
