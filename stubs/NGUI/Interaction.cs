// Stand-in for NGUI (Tasharen Entertainment's UI plug-in): the input side. UICamera delivers a press or a click
// to an object the way NGUI's event camera does (OnPress(true), OnPress(false), OnClick by SendMessage);
// UIButtonColor/UIButton (states, colours, onClick), UIToggle (value, group, onChange), UIInput (value) and
// EventDelegate (a target's method by name, or a callback).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour {

	/// What the last press or click hit.
	public static RaycastHit lastHit;

	/// The object a press or click reaches: active, with a collider that NGUI's raycast hits; or null.
	public static GameObject findTarget(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null || !go.activeInHierarchy) return null;
		return hits(go.collider) ? go : null;
	}

	/// NGUI's raycast hits an enabled collider of some size (it misses a box of size zero, or in a window scaled to nothing).
	public static bool hits(Collider c) {
		return c != null && c.enabled && c.bounds.size.x != 0f && c.bounds.size.y != 0f;
	}

	/// Presses (true) or releases (false) the named object; false when nothing can be hit there.
	public static bool press(string name, bool pressed) {
		GameObject go = findTarget(name);
		if (go == null) return false;
		Engine.StartNew();
		hit(go);
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// Presses, releases and clicks the named object; false when nothing can be hit there.
	public static bool click(string name) {
		GameObject go = findTarget(name);
		if (go == null) return false;
		Engine.StartNew();
		hit(go);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		// the release may have turned the object off or its collider
		if (go.activeInHierarchy && go.collider != null && go.collider.enabled) {
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		return true;
	}

	static void hit(GameObject go) {
		RaycastHit h = new RaycastHit();
		h.point = go.transform.position;
		lastHit = h;
	}
}

[System.Serializable]
public class EventDelegate {

	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCallback;

	public EventDelegate() { }

	public EventDelegate(Callback call) {
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName) {
		mTarget = target;
		mMethodName = methodName;
	}

	/// Calls the callback, or the target's method of that name (without parameters); false when there is none.
	public bool Execute() {
		if (mCallback != null) {
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		MethodInfo m = mTarget.GetType().GetMethod(mMethodName,
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		if (m == null) {
			Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
			return false;
		}
		m.Invoke(mTarget, null);
		return true;
	}

	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		// a delegate may change the list
		EventDelegate[] all = list.ToArray();
		for (int i = 0; i < all.Length; i++) {
			if (all[i] != null) all[i].Execute();
		}
	}
}

public class UIButtonColor : MonoBehaviour {

	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
	public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
	public Color disabledColor = Color.grey;

	protected State mState = State.Normal;
	protected UIWidget mWidget;
	Color mDefaultColor = Color.white;
	bool mInitDone;

	/// The colour of the Normal state: the target widget's colour when the button starts.
	public Color defaultColor {
		get { init(); return mDefaultColor; }
		set { init(); mDefaultColor = value; SetState(mState, true); }
	}

	public virtual bool isEnabled { get { return enabled; } }

	protected void init() {
		if (mInitDone) return;
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
		initSprite();
	}

	protected virtual void initSprite() { }

	protected virtual void Awake() {
		init();
	}

	protected virtual void OnEnable() {
		SetState(isEnabled ? State.Normal : State.Disabled, true);
	}

	protected virtual void OnDisable() {
		if (mInitDone) SetState(State.Normal, true);
	}

	protected virtual void OnPress(bool isPressed) {
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	/// Shows the state: the target widget takes its colour (at once; nothing is animated here).
	public virtual void SetState(State state, bool instant) {
		init();
		mState = state;
		if (mWidget == null) return;
		if (state == State.Hover) mWidget.color = hover;
		else if (state == State.Pressed) mWidget.color = pressed;
		else if (state == State.Disabled) mWidget.color = disabledColor;
		else mWidget.color = mDefaultColor;
	}
}

public class UIButton : UIButtonColor {

	public List<EventDelegate> onClick = new List<EventDelegate>();

	UISprite mSprite;
	string mNormalSprite;

	/// Enabled, with an enabled collider: what NGUI needs to take a click.
	public override bool isEnabled {
		get {
			if (!enabled) return false;
			Collider c = collider;
			return c != null && c.enabled;
		}
	}

	/// The sprite the target shows in the Normal state.
	public string normalSprite {
		get { init(); return mNormalSprite; }
		set {
			init();
			mNormalSprite = value;
			if (mSprite != null && mState == State.Normal) mSprite.spriteName = value;
		}
	}

	protected override void initSprite() {
		mSprite = tweenTarget.GetComponent<UISprite>();
		if (mSprite != null) mNormalSprite = mSprite.spriteName;
	}

	void OnClick() {
		if (isEnabled) EventDelegate.Execute(onClick);
	}

	public override void SetState(State state, bool instant) {
		base.SetState(state, instant);
		if (mSprite != null && state == State.Normal && !string.IsNullOrEmpty(mNormalSprite)) {
			mSprite.spriteName = mNormalSprite;
		}
	}
}

public class UIToggle : MonoBehaviour {

	static List<UIToggle> list = new List<UIToggle>();

	/// The toggle whose onChange is running.
	public static UIToggle current;

	/// Toggles with the same group above 0 are radio buttons: one of them is on.
	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted;

	public bool value {
		get { return mStarted ? mIsActive : startsActive; }
		set { setValue(value); }
	}

	void OnEnable() {
		list.Add(this);
	}

	void OnDisable() {
		list.Remove(this);
	}

	// The first state is startsActive as it is at Start; taking it is no change, so onChange does not run.
	void Start() {
		mStarted = true;
		mIsActive = startsActive;
		if (activeSprite != null) activeSprite.alpha = mIsActive ? 1f : 0f;
	}

	void OnClick() {
		if (!enabled) return;
		// in a group a click turns on, never off
		if (group > 0 && value) return;
		value = !value;
	}

	void setValue(bool state) {
		if (!mStarted) {
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;
		if (state && group > 0) {
			UIToggle[] all = list.ToArray();
			for (int i = 0; i < all.Length; i++) {
				if (all[i] != this && all[i].group == group) all[i].setValue(false);
			}
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		UIToggle before = current;
		current = this;
		try {
			EventDelegate.Execute(onChange);
		} finally {
			current = before;
		}
	}
}

public class UIInput : MonoBehaviour {

	/// The label that shows the text.
	public UILabel label;
	/// There is no typing here: a value set is kept whole (the game checks its length itself).
	public int characterLimit;
	[SerializeField] string mValue = "";

	public string value {
		get { return mValue; }
		set {
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}

	public string text {
		get { return value; }
		set { this.value = value; }
	}
}
