// Stand-in for the game engine: the host's side. It keeps the level's objects, runs the frames,
// loads levels through the layout hook, and feeds input. Not engine API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public const float FrameStep = 1f / 60;
		const float FixedStep = 0.02f;

		/// <summary>Lays out the named level, as its scene would; an unknown level stays empty.</summary>
		public static Action<string> LevelLayout;
		/// <summary>Exceptions the scripts threw; the frame goes on past them, as the engine's does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double time;
		internal static bool loading, inFixed;
		static int frame;
		static float fixedTime;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public double wakeAt; public int frame; public bool done; }

		class Invocation { public MonoBehaviour owner; public string method; public double at; public float rate; public int frame; }

		public static bool QuitRequested { get { return Application.quit; } }

		public static void Reset(int seed) {
			foreach (GameObject g in objects.ToList()) Kill(g);
			objects.Clear();
			destroys.Clear();
			routines.Clear();
			invokes.Clear();
			touching.Clear();
			Exceptions.Clear();
			time = fixedTime = 0;
			frame = 0;
			loading = false;
			Time.timeScale = 1;
			Random.source = new System.Random(seed);
			PlayerPrefs.Clear();
			Application.Clear();
			Input.Clear();
			GUIUtility.hotControl = 0;
			SetScreen(1280, 720);
			Debug.isDebugBuild = true;
		}

		/// <summary>A development build, as the start runs by default, or a release build.</summary>
		public static void SetDebugBuild(bool on) {
			Debug.isDebugBuild = on;
		}

		public static void SetScreen(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>Keeps the object out of the level as a prefab that Instantiate copies in.</summary>
		public static void Prefab(GameObject go) {
			foreach (GameObject g in go.Hierarchy()) {
				g.prefab = true;
				objects.Remove(g);
			}
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / FrameStep) && !QuitRequested; i++) Frame();
		}

		/// <summary>Presses the object, as a mouse press on its GUI element or collider does, then runs a frame.</summary>
		public static void Click(GameObject go) {
			go.SendMessage("OnMouseDown");
			Frame();
		}

		/// <summary>A touch at a screen point: Began (Fire1 down) in one frame, Ended (Fire1 up) in the next.</summary>
		public static void Tap(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.Set(new Vector2(x, y), TouchPhase.Began);
			Frame();
			Input.Set(new Vector2(x, y), TouchPhase.Ended);
			Frame();
			Input.Clear();
		}

		public static void Key(KeyCode key) {
			Input.keys.Add(key);
			Frame();
			Input.keys.Clear();
		}

		public static void Frame() {
			frame++;
			time += Time.deltaTime;
			foreach (MonoBehaviour m in Behaviours()) {
				if (m.started || !Runs(m)) continue;
				m.started = true;
				Send(m, "Start");
			}
			for (fixedTime += Time.deltaTime; fixedTime >= FixedStep; fixedTime -= FixedStep) {
				inFixed = true;
				Each("FixedUpdate");
				Physics();
				inFixed = false;
			}
			Each("Update");
			foreach (Invocation inv in invokes.ToList()) {
				if (!inv.owner) invokes.Remove(inv);
				else if (inv.frame < frame && time >= inv.at && Runs(inv.owner)) {
					if (inv.rate < 0) invokes.Remove(inv);
					inv.at += inv.rate;
					Send(inv.owner, inv.method);
				}
			}
			foreach (Routine r in routines.ToList()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) r.done = true;
				else if (!r.done && r.frame < frame && time >= r.wakeAt) Step(r);
			}
			routines.RemoveAll(r => r.done);
			Each("OnGUI");
			DestroyDue();
			if (Application.pendingLevel != null) Load();
		}

		static void Load() {
			string level = Application.pendingLevel;
			Application.pendingLevel = null;
			foreach (GameObject g in objects.Where(g => !g.Root().kept).ToList()) Kill(g);
			Application.Loaded(level);
			int first = objects.Count;
			loading = true;
			try {
				if (LevelLayout != null) LevelLayout(level);
			} finally {
				loading = false;
			}
			foreach (GameObject g in objects.Skip(first).ToList())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Wake(c);
			DestroyDue();
		}

		static void DestroyDue() {
			foreach (KeyValuePair<Object, double> d in destroys.ToList()) {
				if (d.Value > time) continue;
				destroys.Remove(d);
				if (!d.Key) continue;
				Component c = d.Key as Component;
				// Destroying a Transform here destroys its whole object, whereas Unity refuses to
				// destroy a Transform and logs an error instead.
				if (c is not null && !(c is Transform)) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				} else {
					Kill(Owner(d.Key));
				}
			}
		}

		static void Kill(GameObject go) {
			foreach (GameObject g in go.Hierarchy().ToList()) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			if (go.transform.parent) go.transform.parent = null;
		}

		internal static GameObject Owner(Object obj) { return obj as GameObject ?? ((Component)obj).gameObject; }

		internal static List<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		static List<MonoBehaviour> Behaviours() { return Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

		static bool Runs(MonoBehaviour m) { return m && m.enabled && m.gameObject.activeInHierarchy; }

		static void Each(string message) {
			foreach (MonoBehaviour m in Behaviours()) if (m.started && Runs(m)) Send(m, message);
		}

		internal static void Wake(Component c) {
			MonoBehaviour m = c as MonoBehaviour;
			if (m is null) return;
			if (!m.awoken) {
				m.awoken = true;
				Send(m, "Awake");
			}
			if (Runs(m)) Send(m, "OnEnable");
		}

		internal static void Activate(GameObject go, bool on) {
			foreach (GameObject g in go.Hierarchy().ToList()) {
				if (on && !g.activeInHierarchy || !on && !g.activeSelf) continue;
				foreach (Component c in g.components.ToList()) {
					if (on) Wake(c);
					else if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Send((MonoBehaviour)c, "OnDisable");
				}
			}
		}

		/// <summary>Calls the named method declared by the class or its nearest base class, whatever its access.</summary>
		internal static object Send(MonoBehaviour m, string name, params object[] args) {
			MethodInfo method = Method(m.GetType(), name, args.Length);
			if (method == null) return null;
			try {
				return method.Invoke(m, args);
			} catch (TargetInvocationException e) {
				Exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		static MethodInfo Method(Type type, string name, int count) {
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == count);
			return methods[(type, name)] = found;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			r.frame = frame;
			bool more = false;
			try {
				more = r.body.MoveNext();
			} catch (Exception e) {
				Exceptions.Add(e);
				Debug.LogError(e);
			}
			r.done = !more;
			// Only a WaitForSeconds delays the routine; anything else yielded, null included,
			// resumes it in the next frame, while Unity also honours yield instructions such as
			// WaitForEndOfFrame and WaitForFixedUpdate.
			WaitForSeconds wait = more ? r.body.Current as WaitForSeconds : null;
			r.wakeAt = time + (wait != null ? wait.seconds : 0);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) {
			invokes.Add(new Invocation { owner = owner, method = method, at = time + delay, rate = rate, frame = frame });
		}

		static void Physics() {
			// Each body moves by its force, mass and drag alone; no gravity is applied, whereas a
			// Unity Rigidbody2D falls under gravity unless its gravity scale is zero.
			foreach (Rigidbody2D b in Active().SelectMany(g => g.components).OfType<Rigidbody2D>()) {
				b.velocity = (b.velocity + b.force * (FixedStep / b.mass)) * (1 / (1 + b.drag * FixedStep));
				b.force = Vector2.zero;
				b.transform.position += (Vector3)(b.velocity * FixedStep);
			}
			List<Collider2D> colliders = Active().SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (!a.gameObject.rigidbody2D && !b.gameObject.rigidbody2D) continue;
					// Two colliders touch when their centres lie within the sum of their reaches,
					// and every new pair gets OnTriggerEnter2D whether or not either is a trigger;
					// Unity sends OnCollisionEnter2D to pairs where neither is a trigger, and also
					// sends stay and exit messages, which never come here.
					if (Vector3.Distance(a.Centre, b.Centre) > a.Reach + b.Reach) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Trigger(a, b);
					Trigger(b, a);
				}
			}
			touching = now;
		}

		static void Trigger(Collider2D self, Collider2D other) {
			if (!self || !self.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (Runs(m)) Send(m, "OnTriggerEnter2D", other);
		}

		/// <summary>Copies the object with its children and components; references to parts of the original point at the copy's parts.</summary>
		internal static Object Copy(Object original, Vector3? position, Quaternion rotation) {
			GameObject source = Owner(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) {
				Vector3 shift = position.Value - source.transform.position;
				foreach (GameObject g in copy.Hierarchy()) g.transform.position += shift;
				copy.transform.rotation = rotation;
			}
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			foreach (GameObject g in copy.Hierarchy().ToList())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Wake(c);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject g = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = g;
			foreach (Component c in source.components) {
				Transform t = c as Transform;
				if (t is not null) {
					g.transform.position = t.position;
					g.transform.rotation = t.rotation;
					g.transform.localScale = t.localScale;
					map[c] = g.transform;
					continue;
				}
				Component k = c.Copy();
				k.go = g;
				g.components.Add(k);
				map[c] = k;
			}
			g.transform.parent = parent;
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					Object o = value as Object;
					Object mapped;
					if (o is not null && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
					Array list = value as Array;
					// Only arrays whose elements are engine objects are cloned and remapped; other
					// arrays and any lists stay shared between original and copy, whereas Unity's
					// Instantiate gives the copy its own serialized arrays and lists.
					if (list == null || !typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) continue;
					Array fresh = (Array)list.Clone();
					for (int i = 0; i < fresh.Length; i++)
						if (fresh.GetValue(i) is Object e && map.TryGetValue(e, out mapped)) fresh.SetValue(mapped, i);
					f.SetValue(c, fresh);
				}
			}
		}
	}
}
