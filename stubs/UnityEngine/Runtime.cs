// Stand-ins for Unity's Time, Input, Physics, Camera, Screen, Application, Debug, PlayerPrefs
// (kept in a JSON file), Resources and SceneManager, and plain components that keep state
// (renderers, Animator, AudioSource, ParticleSystem, AnimationCurve).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, Space, Return }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();
		static bool mouseHeld, mouseDown, mouseUp;
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		/// <summary>
		/// The button number is ignored, unlike Unity, which tracks each mouse button apart; every
		/// button here reports the single pointer set by Pointer.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => mouseDown;
		public static bool GetMouseButtonUp (int button) => mouseUp;

		/// <summary>Holds a key from the next frame on, until Release.</summary>
		public static void Press (KeyCode key) { if (held.Add (key)) down.Add (key); }
		public static void Release () { held.Clear (); down.Clear (); }

		/// <summary>Moves the pointer; pressed or released on the next frame when the state changes.</summary>
		public static void Pointer (Vector3 position, bool pressed)
		{
			mousePosition = position;
			if (pressed != mouseHeld) {
				mouseDown = pressed;
				mouseUp = !pressed;
			}
			mouseHeld = pressed;
		}

		internal static void EndFrame ()
		{
			down.Clear ();
			mouseDown = mouseUp = false;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Bounds WorldBounds ()
		{
			Vector3 min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = center + Vector3.Scale (size / 2f, new Vector3 ((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = transform.TransformPoint (corner);
				min = new Vector3 (Math.Min (min.x, p.x), Math.Min (min.y, p.y), Math.Min (min.z, p.z));
				max = new Vector3 (Math.Max (max.x, p.x), Math.Max (max.y, p.y), Math.Max (max.z, p.z));
			}
			return new Bounds ((min + max) / 2f, max - min);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		internal static void Step () => Engine.Triggers ();

		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			// Only box colliders are tested, and each one against the axis-aligned box around its
			// transformed corners, so a rotated box is hit over a larger area than in Unity, which
			// tests the turned box itself.
			foreach (BoxCollider box in Engine.Boxes ().Where (b => ((1 << b.gameObject.layer) & layerMask) != 0)) {
				Bounds b = box.WorldBounds ();
				// Because near starts at zero, a ray whose origin lies inside a box hits it at
				// distance 0, unlike Unity, which does not report colliders that the ray starts
				// inside.
				float near = 0f, far = maxDistance;
				bool missed = false;
				for (int axis = 0; axis < 3 && !missed; axis++) {
					float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
					float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
					float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
					float hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
					if (Math.Abs (d) < 1e-6f) {
						missed = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
					missed = near > far;
				}
				if (!missed && near < hit.distance) hit = new RaycastHit { collider = box, distance = near };
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main => GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> ();

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 local = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			float half = (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2f) * local.z;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3 ((local.x / (half * aspect) + 1f) / 2f * Screen.width, (local.y / half + 1f) / 2f * Screen.height, local.z);
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		/// <summary>
		/// Only logs the address, where Unity opens it.
		/// </summary>
		public static void OpenURL (string url) => Debug.Log ("[open url] " + url);
		public static void Quit ()
		{
			PlayerPrefs.Save ();
			Debug.Log ("[quit]");
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static Action<string> Output = Console.WriteLine;
		public static void Log (object message) => Output (message?.ToString ());
		public static void LogError (object message) => Output ("[error] " + message);
	}

	/// <summary>Kept in the JSON file named by the PLAYER_PREFS variable (playerprefs.json by default).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		public static string Path = Environment.GetEnvironmentVariable ("PLAYER_PREFS") ?? "playerprefs.json";

		static Dictionary<string, object> Values ()
		{
			if (values != null) return values;
			values = new Dictionary<string, object> ();
			if (File.Exists (Path))
				foreach (KeyValuePair<string, JsonElement> p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (Path)))
					values[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32 () : (object)p.Value.ToString ();
			return values;
		}

		/// <summary>Forgets what is in memory, so that the next read loads the file again.</summary>
		public static void Reload () => values = null;
		public static int GetInt (string key, int defaultValue = 0) => Values ().TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		public static string GetString (string key, string defaultValue = "") => Values ().TryGetValue (key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt (string key, int value) => Values ()[key] = value;
		public static void SetString (string key, string value) => Values ()[key] = value;
		public static void Save () => File.WriteAllText (Path, JsonSerializer.Serialize (Values (), new JsonSerializerOptions { WriteIndented = true }));
	}

	public static class Resources
	{
		public static readonly Dictionary<string, Object> Registered = new Dictionary<string, Object> ();
		public static Object Load (string path) => Registered.TryGetValue (path, out Object o) ? o : null;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
		public Bounds bounds;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material shared;
		public Material material { get => shared ??= new Material (); set => shared = value; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public readonly List<string> triggers = new List<string> ();
		/// <summary>
		/// Triggers stay in the list until ResetTrigger, unlike Unity, where a transition that uses
		/// a trigger clears it.
		/// </summary>
		public void SetTrigger (string name) { if (!triggers.Contains (name)) triggers.Add (name); }
		public void ResetTrigger (string name) => triggers.Remove (name);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false once a clip that
		/// does not loop has ended.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class ParticleSystem : Component { }

	public struct Keyframe
	{
		public float time, value;
		public Keyframe (float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Plain curve: straight lines between its keys, held flat past the ends.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve (params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate (float t)
		{
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
					return Mathf.Lerp (keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore (long score, string board, Action<bool> callback) => Active.ReportScore (score, board, callback);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene (int index) => Engine.RequestScene (index);
		public static void LoadScene (string name) => Engine.RequestScene (name);
		public static Scene GetActiveScene () => new Scene { buildIndex = Engine.activeScene, name = Engine.SceneName (Engine.activeScene) };
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class Button : Behaviour { }
}
