// Stand-in for the iTween animation library: MoveTo ("x"), ScaleTo ("scale"), ShakeRotation,
// ShakePosition and PunchPosition run as a component on their target over "time" (1 s by
// default) after "delay", in scaled time, with plain linear easing; shakes and punches end where
// they began. At the end "oncomplete" is sent to "oncompletetarget" (by default the target).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float elapsed;
	bool begun;
	Vector3 from, to;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakeRotation", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakePosition", args); }
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, "punchPosition", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Get(string key, float byDefault) { return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : byDefault; }

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Get("delay", 0f), duration = Get("time", 1f);
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = to = kind == "scale" ? transform.localScale : kind == "shakeRotation" ? transform.localEulerAngles : transform.position;
			if (kind == "move") to.x = Get("x", from.x);
			if (kind == "scale") to = (Vector3)args["scale"];
		}
		float t = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		Vector3 shake = kind == "punchPosition" ? (Vector3)args["amount"] : new Vector3(Get("x", 0f), Get("y", 0f), Get("z", 0f));
		shake = t < 1f ? shake * Random.Range(-1f, 1f) * (1f - t) : Vector3.zero;
		if (kind == "scale") transform.localScale = Vector3.Lerp(from, to, t);
		else if (kind == "shakeRotation") transform.localEulerAngles = from + shake;
		else if (kind == "move") transform.position = Vector3.Lerp(from, to, t);
		else transform.position = from + shake;
		if (t < 1f) return;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
			((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"]);
	}
}
