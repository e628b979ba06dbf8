// Replacement for the iTween tweening plugin: only Hash, MoveBy and RotateBy, run by the engine's frame loop.
// Keys: x, y, z (MoveBy in units, RotateBy in whole turns), time (1 s), delay, easeType
// (easeInOutExpo, easeInOutBack, else linear) and loopType (none, loop, pingPong).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.StartCoroutine(tween.Run(args, false));
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.StartCoroutine(tween.Run(args, true));
	}

	static float Get(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	IEnumerator Run(Hashtable args, bool rotate)
	{
		Vector3 amount = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
		float time = Get(args, "time", 1);
		// With no easeType the motion is linear here, whereas iTween defaults to easeOutExpo.
		string ease = (string)args["easeType"];
		string loop = (string)args["loopType"] ?? "none";
		yield return new WaitForSeconds(Get(args, "delay", 0));
		Vector3 startPosition = transform.localPosition;
		Quaternion startRotation = transform.rotation;
		float elapsed = 0;
		while (true)
		{
			elapsed += Time.deltaTime;
			float p = Math.Min(elapsed / time, 1);
			if (loop == "pingPong" && (int)(elapsed / time) % 2 == 1)
				p = 1 - (elapsed / time - (int)(elapsed / time));
			else if (loop != "none")
				p = elapsed / time - (int)(elapsed / time);
			float e = Ease(ease, p);
			if (rotate)
				transform.rotation = startRotation * Quaternion.Euler(amount * (360 * e));
			else
				transform.localPosition = startPosition + amount * e;
			if (loop == "none" && p >= 1)
				yield break;
			yield return null;
		}
	}

	static float Ease(string type, float t)
	{
		if (type == "easeInOutExpo")
		{
			if (t <= 0 || t >= 1)
				return t <= 0 ? 0 : 1;
			return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * t) / 2;
		}
		if (type == "easeInOutBack")
		{
			float s = 1.70158f * 1.525f;
			float u = t * 2;
			if (u < 1)
				return u * u * ((s + 1) * u - s) / 2;
			u -= 2;
			return (u * u * ((s + 1) * u + s) + 2) / 2;
		}
		return t;
	}
}
