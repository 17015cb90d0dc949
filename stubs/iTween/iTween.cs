// Stand-in for iTween (Bob Berkebile's tweening plug-in for Unity): MoveTo/MoveFrom (to a position or along a
// path), ScaleTo/ScaleFrom, RotateTo/RotateFrom, ColorTo, ShakePosition and ShakeScale with the hash keys the game
// passes (position, path, scale, rotation, color, amount, time, delay, islocal, easetype, ignoretimescale).
// Each call adds an iTween component that changes the object over time with the ease named and removes itself
// when done; a newer tween of the same kind on an object replaces the older one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic
	}

	enum Kind { Move, Scale, Rotate, Color, ShakePosition, ShakeScale }

	// what to do (kept in a copy of the object); a copy starts it again from where the copy is
	[SerializeField] Kind kind;
	[SerializeField] float time;
	[SerializeField] float delay;
	[SerializeField] bool isLocal;
	[SerializeField] bool ignoreTimeScale;
	[SerializeField] EaseType easeType;
	[SerializeField] Vector3 target;
	[SerializeField] Vector3[] path;
	[SerializeField] Color color;

	bool running;
	float waited;
	float elapsed;
	Vector3 start;
	Vector3[] points;
	Renderer[] renderers;
	UIWidget[] widgets;
	Color[] startColors;

	/// A Hashtable of the key, value pairs given one after the other.
	public static Hashtable Hash(params object[] args) {
		if (args.Length % 2 != 0) {
			Debug.LogError("iTween.Hash: an odd number of arguments");
			return null;
		}
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		launch(target, Kind.Move, false, args);
	}

	public static void MoveFrom(GameObject target, Vector3 position, float time) {
		launch(target, Kind.Move, true, Hash("position", position, "time", time));
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		launch(target, Kind.Scale, false, args);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time) {
		launch(target, Kind.Scale, true, Hash("scale", scale, "time", time));
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time) {
		RotateTo(target, Hash("rotation", rotation, "time", time));
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		launch(target, Kind.Rotate, false, args);
	}

	public static void RotateFrom(GameObject target, Vector3 rotation, float time) {
		RotateFrom(target, Hash("rotation", rotation, "time", time));
	}

	public static void RotateFrom(GameObject target, Hashtable args) {
		launch(target, Kind.Rotate, true, args);
	}

	public static void ColorTo(GameObject target, Color color, float time) {
		ColorTo(target, Hash("color", color, "time", time));
	}

	public static void ColorTo(GameObject target, Hashtable args) {
		launch(target, Kind.Color, false, args);
	}

	public static void ShakePosition(GameObject target, Hashtable args) {
		launch(target, Kind.ShakePosition, false, args);
	}

	public static void ShakeScale(GameObject target, Vector3 amount, float time) {
		ShakeScale(target, Hash("amount", amount, "time", time));
	}

	public static void ShakeScale(GameObject target, Hashtable args) {
		launch(target, Kind.ShakeScale, false, args);
	}

	static void launch(GameObject go, Kind kind, bool from, Hashtable args) {
		// keys are read in lower case ("easeType" is "easetype")
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;

		iTween[] old = go.GetComponents<iTween>();
		for (int i = 0; i < old.Length; i++) {
			if (old[i].kind == kind) {
				old[i].enabled = false;
				Destroy(old[i]);
			}
		}

		iTween it = go.AddComponent<iTween>();
		it.kind = kind;
		it.time = number(a, "time", 1f);
		it.delay = number(a, "delay", 0f);
		it.isLocal = a["islocal"] is bool && (bool)a["islocal"];
		it.ignoreTimeScale = a["ignoretimescale"] is bool && (bool)a["ignoretimescale"];
		it.easeType = easeOf(a["easetype"]);
		it.path = a["path"] as Vector3[];
		if (a["color"] is Color) it.color = (Color)a["color"];
		foreach (string key in new string[] { "position", "scale", "rotation", "amount" }) {
			if (a[key] is Vector3) it.target = (Vector3)a[key];
		}
		if (from) {
			// the object jumps to the value given and goes back to where it is
			Vector3 now = it.read();
			it.write(it.target);
			it.target = now;
		}
	}

	static float number(Hashtable a, string key, float otherwise) {
		object v = a[key];
		return v == null ? otherwise : Convert.ToSingle(v);
	}

	static EaseType easeOf(object v) {
		if (v is EaseType) return (EaseType)v;
		if (v is string) return (EaseType)Enum.Parse(typeof(EaseType), (string)v, true);
		return EaseType.easeOutExpo;
	}

	void Update() {
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running) {
			waited += delta;
			if (waited < delay) return;
			begin();
		}
		elapsed += delta;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		apply(p);
		if (p >= 1f) Destroy(this);
	}

	void begin() {
		running = true;
		if (kind == Kind.Color) {
			renderers = GetComponentsInChildren<Renderer>();
			widgets = GetComponentsInChildren<UIWidget>();
			startColors = new Color[renderers.Length + widgets.Length];
			for (int i = 0; i < renderers.Length; i++) startColors[i] = renderers[i].material.color;
			for (int i = 0; i < widgets.Length; i++) startColors[renderers.Length + i] = widgets[i].color;
			return;
		}
		start = read();
		if (kind == Kind.Rotate) {
			// each angle turns the short way round
			for (int i = 0; i < 3; i++) target[i] = start[i] + (((target[i] - start[i]) % 360f + 540f) % 360f - 180f);
		}
		if (kind == Kind.Move && path != null) {
			// from where the object is to the start of the path, then along it
			List<Vector3> list = new List<Vector3>(path);
			if (list.Count == 0 || list[0] != start) list.Insert(0, start);
			points = list.ToArray();
		}
	}

	void apply(float p) {
		float e = ease(easeType, p);
		switch (kind) {
			case Kind.Move:
				write(points != null ? curve(points, e) : start + (target - start) * e);
				break;
			case Kind.Scale:
			case Kind.Rotate:
				write(start + (target - start) * e);
				break;
			case Kind.Color:
				for (int i = 0; i < renderers.Length; i++) {
					if (renderers[i] != null) renderers[i].material.color = Color.Lerp(startColors[i], color, e);
				}
				for (int i = 0; i < widgets.Length; i++) {
					if (widgets[i] != null) widgets[i].color = Color.Lerp(startColors[renderers.Length + i], color, e);
				}
				break;
			default:
				// shaking: a random offset within the amount, shrinking to nothing, then back at the start
				Vector3 offset = Vector3.zero;
				if (p < 1f) {
					for (int i = 0; i < 3; i++) offset[i] = UnityEngine.Random.Range(-target[i], target[i]) * (1f - p);
				}
				write(start + offset);
				break;
		}
	}

	// position (local if islocal), local scale or Euler angles (local if islocal), as the kind says
	Vector3 read() {
		switch (kind) {
			case Kind.Scale:
			case Kind.ShakeScale:
				return transform.localScale;
			case Kind.Rotate:
				return isLocal ? transform.localEulerAngles : transform.eulerAngles;
			default:
				return isLocal ? transform.localPosition : transform.position;
		}
	}

	void write(Vector3 v) {
		switch (kind) {
			case Kind.Scale:
			case Kind.ShakeScale:
				transform.localScale = v;
				break;
			case Kind.Rotate:
				if (isLocal) transform.localEulerAngles = v;
				else transform.eulerAngles = v;
				break;
			default:
				if (isLocal) transform.localPosition = v;
				else transform.position = v;
				break;
		}
	}

	/// A Catmull-Rom curve through the points (the ends extended straight), t from 0 to 1 over equal parts.
	static Vector3 curve(Vector3[] pts, float t) {
		int n = pts.Length;
		if (n == 1) return pts[0];
		int parts = n - 1;
		int s = Mathf.Clamp(Mathf.FloorToInt(t * parts), 0, parts - 1);
		float u = t * parts - s;
		Vector3 a = s > 0 ? pts[s - 1] : 2f * pts[0] - pts[1];
		Vector3 b = pts[s];
		Vector3 c = pts[s + 1];
		Vector3 d = s + 2 < n ? pts[s + 2] : 2f * pts[n - 1] - pts[n - 2];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (c - a) * u + 2f * b);
	}

	/// How far along (0 to 1, beyond for the easings that overshoot) at the share p of the time.
	static float ease(EaseType type, float p) {
		if (type == EaseType.linear) return p;
		if (type == EaseType.spring) {
			return (Mathf.Sin(p * Mathf.PI * (0.2f + 2.5f * p * p * p)) * Mathf.Pow(1f - p, 2.2f) + p) * (1f + 1.2f * (1f - p));
		}
		string name = type.ToString();
		if (name.StartsWith("easeInOut")) {
			string family = name.Substring(9);
			return p < 0.5f ? easeIn(family, 2f * p) * 0.5f : 1f - easeIn(family, 2f - 2f * p) * 0.5f;
		}
		if (name.StartsWith("easeIn")) return easeIn(name.Substring(6), p);
		return 1f - easeIn(name.Substring(7), 1f - p);
	}

	// the "in" form of each family; "out" is it played backwards, "in-out" is half of each
	static float easeIn(string family, float p) {
		switch (family) {
			case "Quad": return p * p;
			case "Cubic": return p * p * p;
			case "Quart": return p * p * p * p;
			case "Quint": return p * p * p * p * p;
			case "Sine": return 1f - Mathf.Cos(p * Mathf.PI * 0.5f);
			case "Expo": return p <= 0f ? 0f : Mathf.Pow(2f, 10f * (p - 1f));
			case "Circ": return 1f - Mathf.Sqrt(1f - p * p);
			case "Back": return p * p * (2.70158f * p - 1.70158f);
			case "Bounce": return 1f - bounceOut(1f - p);
			default:
				// Elastic
				if (p <= 0f || p >= 1f) return p;
				return -Mathf.Pow(2f, 10f * (p - 1f)) * Mathf.Sin((p - 1.075f) * 2f * Mathf.PI / 0.3f);
		}
	}

	static float bounceOut(float p) {
		if (p < 1f / 2.75f) return 7.5625f * p * p;
		if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
		if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
		p -= 2.625f / 2.75f;
		return 7.5625f * p * p + 0.984375f;
	}
}
