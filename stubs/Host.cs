// Stand-in for the Unity player loop (UnityEngine): what the engine does for a running game,
// driven by the start program and the tests. Loads a scene from a builder (scene 0), runs frames
// (Start, Update, invokes, coroutines, triggers, destroys, a pending LoadLevel), takes input,
// and clears everything, static state included, as a fresh process would have it. Two sphere
// colliders touch when they overlap, unless one is on the other's object or under it, as a body
// and the colliders of its own children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float at;
		}

		internal static List<GameObject> roots = new List<GameObject> ();
		internal static HashSet<GameObject> kept = new HashSet<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>> ();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();
		static Action scene0;
		static bool loading;
		internal static bool pendingLoad;
		static int frameCount;

		/// <summary>Registers the builder as scene 0 and loads it.</summary>
		public static void Load (Action builder)
		{
			scene0 = builder;
			LoadScene ();
		}

		static void LoadScene ()
		{
			foreach (GameObject go in roots.Where (g => !kept.Contains (g)).ToList ()) {
				DestroyNow (go);
			}
			List<GameObject> before = roots.ToList ();
			loading = true;
			scene0 ();
			loading = false;
			foreach (GameObject go in roots.Except (before).ToList ()) {
				ActiveChanged (go, false);
			}
		}

		public static IEnumerable<GameObject> ActiveObjects ()
		{
			Stack<Transform> todo = new Stack<Transform> (roots.Where (g => g.active).Select (g => g.transform).Reverse ());
			while (todo.Count > 0) {
				Transform t = todo.Pop ();
				yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) {
					if (t.children [i].gameObject.active) {
						todo.Push (t.children [i]);
					}
				}
			}
		}

		public static void SetKey (KeyCode key, bool held)
		{
			if (held) {
				Input.held.Add (key);
			} else {
				Input.held.Remove (key);
			}
		}

		public static void SetMouse (bool held, Vector3 position)
		{
			Input.mouse = held;
			Input.mousePosition = position;
		}

		public static void Run (float seconds)
		{
			for (int i = 0, n = (int)Math.Round (seconds * 60); i < n; i++) {
				Step (1f / 60);
			}
		}

		public static void Step (float dt)
		{
			frameCount++;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> scripts = ActiveObjects ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).Where (b => b.on).ToList ();
			foreach (MonoBehaviour b in scripts.Where (b => !b.started)) {
				if (Running (b)) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (MonoBehaviour b in scripts) {
				if (b.started && Running (b)) {
					Call (b, "Update");
				}
			}
			foreach (Invocation inv in invokes.Where (i => i.at <= Time.time).OrderBy (i => i.at).ToList ()) {
				if (!invokes.Contains (inv)) {
					continue;
				}
				if (inv.owner.dead) {
					invokes.Remove (inv);
					continue;
				}
				if (inv.repeat > 0) {
					inv.at += inv.repeat;
				} else {
					invokes.Remove (inv);
				}
				Call (inv.owner, inv.method);
			}
			foreach (Routine r in routines.ToList ()) {
				if (routines.Contains (r) && frameCount >= r.frame && Time.time >= r.at) {
					routines.Remove (r);
					Advance (r);
				}
			}
			// Triggers are tested after Update, invokes and coroutines, unlike Unity, whose
			// physics step sends trigger messages before Update.
			Triggers ();
			foreach (KeyValuePair<GameObject, float> d in destroys.Where (d => d.Value <= Time.time).ToList ()) {
				destroys.Remove (d);
				DestroyNow (d.Key);
			}
			if (pendingLoad) {
				pendingLoad = false;
				LoadScene ();
			}
			Input.prev = new HashSet<KeyCode> (Input.held);
			Input.mousePrev = Input.mouse;
		}

		static bool Running (MonoBehaviour b)
		{
			return !b.dead && b.on && b.gameObject.activeInHierarchy;
		}

		static void Triggers ()
		{
			List<Collider> all = ActiveObjects ().SelectMany (g => g.components.OfType<Collider> ()).ToList ();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					// Any two overlapping colliders touch here, by sphere distance alone, whereas
					// Unity sends trigger messages only when one of the pair has a Rigidbody.
					if (!Under (a, b) && !Under (b, a) && Vector3.Distance (a.transform.position, b.transform.position) <= a.radius + b.radius) {
						now.Add (Tuple.Create (a, b));
					}
				}
			}
			foreach (Tuple<Collider, Collider> p in now) {
				string message = touching.Contains (p) ? "OnTriggerStay" : "OnTriggerEnter";
				Touch (p.Item1, p.Item2, message);
				Touch (p.Item2, p.Item1, message);
			}
			foreach (Tuple<Collider, Collider> p in touching.Where (p => !now.Contains (p))) {
				Touch (p.Item1, p.Item2, "OnTriggerExit");
				Touch (p.Item2, p.Item1, "OnTriggerExit");
			}
			touching = now;
		}

		static void Touch (Collider self, Collider other, string message)
		{
			if (!self.dead && !other.dead && self.gameObject.activeInHierarchy) {
				foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
					Call (b, message, other);
				}
			}
		}

		static bool Under (Component child, Component body)
		{
			for (Transform t = child.transform; t != null; t = t.parentTransform) {
				if (t == body.transform) {
					return true;
				}
			}
			return false;
		}

		internal static void Advance (Routine r)
		{
			try {
				if (r.owner.dead || !r.body.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Debug.Log ("Exception in coroutine of " + r.owner.GetType ().Name + ": " + e);
				return;
			}
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.frame = frameCount + 1;
			r.at = w != null ? Time.time + w.seconds : 0;
			routines.Add (r);
		}

		internal static MethodInfo FindMethod (Type type, string name)
		{
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				if (m != null) {
					return m;
				}
			}
			return null;
		}

		/// <summary>Calls a script's method by name, as the engine does, logging what it throws.</summary>
		internal static bool Call (MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = FindMethod (b.GetType (), name);
			if (m == null) {
				return false;
			}
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.Log ("Exception in " + b.GetType ().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		static List<MonoBehaviour> Scripts (GameObject go, bool activeOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			Stack<Transform> todo = new Stack<Transform> ();
			todo.Push (go.transform);
			while (todo.Count > 0) {
				Transform t = todo.Pop ();
				if (activeOnly && !t.gameObject.activeInHierarchy) {
					continue;
				}
				list.AddRange (t.gameObject.components.OfType<MonoBehaviour> ());
				foreach (Transform c in t.children) {
					todo.Push (c);
				}
			}
			return list;
		}

		/// <summary>Awake, then OnEnable, for the scripts that have just become active.</summary>
		internal static void Activate (GameObject go)
		{
			if (loading) {
				return;
			}
			List<MonoBehaviour> list = Scripts (go, true);
			foreach (MonoBehaviour b in list.Where (b => !b.awoken)) {
				if (!b.dead && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Call (b, "Awake");
				}
			}
			foreach (MonoBehaviour b in list) {
				if (Running (b) && b.awoken && !b.isOn) {
					b.isOn = true;
					Call (b, "OnEnable");
				}
			}
		}

		internal static void ActiveChanged (GameObject go, bool was)
		{
			if (loading || go.activeInHierarchy == was) {
				return;
			}
			if (!was) {
				Activate (go);
				return;
			}
			foreach (MonoBehaviour b in Scripts (go, false)) {
				routines.RemoveAll (r => r.owner == b);
				if (b.isOn) {
					b.isOn = false;
					Call (b, "OnDisable");
				}
			}
		}

		internal static void EnabledChanged (Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (loading || b == null || !b.awoken || !b.gameObject.activeInHierarchy) {
				return;
			}
			if (b.on && !b.isOn) {
				b.isOn = true;
				Call (b, "OnEnable");
			} else if (!b.on && b.isOn) {
				b.isOn = false;
				Call (b, "OnDisable");
			}
		}

		static void DestroyNow (GameObject go)
		{
			if (go.destroyed) {
				return;
			}
			if (go.activeInHierarchy) {
				go.active = false;
				ActiveChanged (go, true);
			}
			// Destroyed scripts get OnDisable but never the OnDestroy that Unity calls.
			foreach (MonoBehaviour b in Scripts (go, false)) {
				invokes.RemoveAll (i => i.owner == b);
				routines.RemoveAll (r => r.owner == b);
			}
			Stack<Transform> todo = new Stack<Transform> ();
			todo.Push (go.transform);
			while (todo.Count > 0) {
				Transform t = todo.Pop ();
				t.gameObject.destroyed = true;
				t.children.ForEach (todo.Push);
			}
			if (go.transform.parentTransform != null) {
				go.transform.parentTransform.children.Remove (go.transform);
			}
			roots.Remove (go);
			kept.Remove (go);
		}

		/// <summary>Deep copy of an object tree, references into the tree pointing at the copy.</summary>
		internal static T Clone<T> (T original, Transform parent, Vector3? position = null, Quaternion rotation = default) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CopyTree (source, map);
			foreach (KeyValuePair<object, object> pair in map.Where (p => p.Key is Component).ToList ()) {
				CopyFields (pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			if (parent != null) {
				copy.transform.SetParent (parent, false);
			}
			if (position != null) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			loading = wasLoading;
			if (copy.activeInHierarchy) {
				Activate (copy);
			}
			return (T)map [original];
		}

		static GameObject CopyTree (GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component c in source.components.Skip (1)) {
				Component n = (Component)Activator.CreateInstance (c.GetType ());
				n.owner = copy;
				copy.components.Add (n);
				map [c] = n;
			}
			foreach (Transform child in source.transform.children) {
				CopyTree (child.gameObject, map).transform.SetParent (copy.transform, false);
			}
			return copy;
		}

		static void CopyFields (object from, object to, Dictionary<object, object> map)
		{
			if (from is Behaviour) {
				((Behaviour)to).on = ((Behaviour)from).on;
			}
			for (Type t = from.GetType (); t != typeof (Component) && t != typeof (Behaviour) && t != typeof (MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsPublic) {
						// Only public fields are copied, and objects outside the tree are shared
						// by reference. Unity's Instantiate instead copies serialized fields,
						// including private ones marked SerializeField, and gives the copy its own
						// instances of serializable classes.
						f.SetValue (to, Remap (f.GetValue (from), map));
					}
				}
			}
		}

		static object Remap (object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object && map.TryGetValue (value, out mapped)) {
				return mapped;
			}
			if (value is Array) {
				Array a = (Array)((Array)value).Clone ();
				for (int i = 0; i < a.Length; i++) {
					a.SetValue (Remap (a.GetValue (i), map), i);
				}
				return a;
			}
			if (value is IList && value.GetType ().IsGenericType) {
				IList list = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in (IList)value) {
					list.Add (Remap (item, map));
				}
				return list;
			}
			return value;
		}

		static Dictionary<FieldInfo, object> initialStatics;

		/// <summary>
		/// Ends every object and puts the static fields of this assembly and of the given ones (the
		/// game's) back to what they held before the first run, collections emptied, so that the
		/// next load starts as a new process would.
		/// </summary>
		public static void Clear (params Assembly[] assemblies)
		{
			if (initialStatics == null) {
				initialStatics = assemblies.Append (typeof (Host).Assembly).SelectMany (a => a.GetTypes ())
					.Where (t => !t.IsGenericTypeDefinition && !t.Name.Contains ("<"))
					.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					.Where (f => !f.IsLiteral && !f.IsInitOnly && f.Name != "initialStatics")
					.ToDictionary (f => f, f => f.GetValue (null));
			}
			foreach (KeyValuePair<FieldInfo, object> field in initialStatics) {
				object value = field.Value;
				if (value is ICollection) {
					value = Activator.CreateInstance (value.GetType (), true);
				}
				field.Key.SetValue (null, value);
			}
			Random.rng = new System.Random (1);
		}
	}
}
