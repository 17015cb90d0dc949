using UnityEngine;

//iTween's easing curves for a single value: from -> to at t (0..1).
public static class iTweenLerp {

	public static float linear(float from, float to, float t){
		return Mathf.Lerp(from, to, t);
	}

	//overshoots "to" a little and settles on it at t = 1
	public static float spring(float from, float to, float t){
		t = Mathf.Clamp01(t);
		t = (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + (1.2f * (1f - t)));
		return from + (to - from) * t;
	}
}
