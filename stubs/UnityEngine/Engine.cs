// Stand-in for the Unity engine's player loop, driven by the player (play/) and the tests: the
// scene's objects, frames of a fixed step, the life-cycle messages, coroutines and Invoke, scene
// loads, Instantiate and Destroy, and plain box triggers for the physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances game time by this fixed step times the time scale, whatever real
		/// time passed, whereas Unity's deltaTime follows the measured frame time.
		/// </summary>
		public const float Step = 0.02f;
		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static readonly List<string> Errors = new List<string> ();

		static readonly List<GameObject> roots = new List<GameObject> ();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		static readonly List<Object> destroyQueue = new List<Object> ();
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)> ();
		static readonly List<Action> nextFrame = new List<Action> ();
		static int suspend;
		static int pendingScene = -1;
		internal static int activeScene = -1;

		/// <summary>Runs an action at the start of the next frame, as a service's answer arrives.</summary>
		public static void NextFrame (Action action) => nextFrame.Add (action);

		public static void RegisterScene (string name, Action build) => scenes.Add ((name, build));
		internal static string SceneName (int index) => index >= 0 && index < scenes.Count ? scenes[index].name : "";
		internal static void RequestScene (int index) => pendingScene = index;
		internal static void RequestScene (string name) => pendingScene = scenes.FindIndex (s => s.name == name);

		/// <summary>Destroys every object, persistent ones too, and clears the registered scenes.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in roots.ToList ()) DestroyNow (go);
			roots.Clear ();
			scenes.Clear ();
			destroyQueue.Clear ();
			nextFrame.Clear ();
			overlaps.Clear ();
			Errors.Clear ();
			pendingScene = activeScene = -1;
			QuitRequested = false;
			TapjoyUnity.Tapjoy.Reset ();
			Time.timeScale = 1f;
			Time.time = 0f;
			Input.Release ();
		}

		/// <summary>Takes an object out of the scene, to serve as a prefab for Instantiate.</summary>
		public static GameObject MakePrefab (GameObject go)
		{
			RemoveRoot (go);
			return go;
		}

		internal static IEnumerable<GameObject> Roots () => roots.ToList ();
		internal static void AddRoot (GameObject go) { if (!roots.Contains (go)) roots.Add (go); }
		internal static void RemoveRoot (GameObject go) => roots.Remove (go);
		static bool InScene (GameObject go) => roots.Contains (go.transform.root.gameObject);

		public static IEnumerable<T> All<T> () where T : Component =>
			Roots ().SelectMany (r => r.transform.Walk ()).SelectMany (t => t.gameObject.GetComponents<T> ());

		static IEnumerable<MonoBehaviour> Running () => All<MonoBehaviour> ()
			.Where (b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy).ToList ();

		// ---- messages -------------------------------------------------------------------------

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		internal static MethodInfo FindMethod (Type type, string name)
		{
			if (methods.TryGetValue ((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
			return methods[(type, name)] = m;
		}

		internal static object Call (Component c, string name, object arg = null)
		{
			MethodInfo m = FindMethod (c.GetType (), name);
			if (m == null || c.destroyed) return null;
			try {
				return m.Invoke (c, m.GetParameters ().Length == 1 ? new[] { arg } : null);
			} catch (Exception e) when (e is TargetInvocationException || e is ArgumentException) {
				Exception inner = e.InnerException ?? e;
				Errors.Add (inner.ToString ());
				Debug.Log ("Exception in " + c.GetType ().Name + "." + name + ": " + (e is ArgumentException ? inner.Message : inner));
				return null;
			}
		}

		internal static void Send (GameObject go, string method, object value)
		{
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour> ()) Call (b, method, value);
		}

		/// <summary>Sends a message to every running behaviour, as the engine does for OnApplicationPause.</summary>
		public static void Broadcast (string method, object value)
		{
			foreach (MonoBehaviour b in Running ()) Call (b, method, value);
		}

		internal static void Activate (GameObject go)
		{
			if (suspend > 0 || !InScene (go)) return;
			foreach (Transform t in go.transform.Walk ().ToList ()) {
				foreach (Component c in t.gameObject.components.ToList ()) {
					if (c.destroyed || !t.gameObject.activeInHierarchy) continue;
					if (!c.awoken) {
						c.awoken = true;
						Call (c, "Awake");
					}
					// OnEnable is called here even for a Behaviour whose enabled field is false,
					// whereas Unity calls Awake on disabled behaviours but holds OnEnable back
					// until they are enabled.
					if (c is Behaviour && !c.enabledCalled && t.gameObject.activeInHierarchy) {
						c.enabledCalled = true;
						Call (c, "OnEnable");
					}
				}
			}
		}

		internal static void Deactivated (GameObject go)
		{
			foreach (Transform t in go.transform.Walk ().ToList ())
				foreach (Component c in t.gameObject.components.ToList ()) {
					if (c is MonoBehaviour b) b.coroutines.Clear ();
					if (c.enabledCalled) {
						c.enabledCalled = false;
						Call (c, "OnDisable");
					}
				}
		}

		// ---- frames ---------------------------------------------------------------------------

		/// <summary>Runs one frame: Start, new triggers, Update, Invoke, coroutines, LateUpdate,
		/// then the destroys and the scene load that the frame asked for.</summary>
		public static void RunFrame ()
		{
			FrameCount++;
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Action action in nextFrame.ToList ()) {
				nextFrame.Remove (action);
				action ();
			}
			foreach (MonoBehaviour b in Running ())
				if (b.awoken && !b.started) {
					b.started = true;
					if (Call (b, "Start") is IEnumerator routine) b.StartCoroutine (routine);
				}
			Physics.Step ();
			foreach (MonoBehaviour b in Running ()) if (b.started) Call (b, "Update");
			// Coroutines and Invoke advance only for behaviours in Running, which requires
			// enabled, so disabling a behaviour pauses them here; in Unity, disabling a
			// MonoBehaviour does not stop its coroutines.
			foreach (MonoBehaviour b in Running ()) {
				foreach (MonoBehaviour.Invocation i in b.invocations.ToList ()) {
					if (Time.time + 1e-4f < i.at || !b.invocations.Contains (i)) continue;
					if (i.rate < 0f) b.invocations.Remove (i);
					else i.at += Math.Max (i.rate, Step);
					Call (b, i.method);
				}
				foreach (Coroutine c in b.coroutines.ToList ())
					if (c.frame != FrameCount && Time.time + 1e-4f >= c.resumeAt && b.coroutines.Contains (c) && !b.destroyed)
						Advance (b, c);
			}
			foreach (MonoBehaviour b in Running ()) if (b.started) Call (b, "LateUpdate");
			EndFrame ();
			Input.EndFrame ();
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < (int)Math.Round (seconds / Step) && !QuitRequested; i++) RunFrame ();
		}

		internal static void Advance (MonoBehaviour b, Coroutine c)
		{
			c.frame = FrameCount;
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Errors.Add (e.ToString ());
				Debug.Log ("Exception in coroutine of " + b.GetType ().Name + ": " + e);
				more = false;
			}
			if (!more) {
				b.coroutines.Remove (c);
				return;
			}
			// Only WaitForSeconds delays a coroutine here: any other yielded value, a nested
			// IEnumerator or Coroutine included, resumes it on the next frame, whereas Unity waits
			// for the nested coroutine to finish.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		static void EndFrame ()
		{
			foreach (Object o in destroyQueue.ToList ()) {
				if (o is GameObject go) DestroyNow (go);
				else if (o is Component c && !c.destroyed) {
					DestroyComponent (c);
					c.owner.components.Remove (c);
				}
			}
			destroyQueue.Clear ();
			if (pendingScene >= 0) LoadNow ();
		}

		static void LoadNow ()
		{
			int index = pendingScene;
			pendingScene = -1;
			foreach (GameObject go in roots.ToList ()) if (!go.keep) DestroyNow (go);
			overlaps.Clear ();
			suspend++;
			try {
				scenes[index].build ();
			} finally {
				suspend--;
			}
			activeScene = index;
			foreach (GameObject go in roots.ToList ()) if (go.activeSelf) Activate (go);
		}

		// ---- Instantiate and Destroy ----------------------------------------------------------

		internal static void Destroy (Object o)
		{
			if (o != null && !destroyQueue.Contains (o)) destroyQueue.Add (o);
		}

		static void DestroyComponent (Component c)
		{
			if (c.enabledCalled) Call (c, "OnDisable");
			if (c.awoken) Call (c, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour b) {
				b.coroutines.Clear ();
				b.invocations.Clear ();
			}
		}

		static void DestroyNow (GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform t in go.transform.Walk ().ToList ()) {
				foreach (Component c in t.gameObject.components.ToList ()) DestroyComponent (c);
				t.gameObject.destroyed = true;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
			else roots.Remove (go);
		}

		internal static Object Clone (Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy;
			suspend++;
			try {
				copy = CloneTree (source.transform, null, map).gameObject;
				foreach (KeyValuePair<Object, Object> pair in map.ToList ())
					if (pair.Key is Component c && !(c is Transform)) CopyFields (c, (Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
			} finally {
				suspend--;
			}
			if (copy.activeSelf) Activate (copy);
			return original is GameObject ? copy : map[original];
		}

		static Transform CloneTree (Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (source.name) { tag = source.tag, layer = source.gameObject.layer };
			go.active = source.gameObject.active;
			map[source.gameObject] = go;
			map[source] = go.transform;
			if (parent != null) go.transform.SetParent (parent, false);
			go.transform.localPosition = source.localPosition;
			go.transform.localRotation = source.localRotation;
			go.transform.localScale = source.localScale;
			foreach (Component c in source.gameObject.components.Where (c => !(c is Transform)))
				map[c] = go.AddComponent (c.GetType ());
			foreach (Transform child in source.children.ToList ()) CloneTree (child, go.transform, map);
			return go.transform;
		}

		/// <summary>
		/// All instance fields below Behaviour are copied, private unserialized ones too, so the
		/// enabled field is never copied and a clone's behaviours start enabled. Arrays whose
		/// elements are not Objects, and lists, are shared with the source. Unity copies only
		/// serialized fields, gives the clone independent collections and keeps each component's
		/// enabled state.
		/// </summary>
		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (from);
					if (value is Object o && map.TryGetValue (o, out Object mapped)) value = mapped;
					else if (value is Array a && typeof (Object).IsAssignableFrom (a.GetType ().GetElementType ())) {
						Array copy = (Array)a.Clone ();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue (i) is Object e && map.TryGetValue (e, out Object m)) copy.SetValue (m, i);
						value = copy;
					}
					f.SetValue (to, value);
				}
		}

		// ---- physics --------------------------------------------------------------------------

		internal static List<BoxCollider> Boxes () => All<BoxCollider> ().Where (b => b.enabled && b.gameObject.activeInHierarchy).ToList ();

		/// <summary>
		/// Any two enabled box colliders on different objects raise OnTriggerEnter when their boxes
		/// first overlap, with no trigger flag or Rigidbody needed and no stay or exit message,
		/// whereas Unity requires isTrigger on one collider and a Rigidbody on one side.
		/// </summary>
		internal static void Triggers ()
		{
			List<BoxCollider> boxes = Boxes ();
			Bounds[] bounds = boxes.Select (b => b.WorldBounds ()).ToArray ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					if (boxes[i].gameObject == boxes[j].gameObject || !Overlap (bounds[i], bounds[j])) continue;
					(Collider, Collider) pair = (boxes[i], boxes[j]);
					now.Add (pair);
					if (!overlaps.Contains (pair)) entered.Add (pair);
				}
			overlaps = now;
			foreach ((Collider a, Collider b) in entered) {
				if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
				Send (a.gameObject, "OnTriggerEnter", b);
				Send (b.gameObject, "OnTriggerEnter", a);
			}
		}

		static bool Overlap (Bounds a, Bounds b) =>
			a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
	}
}
