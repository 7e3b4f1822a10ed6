// Stand-in for the iTween animation library; not its code.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInOutCubic, easeOutSine, easeOutExpo }
	enum Kind { Move, Rotate, Scale, Color, Value }

	static readonly List<iTween> tweens = new List<iTween>();

	Kind kind;
	Hashtable args;
	string tweenName;
	float time = 1f, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	bool started;
	Vector3[] points;
	float[] lengths;
	Vector3 from3, to3;
	Color fromC, toC;
	float fromF, toF;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Hash("rotation", rotation, "time", time), Kind.Rotate); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void ColorTo(GameObject target, Color color, float time) { Launch(target, Hash("color", color, "time", time), Kind.Color); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

	public static void Stop(GameObject target)
	{
		foreach (var t in target.GetComponents<iTween>()) t.Dispose();
	}

	public static void StopByName(string name)
	{
		tweens.RemoveAll(t => t == null);
		foreach (var t in tweens.ToArray()) if (t.tweenName == name) t.Dispose();
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (var t in target.GetComponents<iTween>()) if (t.kind == kind) t.Dispose();
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.tweenName = args["name"] as string;
		// Keys that iTween also honours, such as delay, speed, looptype and islocal, are never
		// read by this stub, so they have no effect.
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		object e = args["easetype"];
		if (e != null) tween.ease = (EaseType)e;
		tweens.Add(tween);
	}

	void Dispose()
	{
		tweens.Remove(this);
		enabled = false;
		Destroy(this);
	}

	Vector3 Axes(Vector3 v)
	{
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	void Begin()
	{
		Transform tr = transform;
		switch (kind)
		{
			// Path points are joined by straight segments travelled at constant speed, whereas
			// iTween bends a path through its points into a smooth curve.
			case Kind.Move:
				var path = new List<Vector3> { tr.position };
				if (args["path"] is Vector3[]) path.AddRange((Vector3[])args["path"]);
				else path.Add(args.Contains("position") ? (Vector3)args["position"] : Axes(tr.position));
				points = path.ToArray();
				lengths = new float[points.Length];
				for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
				break;
			case Kind.Rotate:
				from3 = tr.eulerAngles;
				var r = (Vector3)args["rotation"];
				to3 = from3 + new Vector3(Mathf.DeltaAngle(from3.x, r.x), Mathf.DeltaAngle(from3.y, r.y), Mathf.DeltaAngle(from3.z, r.z));
				break;
			case Kind.Scale:
				from3 = tr.localScale;
				to3 = args.Contains("scale") ? (Vector3)args["scale"] : Axes(from3);
				break;
			case Kind.Color:
				fromC = CurrentColor();
				toC = (Color)args["color"];
				break;
			case Kind.Value:
				// Only numbers can be tweened here, whereas iTween's ValueTo also takes Vector2,
				// Vector3, Color and Rect ranges.
				fromF = Convert.ToSingle(args["from"]);
				toF = Convert.ToSingle(args["to"]);
				break;
		}
	}

	Color CurrentColor()
	{
		var sprite = GetComponent<SpriteRenderer>();
		if (sprite != null) return sprite.color;
		var rend = GetComponent<Renderer>();
		if (rend != null) return rend.material.color;
		var text = GetComponent<Text>();
		return text != null ? text.color : Color.white;
	}

	void SetColor(Color c)
	{
		var sprite = GetComponent<SpriteRenderer>();
		var rend = GetComponent<Renderer>();
		var text = GetComponent<Text>();
		if (sprite != null) sprite.color = c;
		else if (rend != null) rend.material.color = c;
		else if (text != null) text.color = c;
	}

	object Apply(float e)
	{
		switch (kind)
		{
			case Kind.Move:
				float d = e * lengths[lengths.Length - 1];
				int i = 1;
				while (i < points.Length - 1 && lengths[i] < d) i++;
				float seg = lengths[i] - lengths[i - 1];
				transform.position = seg > 0f ? points[i - 1] + (points[i] - points[i - 1]) * ((d - lengths[i - 1]) / seg) : points[i];
				break;
			case Kind.Rotate: transform.eulerAngles = from3 + (to3 - from3) * e; break;
			case Kind.Scale: transform.localScale = from3 + (to3 - from3) * e; break;
			case Kind.Color: SetColor(new Color(fromC.r + (toC.r - fromC.r) * e, fromC.g + (toC.g - fromC.g) * e, fromC.b + (toC.b - fromC.b) * e, fromC.a + (toC.a - fromC.a) * e)); break;
			case Kind.Value: return fromF + (toF - fromF) * e;
		}
		return null;
	}

	void Callback(string key, object value)
	{
		var method = args[key] as string;
		if (method == null) return;
		var target = (args[key + "target"] as GameObject) ?? gameObject;
		if (target != null) target.SendMessage(method, value ?? args[key + "params"], SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		if (!started) { Begin(); started = true; }
		elapsed += Time.deltaTime;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Callback("onupdate", Apply(Ease(ease, p)));
		if (p < 1f) return;
		Dispose();
		Callback("oncomplete", null);
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default: return t;
		}
	}
}
