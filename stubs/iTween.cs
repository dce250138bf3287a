// Small working replacement for iTween: Hash, ColorTo and ScaleTo with the keys the scripts pass.
// Each tween runs frame by frame on Time.deltaTime, after "delay", over "time", ending on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		Material material = target.GetComponent<Renderer>().material;
		float from = material.color.a, to = (float)args["a"];
		Run(target, args, t => { Color c = material.color; c.a = from + (to - from) * t; material.color = c; });
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.localScale;
		float x = (float)args["x"], y = (float)args["y"];
		Run(target, args, t => target.transform.localScale = new Vector3(from.x + (x - from.x) * t, from.y + (y - from.y) * t, from.z));
	}

	static void Run(GameObject target, Hashtable args, Action<float> set)
	{
		target.AddComponent<iTween>().StartCoroutine(Tween((float)(args["delay"] ?? 0f), (float)args["time"], set));
	}

	static IEnumerator Tween(float delay, float time, Action<float> set)
	{
		for (float t = -delay; t < time; t += Time.deltaTime)
		{
			if (t > 0) set(t / time);
			yield return null;
		}
		set(1);
	}
}
