// Stand-in for NGUI (Tasharen Entertainment's UI plug-in): the tweens. UITweener runs its factor from 0 to 1 over
// `duration` each frame while enabled (Once, Loop or PingPong; in real time unless ignoreTimeScale is off);
// TweenAlpha, TweenPosition, TweenScale and TweenRotation set their value from it, linearly from `from` to `to`.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {

	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public bool ignoreTimeScale = true;

	float mFactor;
	float mDirection = 1f;

	void Update() {
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		if (style == Style.Loop) {
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		} else if (style == Style.PingPong) {
			// bounce back from either end
			if (mFactor > 1f) {
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			} else if (mFactor < 0f) {
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}
		if (style == Style.Once && (duration <= 0f || mFactor > 1f || mFactor < 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			sample(mFactor);
			enabled = false;
		} else {
			sample(mFactor);
		}
	}

	/// Back to the first value, to play again when enabled.
	public void ResetToBeginning() {
		mFactor = mDirection < 0f ? 1f : 0f;
		sample(mFactor);
	}

	/// Puts the value at the factor (0 is `from`, 1 is `to`).
	protected abstract void sample(float factor);

	/// The tween of that kind on the object (added if missing), set to play once forward over duration.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.style = Style.Once;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}

	// A tween of no duration lands at once.
	protected void endAtOnce() {
		if (duration > 0f) return;
		sample(1f);
		enabled = false;
	}
}

/// Fades the widget or panel on its object, else the renderer's material, else a widget or panel below it.
public class TweenAlpha : UITweener {

	public float from = 1f;
	public float to = 1f;

	UIRect mRect;
	Material mMat;
	bool mFound;
	float mAlpha = 1f;

	public float alpha {
		get {
			find();
			if (mRect != null) return mRect.alpha;
			if (mMat != null) return mMat.color.a;
			return mAlpha;
		}
		set {
			find();
			if (mRect != null) mRect.alpha = value;
			else if (mMat != null) {
				Color c = mMat.color;
				c.a = value;
				mMat.color = c;
			} else mAlpha = value;
		}
	}

	void find() {
		if (mFound) return;
		mFound = true;
		mRect = GetComponent<UIRect>();
		if (mRect != null) return;
		if (renderer != null) mMat = renderer.material;
		if (mMat == null) mRect = GetComponentInChildren<UIRect>();
	}

	protected override void sample(float factor) {
		alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		comp.endAtOnce();
		return comp;
	}
}

/// Moves the object's local position.
public class TweenPosition : UITweener {

	public Vector3 from;
	public Vector3 to;

	protected override void sample(float factor) {
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		comp.endAtOnce();
		return comp;
	}
}

/// Scales the object (local scale).
public class TweenScale : UITweener {

	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void sample(float factor) {
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

/// Turns the object (local rotation, from and to in Euler angles, the short way round).
public class TweenRotation : UITweener {

	public Vector3 from;
	public Vector3 to;

	protected override void sample(float factor) {
		transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) {
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = go.transform.localEulerAngles;
		comp.to = rot.eulerAngles;
		comp.endAtOnce();
		return comp;
	}
}
