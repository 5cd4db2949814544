// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with the life cycle, coroutines and Invoke that Engine (Engine.cs) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed, bNull = ReferenceEquals (b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => o != null;
		public override bool Equals (object o) => o is Object other && this == other;
		public override int GetHashCode () => base.GetHashCode ();
		/// <summary>
		/// Returns only the name, whereas Unity's ToString appends the type in parentheses after
		/// the name.
		/// </summary>
		public override string ToString () => name;

		public static Object Instantiate (Object original) => Engine.Clone (original);
		public static T Instantiate<T> (T original) where T : Object => (T)Engine.Clone (original);
		public static void Destroy (Object obj) => Engine.Destroy (obj);
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.AddRoot (this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was && !activeInHierarchy) Engine.Deactivated (this);
			else if (!was && activeInHierarchy) Engine.Activate (this);
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.owner = this;
			components.Add (c);
			if (components.Count > 1 && activeInHierarchy) Engine.Activate (this);
			return c;
		}

		public T GetComponent<T> () => components.Where (c => !c.destroyed).OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.Where (c => !c.destroyed).OfType<T> ().ToArray ();
		public T[] GetComponentsInChildren<T> () => transform.Walk ().Where (t => t.gameObject.activeInHierarchy)
			.SelectMany (t => t.gameObject.GetComponents<T> ()).ToArray ();

		public static GameObject Find (string path)
		{
			string[] parts = path.Split ('/');
			foreach (Transform t in Engine.Roots ().SelectMany (r => r.transform.Walk ())) {
				if (!t.gameObject.activeInHierarchy || t.name != parts[parts.Length - 1]) continue;
				Transform p = t;
				int i = parts.Length - 1;
				while (i > 0 && p.parent != null && p.parent.name == parts[i - 1]) { p = p.parent; i--; }
				if (i == 0 && (parts.Length == 1 || p.parent == null)) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag (string tag) =>
			Engine.Roots ().SelectMany (r => r.transform.Walk ()).Select (t => t.gameObject)
				.FirstOrDefault (g => g.activeInHierarchy && g.tag == tag);

		/// <summary>
		/// A method name that no behaviour on the object has is skipped silently here, whereas
		/// Unity's default SendMessage logs an error when no receiver is found.
		/// </summary>
		public void SendMessage (string method, object value = null) => Engine.Send (this, method, value);
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started, enabledCalled;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public T GetComponent<T> () => owner.GetComponent<T> ();
		public T[] GetComponents<T> () => owner.GetComponents<T> ();
		public T[] GetComponentsInChildren<T> () => owner.GetComponentsInChildren<T> ();
		public void SendMessage (string method, object value = null) => owner.SendMessage (method, value);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so setting it calls neither OnEnable nor OnDisable, unlike
		/// Unity's enabled property, which sends those messages when the value changes.
		/// </summary>
		public bool enabled = true;
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			set => SetParent (value, true);
		}

		public void SetParent (Transform value, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove (this);
			else Engine.RemoveRoot (owner);
			parentTransform = value;
			if (value != null) value.children.Add (this);
			else Engine.AddRoot (owner);
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();
		internal IEnumerable<Transform> Walk () => new[] { this }.Concat (children.ToList ().SelectMany (c => c.Walk ()));

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale);

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value;
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value);
		}

		public Vector3 TransformPoint (Vector3 p) => position + rotation * Vector3.Scale (lossyScale, p);
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse (rotation) * (p - position);
			return new Vector3 (l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler (value); }
		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set {
				Vector3 f = value.normalized;
				float yaw = (float)Math.Atan2 (f.x, f.z) * Mathf.Rad2Deg;
				float pitch = -(float)Math.Asin (Math.Clamp (f.y, -1f, 1f)) * Mathf.Rad2Deg;
				rotation = Quaternion.Euler (pitch, yaw, 0f);
			}
		}
		public Vector3 right => rotation * Vector3.right;

		public void Translate (Vector3 v) => position += rotation * v;
		public void Translate (float x, float y, float z) => Translate (new Vector3 (x, y, z));
		public void Rotate (Vector3 euler) => localRotation = localRotation * Quaternion.Euler (euler);
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal readonly List<Invocation> invocations = new List<Invocation> ();

		internal class Invocation
		{
			public string method;
			public float at, rate;
		}

		public static void print (object message) => Debug.Log (message);

		public Coroutine StartCoroutine (string methodName) =>
			StartCoroutine ((IEnumerator)Engine.FindMethod (GetType (), methodName).Invoke (this, null));

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine };
			coroutines.Add (c);
			Engine.Advance (this, c);
			return c;
		}

		public void Invoke (string method, float time) => invocations.Add (new Invocation { method = method, at = Time.time + time, rate = -1f });
		public void InvokeRepeating (string method, float time, float rate) =>
			invocations.Add (new Invocation { method = method, at = Time.time + time, rate = rate });
		public void CancelInvoke () => invocations.Clear ();
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are ignored and not kept, unlike Unity's RangeAttribute, which stores them in
		/// its min and max fields.
		/// </summary>
		public RangeAttribute (float min, float max) { }
	}
}
