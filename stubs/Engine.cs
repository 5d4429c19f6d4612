// Stand-in for the Unity engine (not Unity's code): objects, components, the script lifecycle,
// Invoke and coroutines, scenes and the frame loop. `Engine` is the host's side of it: the program
// that plays the game registers scene builders, loads a scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aLive = a, bLive = b;
			return !aLive || !bLive ? aLive == bLive : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = Engine.Clone(source);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (Engine.building == null) Engine.WakeTree(copy);
			return original is Component c ? (T)(Object)copy.components[source.components.IndexOf(c)] : (T)(Object)copy;
		}

		public static void Destroy(Object o)
		{
			if (o) Engine.doomed.Add(o);
		}

		/// <summary>
		/// A child object marks its whole root persistent here; Unity keeps only root objects and
		/// just warns when given a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, persistent, asset;
		public string tag = "Untagged";

		/// <summary>
		/// Every object gets a RectTransform here, where Unity gives a plain Transform to objects
		/// not made for UI.
		/// </summary>
		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			AddComponent<RectTransform>();
			Engine.objects.Add(this);
			Engine.building?.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeInHierarchy => !destroyed && !asset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (Engine.building == null) Engine.Refresh(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			if (Engine.building == null) Engine.WakeTree(this);
		}

		/// <summary>
		/// A tag that no object carries gives null here; Unity throws when the tag is not defined
		/// in its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		/// <summary>
		/// Inactive objects receive the message here too; Unity sends no messages to inactive
		/// objects.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				received |= b.Call(methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => transform.FindInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.AllInChildren<T>(includeInactive).ToArray();
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal object Copy() => MemberwiseClone();
		internal virtual void AfterClone() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, live;
		public bool enabled
		{
			get => isEnabled;
			set { isEnabled = value; if (Engine.building == null && !gameObject.asset) Engine.Refresh(this); }
		}
		internal virtual void OnAwake() { }
		internal virtual void Message(string method) { }
		internal override void AfterClone() { awoken = live = false; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal AsyncOperation waitFor;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool started;

		internal override void AfterClone() { base.AfterClone(); started = false; }
		internal override void OnAwake() => Call("Awake", null);
		internal override void Message(string method) => Call(method, null);

		// Calls a method of this script by name, whatever its access, as Unity's messages do.
		internal bool Call(string method, object arg)
		{
			Type type = GetType();
			int wanted = arg == null ? 0 : 1;
			if (!methods.TryGetValue((type, method + wanted), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == method && x.GetParameters().Length <= 1)
						.OrderBy(x => x.GetParameters().Length == wanted ? 0 : 1).FirstOrDefault();
				methods[(type, method + wanted)] = m;
			}
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg is IConvertible && ps[0].ParameterType.IsPrimitive ? Convert.ChangeType(arg, ps[0].ParameterType) : arg };
			Engine.Guard(() => m.Invoke(this, args));
			return true;
		}

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.timers.Add(new Engine.Timer { owner = this, name = methodName, due = Time.time + time, repeat = repeatRate, action = () => Call(methodName, null) });
		public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == (Object)this);
		public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == (Object)this && t.name == methodName);

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (Engine.Step(c)) Engine.coroutines.Add(c);
			return c;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value, true); }
		public Transform root => parentTransform == null ? this : parentTransform.root;

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			Link(newParent);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
				localScale = Divide(s, newParent == null ? Vector3.one : newParent.lossyScale);
			}
			if (Engine.building == null && !gameObject.asset) Engine.WakeTree(gameObject);
		}

		internal void Link(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) => Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);

		static Vector3 Divide(Vector3 a, Vector3 b) =>
			new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		internal T FindInChildren<T>(bool includeInactive) => AllInChildren<T>(includeInactive).FirstOrDefault();

		internal IEnumerable<T> AllInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) yield break;
			foreach (T c in gameObject.components.OfType<T>()) yield return c;
			foreach (Transform child in children.ToList())
				foreach (T c in child.AllInChildren<T>(includeInactive)) yield return c;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta;
		/// <summary>
		/// Anchors are ignored: the value is just the local x and y, whereas Unity measures it from
		/// the anchor reference point.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
		public Rect rect => new Rect(sizeDelta.x, sizeDelta.y);
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeScale = 1;

		/// <summary>
		/// Each frame advances time by the host's fixed step of 1/30 s, not by measured real time
		/// as in Unity.
		/// </summary>
		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			unscaledTime += step;
		}

		internal static void Reset() { time = deltaTime = unscaledTime = 0; timeScale = 1; }
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always reports a local network, whatever the real connection, unlike Unity.
		/// </summary>
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		/// <summary>
		/// Progress is paced by frames, not real loading: it rises 0.06 a frame (1.8 × 1/30) to
		/// 0.9, about 15 frames, and the next frame swaps the scene.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) => Engine.loading = new AsyncOperation { scene = name };
		/// <summary>
		/// Only sets a flag the host checks; Unity closes the player instead.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}

	// The host's side: scene builders, the frame loop and the player's touches.
	public static class Engine
	{
		internal class Timer
		{
			public Object owner;
			public string name;
			public float due, repeat;
			public Action action;
		}

		public const float FrameTime = 1f / 30;
		public static bool QuitRequested;
		public static int Errors;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static List<GameObject> building;
		internal static string pendingLoad;
		internal static AsyncOperation loading;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		// Runs a builder as a scene file would be loaded: the objects come alive once all of them are made.
		public static void Build(Action build)
		{
			List<GameObject> outer = building, made = building = new List<GameObject>();
			try { build(); }
			finally { building = outer; }
			if (outer != null) outer.AddRange(made);
			else foreach (GameObject go in made) foreach (Component c in go.components.ToList()) Refresh(c);
		}

		// A prefab: kept out of the scene, copied by Instantiate.
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (Transform t in go.transform.AllInChildren<Transform>(true))
			{
				t.gameObject.asset = true;
				objects.Remove(t.gameObject);
			}
			return go;
		}

		// Ends every object and timer (the persistent ones too): a fresh start for the next run.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) End(go);
			objects.Clear();
			timers.Clear();
			coroutines.Clear();
			doomed.Clear();
			pendingLoad = null;
			loading = null;
			QuitRequested = false;
			Application.loadedLevelName = "";
			Time.Reset();
			Input.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Frame();
		}

		public static void Tap(float x, float y) => Touch(new Vector2(x, y), new Vector2(x, y), TouchPhase.Stationary);
		public static void Swipe(float x1, float y1, float x2, float y2) => Touch(new Vector2(x1, y1), new Vector2(x2, y2), TouchPhase.Moved);

		static void Touch(Vector2 from, Vector2 to, TouchPhase middle)
		{
			Input.Feed(new Touch { position = from, phase = TouchPhase.Began });
			if (middle == TouchPhase.Moved) Input.Feed(new Touch { position = Vector2.Lerp(from, to, 0.5f), phase = middle });
			else Input.Feed(new Touch { position = from, phase = middle });
			Input.Feed(new Touch { position = to, phase = TouchPhase.Ended });
			Run(3 * FrameTime);
		}

		public static void Frame()
		{
			if (loading != null && pendingLoad == null)
			{
				if (loading.progress >= 0.9f) pendingLoad = loading.scene;
				else loading.progress = Math.Min(0.9f, loading.progress + FrameTime * 1.8f);
			}
			if (pendingLoad != null) Load();
			Time.Advance(FrameTime);
			Input.NextFrame();
			List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in scripts)
				if (b.live && !b.started) { b.started = true; b.Message("Start"); }
			if (Time.timeScale > 0) Physics.Step();
			foreach (MonoBehaviour b in scripts)
				if (b.live && b.started) b.Message("Update");
			RunTimers();
			foreach (Coroutine c in coroutines.ToList()) Resume(c);
			foreach (MonoBehaviour b in scripts)
				if (b.live && b.started) b.Message("LateUpdate");
			foreach (Object o in doomed.ToList()) DestroyNow(o);
			doomed.Clear();
		}

		static void Load()
		{
			string name = pendingLoad;
			pendingLoad = null;
			foreach (GameObject go in objects.ToList())
				if (!go.transform.root.gameObject.persistent) End(go);
			if (loading != null) { loading.progress = 1; loading.isDone = true; loading = null; }
			Application.loadedLevelName = name;
			Build(scenes[name]);
		}

		static void RunTimers()
		{
			while (true)
			{
				Timer next = timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).FirstOrDefault();
				if (next == null) return;
				timers.Remove(next);
				if (!next.owner) continue;
				if (next.repeat > 0) { next.due += next.repeat; timers.Add(next); }
				next.action();
			}
		}

		internal static void Schedule(Object owner, float delay, Action action) =>
			timers.Add(new Timer { owner = owner, due = Time.time + delay, repeat = -1, action = action });

		static void Resume(Coroutine c)
		{
			if (!coroutines.Contains(c)) return;
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); return; }
			if (c.waitFor != null ? !c.waitFor.isDone : Time.time < c.resumeAt) return;
			if (!Step(c)) coroutines.Remove(c);
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool Step(Coroutine c)
		{
			bool more = false;
			Guard(() => more = c.routine.MoveNext());
			if (!more) return false;
			c.waitFor = c.routine.Current as AsyncOperation;
			// Only WaitForSeconds and AsyncOperation hold a coroutine back; anything else, a
			// yielded Coroutine included, resumes the next frame, whereas Unity waits for a
			// yielded Coroutine to finish.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}

		internal static void Guard(Action call)
		{
			try { call(); }
			catch (Exception e)
			{
				Errors++;
				Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
		}

		// Brings a component's lifecycle in line with its object's state: Awake, OnEnable, OnDisable.
		internal static void Refresh(Component c)
		{
			if (!(c is Behaviour b) || c.destroyed) return;
			if (c.gameObject.activeInHierarchy && !b.awoken) { b.awoken = true; b.OnAwake(); }
			bool on = c.gameObject.activeInHierarchy && b.enabled && !c.destroyed;
			if (on && !b.live) { b.live = true; b.Message("OnEnable"); }
			else if (!on && b.live) { b.live = false; b.Message("OnDisable"); }
		}

		internal static void WakeTree(GameObject go)
		{
			foreach (Component c in go.components.ToList()) Refresh(c);
			foreach (Transform child in go.transform.children.ToList()) WakeTree(child.gameObject);
		}

		static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				go.transform.parent?.children.Remove(go.transform);
				End(go);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				EndComponent(c);
			}
		}

		static void End(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToList()) End(child.gameObject);
			foreach (Component c in go.components.ToList()) EndComponent(c);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void EndComponent(Component c)
		{
			if (c is Behaviour b && b.live) { b.live = false; b.Message("OnDisable"); }
			if (c is Behaviour a && a.awoken) a.Message("OnDestroy");
			c.destroyed = true;
		}

		// Instantiate: a deep copy of the hierarchy, references inside it pointed at the copies.
		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform))
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(c, Remap(f.GetValue(c), map));
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			List<GameObject> outer = building;
			building = null;
			GameObject go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			building = outer;
			building?.Add(go);
			map[source] = go;
			Transform s = source.transform, t = go.transform;
			map[s] = t;
			t.Link(parent);
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			((RectTransform)t).pivot = ((RectTransform)s).pivot;
			((RectTransform)t).sizeDelta = ((RectTransform)s).sizeDelta;
			foreach (Component c in source.components.Skip(1))
			{
				// MemberwiseClone copies every field, private unserialized ones too, while Unity's
				// Instantiate carries over only serialized fields.
				Component k = (Component)c.Copy();
				k.gameObject = go;
				k.AfterClone();
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in s.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		/// <summary>
		/// References are remapped to the copies only in plain fields and object arrays, not inside
		/// lists as Unity does.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object n)) return n;
			if (value is Object[] array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
					if (array[i] is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
				return copy;
			}
			return value;
		}
	}
}
