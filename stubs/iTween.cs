// Stand-in for iTween, the tweening plug-in: a small working replacement written from the game's calls
// (MoveTo, ScaleTo, RotateTo, Hash). Not iTween's code. Every tween runs evenly (linear).
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Scale, Rotate }

	Kind kind;
	Hashtable args;
	Vector3 from, to;
	float time;
	double elapsed;
	LoopType loop;
	bool local, back;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);

	public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash(position, time));

	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);

	public static void ScaleTo(GameObject target, Vector3 scale, float time) => ScaleTo(target, Hash(scale, time));

	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, Kind.Rotate, args);

	public static void RotateTo(GameObject target, Vector3 angles, float time) => RotateTo(target, Hash(angles, time));

	static Hashtable Hash(Vector3 v, float time) => Hash("x", v.x, "y", v.y, "z", v.z, "time", time);

	// A new tween of a kind replaces the object's running one of that kind, unless it asks for the same.
	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween running = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == kind);
		if (running != null)
		{
			if (running.args.Count == args.Count && args.Keys.Cast<object>().All(k => Equals(args[k], running.args[k])))
				return;
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.local = args["islocal"] is true;
		tween.loop = args["looptype"] is LoopType l ? l : LoopType.none;
		tween.time = Number(args, "time", 0);
		tween.from = tween.Read();
		tween.to = new Vector3(Number(args, "x", tween.from.x), Number(args, "y", tween.from.y), Number(args, "z", tween.from.z));
		if (kind == Kind.Rotate)
			tween.to = new Vector3(Near(tween.from.x, tween.to.x), Near(tween.from.y, tween.to.y), Near(tween.from.z, tween.to.z));
		if (tween.time <= 0)
			tween.Pass();
	}

	// iTween turns the short way: a target angle is moved by whole turns to within 180 degrees of the start.
	static float Near(float from, float to) => to - 360f * (float)Math.Round((to - from) / 360f);

	static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	Vector3 Read()
	{
		switch (kind)
		{
			case Kind.Move: return local ? transform.localPosition : transform.position;
			case Kind.Scale: return transform.localScale;
			default: return (local ? transform.localRotation : transform.rotation).eulerAngles;
		}
	}

	void Write(Vector3 value)
	{
		if (kind == Kind.Move && local)
			transform.localPosition = value;
		else if (kind == Kind.Move)
			transform.position = value;
		else if (kind == Kind.Scale)
			transform.localScale = value;
		else if (local)
			transform.localRotation = Quaternion.Euler(value);
		else
			transform.rotation = Quaternion.Euler(value);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed + 1e-6 < time)
			Write(back ? Vector3.Lerp(to, from, (float)(elapsed / time)) : Vector3.Lerp(from, to, (float)(elapsed / time)));
		else
			Pass();
	}

	// The end of a pass: lands exactly, then oncomplete; a looping tween starts its next pass.
	void Pass()
	{
		Write(back ? from : to);
		elapsed = 0;
		if (loop == LoopType.pingPong)
			back = !back;
		if (loop == LoopType.none)
			Destroy(this);
		if (args["oncomplete"] is string message)
			(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
	}
}
