// Stand-in for iTween (the tween library), a small working replacement written from the game's calls:
// each tween is a component on its object that runs on scaled time. Keys are read whatever their case;
// an axis given alone moves only that axis; ease curves are simplified, start and end points exact.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuint, easeInBack, easeOutBack, easeInOutBounce, linear, spring }
	public enum LoopType { none, loop, pingPong }

	static readonly string[] axisKeys = { "x", "y", "z" };
	string kind, onupdate;
	bool local, running;
	bool[] axes;
	float delay, duration, elapsed;
	EaseType ease;
	LoopType loop;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move", false);
	public static void MoveFrom(GameObject target, Hashtable args) => Launch(target, args, "move", true);
	public static void MoveAdd(GameObject target, Hashtable args) => Launch(target, args, "add", false);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale", false);
	public static void ScaleFrom(GameObject target, Hashtable args) => Launch(target, args, "scale", true);
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, "value", false);
	public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args, "punch", false);

	static float Number(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	static void Launch(GameObject target, Hashtable args, string kind, bool fromGiven)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.local = args["islocal"] is bool l && l;
		t.delay = Number(args, "delay", 0);
		t.duration = Number(args, "time", 1);
		t.onupdate = args["onupdate"] as string;
		t.loop = args["looptype"] is LoopType lt ? lt : LoopType.none;
		object e = args["easetype"];
		t.ease = e is EaseType et ? et : e is string s ? (EaseType)Enum.Parse(typeof(EaseType), s, true) : EaseType.easeInQuad;
		t.axes = axisKeys.Select(args.ContainsKey).ToArray();
		if (kind == "value")
		{
			t.from = new Vector3(Number(args, "from", 0), 0, 0);
			t.to = new Vector3(Number(args, "to", 0), 0, 0);
			return;
		}
		Vector3 given = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
		if (!fromGiven) { t.to = given; return; }
		// A From tween: the object jumps to the given values and ends where it was.
		t.to = t.Current;
		Vector3 start = t.Current;
		for (int i = 0; i < 3; i++) if (t.axes[i]) start[i] = given[i];
		t.Current = start;
	}

	Vector3 Current
	{
		get => kind == "scale" || kind == "punch" ? transform.localScale : local ? transform.localPosition : transform.position;
		set
		{
			if (kind == "scale" || kind == "punch") transform.localScale = value;
			else if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Begin()
	{
		running = true;
		// As iTween does, a tween that starts ends the running one of its kind on the object.
		foreach (iTween other in gameObject.components.OfType<iTween>().ToList())
			if (other != this && other.running && other.kind == kind && other.onupdate == onupdate)
				Destroy(other);
		if (kind == "value") return;
		from = Current;
		if (kind == "add") to = from + to;
	}

	void Update()
	{
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			Begin();
		}
		elapsed += Time.deltaTime;
		float p = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		Apply(p >= 1 ? 1 : ease == EaseType.linear ? p : p * p * (3 - 2 * p));
		if (p < 1) return;
		if (loop == LoopType.none) { Destroy(this); return; }
		elapsed = 0;
		if (loop == LoopType.pingPong) { Vector3 t = from; from = to; to = t; }
	}

	void Apply(float e)
	{
		if (kind == "value")
		{
			gameObject.SendMessage(onupdate, from.x + (to.x - from.x) * e);
			return;
		}
		if (kind == "punch")
		{
			Vector3 amount = to;
			Current = e >= 1 ? from : from + amount * Mathf.Sin(e * (float)Math.PI * 3) * (1 - e);
			return;
		}
		Vector3 v = Current;
		for (int i = 0; i < 3; i++) if (axes[i]) v[i] = from[i] + (to[i] - from[i]) * e;
		Current = v;
	}
}
