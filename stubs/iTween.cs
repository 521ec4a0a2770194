// Replacement for the iTween animation library, written from the game's calls: a tween is a component on the
// target object that the frame loop updates.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, pingPong }

	string type;
	Hashtable args;
	float elapsed;
	bool running;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

	public static void Stop(GameObject target) => target.components.RemoveAll(c => c is iTween);

	static void Launch(GameObject target, string type, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
	}

	float Number(string key, float missing) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : missing;

	Vector3 Value
	{
		get => type == "move" ? transform.position : type == "rotate" ? transform.eulerAngles : transform.localScale;
		set
		{
			if (type == "move") transform.position = value;
			else if (type == "rotate") transform.eulerAngles = value;
			else transform.localScale = value;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0);
		if (elapsed < delay)
			return;
		if (!running)
		{
			gameObject.components.RemoveAll(c => c is iTween other && other != this && other.type == type && other.running);
			running = true;
			from = Value;
			to = type == "scale" ? (Vector3)args["scale"] : new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
		}
		float t = (elapsed - delay) / Number("time", 1);
		var loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		if (loop == LoopType.pingPong)
			t = t % 2 > 1 ? 2 - t % 2 : t % 2;
		else if (t >= 1)
		{
			t = 1;
			gameObject.components.Remove(this);
		}
		// Without an easetype the tween runs linearly here, while iTween eases by easeOutExpo by
		// default; any other named curve also runs linearly here.
		if ((string)args["easetype"] == "easeOutExpo")
			t = t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		Value = from + (to - from) * t;
	}
}
