// Stand-in for the iTween animation kit (not iTween itself): Catmull-Rom paths and move, scale and
// value tweens driven by an iTween component's Update, with onupdate/oncomplete sent as messages.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// The easings the game passes by name; none given is linear.
	enum EaseType { linear, easeInQuad, easeInOutQuad, easeInOutCubic }

	string type;
	string tweenName;
	float time, delay;
	EaseType easeType;
	bool isLocal, begun, done;
	float elapsed;
	Vector3 from, to;
	bool hasX, hasY;
	float fromValue, toValue;
	GameObject completeTarget;
	string onUpdate, onComplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween t in target.GetComponents<iTween>()) if (t.tweenName == name) t.Stop();
	}

	// A number boxed as int or float; a missing one is 0.
	static float Number(object o) { return Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture); }

	static void Launch(GameObject target, string type, Hashtable args)
	{
		// A new tween of a kind replaces the one of that kind still running on the object.
		foreach (iTween old in target.GetComponents<iTween>()) if (old.type == type) old.Stop();
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.tweenName = args["name"] as string;
		t.time = Number(args["time"]);
		t.delay = Number(args["delay"]);
		t.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		object ease = args["easetype"];
		if (ease != null) Enum.TryParse(ease.ToString(), true, out t.easeType);
		if (args["scale"] is Vector3) { t.to = (Vector3)args["scale"]; t.hasX = t.hasY = true; }
		if (args.ContainsKey("x")) { t.to.x = Number(args["x"]); t.hasX = true; }
		if (args.ContainsKey("y")) { t.to.y = Number(args["y"]); t.hasY = true; }
		if (type == "value")
		{
			t.fromValue = Number(args["from"]);
			t.toValue = Number(args["to"]);
		}
		t.onUpdate = args["onupdate"] as string;
		t.onComplete = args["oncomplete"] as string;
		t.completeTarget = (args["oncompletetarget"] as GameObject) ?? target;
		if (t.time <= 0f && t.delay <= 0f) t.Step(0f);
	}

	void Stop()
	{
		done = true;
		enabled = false;
		Destroy(this);
	}

	void Update() { if (!done) Step(Time.deltaTime); }

	void Step(float dt)
	{
		elapsed += dt;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float f = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		Apply(Ease(easeType, f));
		if (f < 1f) return;
		Stop();
		if (!string.IsNullOrEmpty(onComplete) && completeTarget != null)
			completeTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
	}

	Vector3 Current
	{
		get { return type == "scale" ? transform.localScale : isLocal ? transform.localPosition : transform.position; }
		set { if (type == "scale") transform.localScale = value; else if (isLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Begin()
	{
		begun = true;
		if (type == "value") return;
		from = Current;
		if (!hasX) to.x = from.x;
		if (!hasY) to.y = from.y;
		if (type == "move") to.z = from.z;
	}

	void Apply(float e)
	{
		if (type == "value")
		{
			float v = fromValue + (toValue - fromValue) * e;
			if (!string.IsNullOrEmpty(onUpdate)) gameObject.SendMessage(onUpdate, v, SendMessageOptions.DontRequireReceiver);
			return;
		}
		Current = from + (to - from) * e;
		if (!string.IsNullOrEmpty(onUpdate)) gameObject.SendMessage(onUpdate, SendMessageOptions.DontRequireReceiver);
	}

	static float Ease(EaseType type, float t)
	{
		if (t >= 1f) return 1f;
		switch (type)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			default: return t;
		}
	}

	/// <summary>The point at percent (clamped to 0..1) along a Catmull-Rom curve through the path's
	/// points, evenly split among its segments; the ends are extended in a straight line, and a path
	/// whose first and last points match is treated as a loop.</summary>
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		int n = path.Length;
		if (n == 1) return path[0];
		percent = Mathf.Clamp01(percent);
		int sections = n - 1;
		int i = Mathf.Min(Mathf.FloorToInt(percent * sections), sections - 1);
		float u = percent * sections - i;
		Vector3 a = Control(path, i - 1), b = path[i], c = path[i + 1], d = Control(path, i + 2);
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	static Vector3 Control(Vector3[] path, int i)
	{
		int n = path.Length;
		if (i >= 0 && i < n) return path[i];
		bool loop = n > 2 && path[0] == path[n - 1];
		if (i < 0) return loop ? path[n - 2] : path[0] + (path[0] - path[1]);
		return loop ? path[1] : path[n - 1] + (path[n - 1] - path[n - 2]);
	}
}
