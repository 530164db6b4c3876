// Stand-in for iTween, a Unity tweening library that no registry serves: the calls the scripts make,
// with the keys they pass. Like iTween, each tween is a component on its target, run by the frame
// loop; a new tween of the same kind on a target replaces the one running there.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Rotate, Shake, Scale }

	Kind kind;
	Vector3 from, to;
	float duration, elapsed;
	bool easeInCubic, pingPong;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Turns the z angle to "z".</summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Vector3 angles = target.transform.eulerAngles;
		Add(target, Kind.Rotate, angles, new Vector3(angles.x, angles.y, Number(args, "z", angles.z)), args);
	}

	/// <summary>Shakes the position by up to "x" and "y", then puts it back.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Add(target, Kind.Shake, target.transform.position, new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), 0f), args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 scale = target.transform.localScale;
		Add(target, Kind.Scale, scale, new Vector3(Number(args, "x", scale.x), Number(args, "y", scale.y), scale.z), args);
	}

	/// <summary>Starts at "x" and "y" and returns to the object's scale.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 scale = target.transform.localScale;
		target.transform.localScale = new Vector3(Number(args, "x", scale.x), Number(args, "y", scale.y), scale.z);
		Add(target, Kind.Scale, target.transform.localScale, scale, args);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>().ToArray()) tween.End();
	}

	static float Number(Hashtable args, string key, float value)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;
	}

	static void Add(GameObject target, Kind kind, Vector3 from, Vector3 to, Hashtable args)
	{
		foreach (iTween running in target.components.OfType<iTween>().ToArray())
			if (running.kind == kind) running.End();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.duration = Number(args, "time", 1f);
		tween.easeInCubic = "easeInCubic".Equals(args["easetype"]);
		tween.pingPong = "pingPong".Equals(args["looptype"]);
	}

	void End()
	{
		enabled = false;
		Destroy(this);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / duration, 1f);
		if (pingPong)
		{
			t = elapsed / duration % 2f;
			if (t > 1f) t = 2f - t;
		}
		if (easeInCubic) t = t * t * t;
		bool done = !pingPong && elapsed >= duration;
		if (kind == Kind.Rotate) transform.eulerAngles = from + (to - from) * t;
		else if (kind == Kind.Scale) transform.localScale = from + (to - from) * t;
		else if (done) transform.position = from;
		else transform.position = from + new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), 0f) * (1f - t);
		if (done) End();
	}
}
