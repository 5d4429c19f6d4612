// Stand-in for the Unity engine (not Unity's code): plain box physics, the Animator, rendering, audio,
// input, PlayerPrefs kept in a file, logging and the UI components the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 Size => Vector3.one;
		internal virtual Vector3 Center => Vector3.zero;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Size => size;
		internal override Vector3 Center => center;
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		internal override Vector3 Size => new Vector3(2 * radius, height, 2 * radius);
		internal override Vector3 Center => center;
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 centerOfMass;

		// One physics step (0.02 s) of the force on the centre of mass, falling off with distance.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = transform.TransformPoint(centerOfMass) - explosionPosition;
			// A radius of 0 pushes nothing here unless the centre of mass is at the explosion
			// point, whereas in Unity a zero radius applies the full force at any distance.
			if (d.magnitude > explosionRadius) return;
			velocity += d.normalized * explosionForce * (1 - d.magnitude / explosionRadius) / mass * 0.02f;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider.transform;
	}

	// Colliders are boxes in world space (their rotation left out). A trigger collider under an Animator
	// is a limb: it only reaches out for a swing after each attack trigger, then it is back.
	public static class Physics
	{
		const float Swing = 0.5f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Colliders() => Engine.Objects.SelectMany(o => o.components.OfType<Collider>())
			.Where(c => c.enabled && Out(c)).ToList();

		static bool Out(Collider c)
		{
			if (!c.isTrigger) return true;
			Animator a = c.GetComponentInParent<Animator>();
			return a == null || Time.time - a.lastTrigger <= Swing;
		}

		static void Box(Collider c, out Vector3 min, out Vector3 max)
		{
			Vector3 s = Vector3.Scale(c.transform.lossyScale, c.Size), center = c.transform.TransformPoint(c.Center);
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			min = center - half;
			max = center + half;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float best = float.MaxValue;
			Vector3 d = end - start;
			foreach (Collider c in Colliders())
			{
				Box(c, out Vector3 min, out Vector3 max);
				float enter = 0, exit = 1;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= start[i] >= min[i] && start[i] <= max[i];
					if (Math.Abs(d[i]) < 1e-6f)
					{
						if (start[i] < min[i] || start[i] > max[i]) exit = -1;
						continue;
					}
					float t1 = (min[i] - start[i]) / d[i], t2 = (max[i] - start[i]) / d[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (inside || enter > exit || enter >= best) continue;
				best = enter;
				hitInfo = new RaycastHit { collider = c, point = start + d * enter, distance = d.magnitude * enter };
			}
			return hitInfo.collider != null;
		}

		internal static void Step()
		{
			// Only bodies that are already moving are advanced, so a gravity body at rest never
			// starts to fall, unlike in Unity; nothing here stops a body at a solid collider
			// either.
			foreach (Rigidbody r in Engine.Objects.SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
				if (r.velocity != Vector3.zero)
				{
					if (r.useGravity) r.velocity += new Vector3(0, -9.81f * Time.deltaTime, 0);
					r.transform.position += r.velocity * Time.deltaTime;
				}
			List<Collider> all = Colliders().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> enter = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Any pair with a trigger is tested, without Unity's need for a Rigidbody on
					// one side, and only OnTriggerEnter is sent, never OnTriggerStay or
					// OnTriggerExit.
					if (!a.isTrigger && !b.isTrigger) continue;
					Box(a, out Vector3 amin, out Vector3 amax);
					Box(b, out Vector3 bmin, out Vector3 bmax);
					bool overlap = true;
					for (int k = 0; k < 3; k++) overlap &= amin[k] < bmax[k] && bmin[k] < amax[k];
					if (!overlap) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && !touching.Contains((b, a))) enter.Add((a, b));
				}
			touching = now;
			foreach ((Collider a, Collider b) in enter)
			{
				Send(a, b);
				Send(b, a);
			}
		}

		static void Send(Collider to, Collider other)
		{
			if (!to || !other || !to.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Call("OnTriggerEnter", other);
		}
	}

	// Parameters are kept and readable; the host attaches clip events (a method sent after a delay)
	// to a trigger, or to the Animator's start with a null trigger, and names the attack triggers.
	public class Animator : Behaviour
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		readonly List<(string trigger, string method, float delay)> clipEvents = new List<(string, string, float)>();
		readonly List<string> attacks = new List<string>();
		internal float lastTrigger = -1000;

		public void AddEvent(string trigger, string method, float delay) => clipEvents.Add((trigger, method, delay));
		public void AddAttack(string trigger) => attacks.Add(trigger);

		void Play(string trigger)
		{
			foreach ((string t, string method, float delay) in clipEvents)
				if (t == trigger)
					Engine.Schedule(this, delay, () => { if (enabled && gameObject.activeInHierarchy) gameObject.SendMessage(method); });
		}

		internal override void OnAwake() => Play(null);
		internal override void AfterClone() { base.AfterClone(); values = new Dictionary<string, object>(values); }

		public void SetTrigger(string name)
		{
			values[name] = true;
			if (attacks.Contains(name)) lastTrigger = Time.time;
			Play(name);
		}
		public void SetBool(string name, bool value) => values[name] = value;
		public bool GetBool(string name) => values.TryGetValue(name, out object v) && v is bool b && b;
		public void SetInteger(string name, int value) => values[name] = value;
		public int GetInteger(string name) => values.TryGetValue(name, out object v) && v is int i ? i : 0;
	}

	public class Texture : Object { }
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class AudioClip : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new shader here, whereas Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Shader shader;
		internal Material Copy() => (Material)MemberwiseClone();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material instance;
		// As in Unity, the first read makes this renderer's own copy of its material.
		public Material material => instance = instance ?? (sharedMaterial ?? new Material()).Copy();
		internal override void AfterClone() => instance = null;
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }
		/// <summary>
		/// No sound plays, and isPlaying stays true once set, whereas in Unity it turns false when
		/// a non-looping clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, C, E, R, UpArrow, DownArrow, RightArrow, LeftArrow }

	// The host feeds one touch a frame (Engine.Tap, Engine.Swipe); a phone has no keys or mouse.
	public static class Input
	{
		static readonly Queue<Touch> fed = new Queue<Touch>();
		static Touch[] now = new Touch[0];

		internal static void Feed(Touch t) => fed.Enqueue(t);
		internal static void NextFrame() => now = fed.Count > 0 ? new[] { fed.Dequeue() } : new Touch[0];
		internal static void Clear() { fed.Clear(); now = new Touch[0]; }

		public static Touch[] touches => (Touch[])now.Clone();
		public static int touchCount => now.Length;
		public static Touch GetTouch(int index) => now[index];
		public static bool GetKeyDown(KeyCode key) => false;
		/// <summary>
		/// A fed touch never counts as a mouse press or moves mousePosition here, unlike Unity,
		/// where the default simulateMouseWithTouches makes touches drive both.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => false;
		public static Vector3 mousePosition => Vector3.zero;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 800, whereas Unity reports the actual display.
		/// </summary>
		public static int width => 1280;
		public static int height => 800;
	}

	// Kept in a small file: FLIPOUT_PREFS names it, else PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, object> values;

		public static string Path
		{
			get => file = file ?? Environment.GetEnvironmentVariable("FLIPOUT_PREFS") ?? "PlayerPrefs.txt";
			set { file = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(Path))
					foreach (string[] f in File.ReadAllLines(Path).Select(l => l.Split('\t', 3)).Where(f => f.Length == 3))
						values[f[1]] = f[0] == "i" ? int.Parse(f[2]) : (object)f[2];
				return values;
			}
		}

		public static IEnumerable<KeyValuePair<string, object>> Entries => Values.OrderBy(e => e.Key, StringComparer.Ordinal);

		/// <summary>
		/// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = value;
			File.WriteAllLines(Path, values.Select(e => (e.Value is int ? "i\t" : "s\t") + e.Key + "\t" + e.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => Set(key, value);
		public static bool HasKey(string key) => Values.ContainsKey(key);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Image : Graphic
	{
		float fill = 1;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		float current;
		public float minValue = 0, maxValue = 1;
		public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
	}
}

namespace UnityEngine.EventSystems
{
	// No UI is ever under the finger here.
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();
		public GameObject currentSelectedGameObject => null;
		public bool IsPointerOverGameObject(int pointerId) => false;
	}
}

namespace UnityEngine.SceneManagement
{
	// Only `using UnityEngine.SceneManagement;` needs it: the scripts load scenes through Application.
	public static class SceneManager { }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// Only `using` needs it.
	public class GameCenterPlatform { }
}
