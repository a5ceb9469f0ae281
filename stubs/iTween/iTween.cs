// Stand-in for iTween (the tweening library): only the calls the game's scripts make, written from those callers.
// Each call adds an iTween component to the target that animates it over "time" (default 1 s) after "delay",
// on unscaled time with "ignoretimescale", then sends "oncomplete" by SendMessage. Easing is linear.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private const float Eps = 1e-4f;
	private static readonly List<iTween> tweens = new List<iTween>();

	private string method;
	private Hashtable args;
	private float time = 1f, delay, elapsed;
	private bool unscaled, local, started, stopped, backward;
	private string loop = "none";
	private Vector3 from, to;
	private Quaternion fromRotation;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "MoveTo"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "ScaleTo"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "RotateTo"); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, args, "ShakeScale"); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "ShakeRotation"); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, "PunchScale"); }
	/// <summary>Interpolates "from" to "to" and sends "onupdate" the value each frame, in the type of from/to.</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "ValueTo"); }

	/// <summary>Ends every tween without calling oncomplete.</summary>
	public static void Stop()
	{
		foreach (iTween t in tweens.ToArray()) t.Dispose();
	}

	private static void Launch(GameObject target, Hashtable args, string method)
	{
		tweens.RemoveAll(t => t == null || t.gameObject == null);
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.args = args;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		tween.unscaled = args["ignoretimescale"] is bool u && u;
		tween.local = args["islocal"] is bool l && l;
		if (args["looptype"] != null) tween.loop = args["looptype"].ToString().ToLowerInvariant();
		tweens.Add(tween);
	}

	private void Dispose()
	{
		stopped = true;
		tweens.Remove(this);
		if (this != null && gameObject != null) Destroy(this);
	}

	private void OnDestroy() { tweens.Remove(this); }

	private void Update()
	{
		if (stopped) return;
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			if (elapsed < delay - Eps) return;
			elapsed = Math.Max(0f, elapsed - delay);
			Begin();
		}
		float p = elapsed >= time - Eps ? 1f : Mathf.Clamp01(elapsed / time);
		Apply(backward ? 1f - p : p);
		if (p < 1f) return;
		if (loop == "loop" || loop == "pingpong")
		{
			elapsed = Math.Max(0f, elapsed - time);
			if (loop == "pingpong") backward = !backward;
		}
		else Dispose();
		Send("oncomplete", args["oncompleteparams"]);
	}

	/// <summary>Reads the start values when the delay is over; a running tween of the same kind on the object gives way.</summary>
	private void Begin()
	{
		started = true;
		if (method != "ValueTo")
			foreach (iTween other in tweens.ToArray())
				if (other != this && other.started && other.method == method && other.gameObject == gameObject) other.Dispose();
		Transform t = transform;
		switch (method)
		{
			case "MoveTo": from = local ? t.localPosition : t.position; to = Keys(from); break;
			case "ScaleTo": from = t.localScale; to = Keys(from); break;
			case "RotateTo": from = local ? t.localEulerAngles : t.eulerAngles; to = Keys(from); break;
			case "ShakeRotation": fromRotation = t.localRotation; to = Keys(Vector3.zero); break;
			case "ShakeScale":
			case "PunchScale": from = t.localScale; to = Keys(Vector3.zero); break;
		}
	}

	/// <summary>The given vector with the components the caller named by "x", "y", "z" replaced.</summary>
	private Vector3 Keys(Vector3 v)
	{
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	private void Apply(float p)
	{
		Transform t = transform;
		// Shakes jitter around the start and die away; punches swing out and back; both end at the start.
		float shake = p >= 1f ? 0f : (1f - p) * (Time.frameCount % 2 == 0 ? 1f : -1f);
		float punch = p >= 1f ? 0f : (float)Math.Sin(p * Math.PI * 4) * (1f - p);
		switch (method)
		{
			case "MoveTo":
				Vector3 pos = Vector3.Lerp(from, to, p);
				if (local) t.localPosition = pos; else t.position = pos;
				break;
			case "ScaleTo": t.localScale = Vector3.Lerp(from, to, p); break;
			case "RotateTo":
				Vector3 e = new Vector3(Mathf.LerpAngle(from.x, to.x, p), Mathf.LerpAngle(from.y, to.y, p), Mathf.LerpAngle(from.z, to.z, p));
				if (local) t.localEulerAngles = e; else t.eulerAngles = e;
				break;
			case "ShakeScale": t.localScale = from + to * shake; break;
			case "PunchScale": t.localScale = from + to * punch; break;
			case "ShakeRotation": t.localRotation = shake == 0f ? fromRotation : fromRotation * Quaternion.Euler(to * shake); break;
			case "ValueTo": Send("onupdate", Value(p)); break;
		}
	}

	/// <summary>The current value in the type of "from"/"to" (an int for ints); exactly "to" at the end.</summary>
	private object Value(float p)
	{
		object a = args["from"], b = args["to"];
		if (p >= 1f) return b;
		double v = Convert.ToDouble(a) + (Convert.ToDouble(b) - Convert.ToDouble(a)) * p;
		Type type = a.GetType() == b.GetType() ? b.GetType() : typeof(float);
		return type == typeof(int) ? (int)Math.Round(v) : Convert.ChangeType(v, type);
	}

	private void Send(string key, object value)
	{
		string name = args[key] as string;
		if (string.IsNullOrEmpty(name)) return;
		GameObject target = args[key + "target"] as GameObject ?? gameObject;
		if (target != null) target.SendMessage(name, value, SendMessageOptions.DontRequireReceiver);
	}
}
