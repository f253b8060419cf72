// Stand-in for the iTween plugin: each tween is a component on its target that runs on simulated time with its easing, sends its callbacks by name and goes at its end,
// or, for move, scale, rotate and fade, when a new one of its kind starts on the same object.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch }
	string kind;
	Hashtable args;
	float elapsed;
	bool begun;
	Vector3 a, b;
	Renderer[] rs;
	Color[] cs;

	public static Hashtable Hash(params object[] a) { Hashtable h = new Hashtable(); for (int i = 0; i + 1 < a.Length; i += 2) h[a[i]] = a[i + 1]; return h; }
	public static void MoveTo(GameObject g, Hashtable h) { Add(g, "move", h); }
	public static void ScaleTo(GameObject g, Hashtable h) { Add(g, "scale", h); }
	public static void RotateTo(GameObject g, Hashtable h) { Add(g, "rotate", h); }
	public static void FadeTo(GameObject g, Hashtable h) { Add(g, "fade", h); }
	public static void ValueTo(GameObject g, Hashtable h) { Add(g, "value", h); }
	static void Add(GameObject g, string kind, Hashtable h) { iTween t = g.AddComponent<iTween>(); t.kind = kind; t.args = h; }

	float F(string k, float d) { return args.Contains(k) ? Convert.ToSingle(args[k], CultureInfo.InvariantCulture) : d; }
	Vector3 XYZ(Vector3 v) { return new Vector3(F("x", v.x), F("y", v.y), F("z", v.z)); }
	bool local { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	void Update()
	{
		float delay = F("delay", 0), time = F("time", 1);
		elapsed += Time.deltaTime;
		if (elapsed < delay - 1e-3f) return;
		if (!begun) Begin();
		float t = elapsed - delay >= time - 1e-3f ? 1 : (elapsed - delay) / time;
		float e = Ease(args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo, t);
		Vector3 v = a + (b - a) * e;
		if (kind == "move") { if (local) transform.localPosition = v; else transform.position = v; }
		if (kind == "scale") transform.localScale = v;
		if (kind == "rotate") transform.eulerAngles = v;
		if (kind == "fade") for (int i = 0; i < rs.Length; i++) { Color c = cs[i]; c.a = cs[i].a + (b.x - cs[i].a) * e; rs[i].material.color = c; }
		Send("onupdate", kind == "value" ? (object)v.x : null);
		if (t < 1) return;
		Send("oncomplete");
		Destroy(this);
	}

	// Start values are read when the delay is over, so a tween continues from where the one before it ended;
	// a running tween of the same kind on the object stops there (one still in its delay is left to start).
	// Value tweens only feed their callbacks and run side by side (the timebar's hand and bar, the panorama's help and button).
	void Begin()
	{
		begun = true;
		if (kind != "value") foreach (iTween o in GetComponents<iTween>()) if (o != this && o.kind == kind && o.begun) DestroyImmediate(o);
		Transform tr = transform;
		if (kind == "move") { a = local ? tr.localPosition : tr.position; b = XYZ(a); }
		if (kind == "scale") { a = tr.localScale; b = args.Contains("scale") ? (Vector3)args["scale"] : XYZ(a); }
		if (kind == "rotate")
		{
			a = tr.eulerAngles; b = XYZ(a);
			for (int i = 0; i < 3; i++) b[i] = a[i] + ((b[i] - a[i]) % 360 + 540) % 360 - 180;
		}
		if (kind == "fade")
		{
			rs = GetComponentsInChildren<Renderer>();
			cs = rs.Select(r => r.material.color).ToArray();
			a = Vector3.zero; b = new Vector3(F("alpha", 0), 0, 0);
		}
		if (kind == "value") { a = new Vector3(F("from", 0), 0, 0); b = new Vector3(F("to", 0), 0, 0); }
		Send("onstart");
	}

	void Send(string key, object value = null)
	{
		if (!args.Contains(key)) return;
		GameObject g = args[key + "target"] as GameObject ?? gameObject;
		g.SendMessage((string)args[key], value, SendMessageOptions.DontRequireReceiver);
	}

	// The eased share of the way at t in 0..1; the in curve of a family gives its out and in-out forms.
	static float Ease(EaseType type, float t)
	{
		string n = type.ToString();
		if (type == EaseType.linear) return t;
		if (type == EaseType.spring) return 1 - (float)(Math.Cos(t * Math.PI * 4.5) * Math.Exp(-6 * t));
		if (type == EaseType.punch) return 1 - (float)(Math.Cos(t * Math.PI * 6) * Math.Pow(1 - t, 3));
		Func<float, float> f = In(n.Substring(n.StartsWith("easeInOut") ? 9 : n.StartsWith("easeOut") ? 7 : 6));
		if (n.StartsWith("easeInOut")) return t < 0.5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
		if (n.StartsWith("easeOut")) return 1 - f(1 - t);
		return f(t);
	}
	static Func<float, float> In(string family)
	{
		switch (family)
		{
			case "Quad": return t => t * t;
			case "Cubic": return t => t * t * t;
			case "Quart": return t => t * t * t * t;
			case "Quint": return t => t * t * t * t * t;
			case "Sine": return t => 1 - (float)Math.Cos(t * Math.PI / 2);
			case "Expo": return t => t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
			case "Circ": return t => 1 - (float)Math.Sqrt(1 - t * t);
			case "Back": return t => t * t * (2.70158f * t - 1.70158f);
			case "Elastic": return t => t == 0 || t == 1 ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
			default: return t => 1 - Bounce(1 - t);
		}
	}
	static float Bounce(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
	}
}
