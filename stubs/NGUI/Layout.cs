// Stand-in for NGUI (Tasharen Entertainment's UI plug-in): the layout and scrolling parts. UITable lays its
// children out in rows and columns; UIScrollView says which ways a panel moves; UICenterOnChild and SpringPanel
// move the panel's local position (plainly: no clip region is kept).
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour {

	/// Children to a row; 0 puts them all in one row.
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool sorted;
	public bool hideInactive = true;

	int mCount = -1;

	void Start() {
		Reposition();
	}

	// lays out again when children came or went
	void LateUpdate() {
		if (transform.childCount != mCount) Reposition();
	}

	/// Lays the children out left to right and top down from the table's origin, every cell as big as the
	/// biggest child (the widgets in it) with padding on each side; sorted by name if `sorted`.
	public void Reposition() {
		mCount = transform.childCount;
		List<Transform> items = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) items.Add(t);
		}
		if (sorted) items.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		Vector2 cell = Vector2.zero;
		for (int i = 0; i < items.Count; i++) {
			Vector2 s = sizeOf(items[i]);
			cell.x = Mathf.Max(cell.x, s.x);
			cell.y = Mathf.Max(cell.y, s.y);
		}
		for (int i = 0; i < items.Count; i++) {
			int col = columns > 0 ? i % columns : i;
			int row = columns > 0 ? i / columns : 0;
			Vector3 pos = items[i].localPosition;
			pos.x = padding.x + col * (cell.x + 2f * padding.x);
			pos.y = -padding.y - row * (cell.y + 2f * padding.y);
			items[i].localPosition = pos;
		}
	}

	static Vector2 sizeOf(Transform t) {
		Vector2 s = Vector2.zero;
		UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; i++) {
			s.x = Mathf.Max(s.x, widgets[i].width);
			s.y = Mathf.Max(s.y, widgets[i].height);
		}
		return s;
	}
}

public class UIScrollView : MonoBehaviour {

	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;

	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }

	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }
}

/// A scroll bar of the UI; nothing of it is called by the game.
public class UIScrollBar : MonoBehaviour {
}

public class UICenterOnChild : MonoBehaviour {

	public float springStrength = 8f;

	/// Springs the panel above so that the target comes to its centre (along the ways its scroll view moves).
	public void CenterOn(Transform target) {
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null || target == null) return;
		Transform pt = panel.cachedTransform;
		Vector3 offset = pt.InverseTransformPoint(target.position);
		UIScrollView sv = panel.GetComponent<UIScrollView>();
		if (sv != null) {
			if (!sv.canMoveHorizontally) offset.x = 0f;
			if (!sv.canMoveVertically) offset.y = 0f;
		}
		offset.z = 0f;
		SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, springStrength);
	}
}

/// Moves its object's local position to the target, quickly at first and slower as it nears (in real time).
public class SpringPanel : MonoBehaviour {

	public Vector3 target;
	public float strength = 10f;

	void Update() {
		Vector3 pos = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * RealTime.deltaTime));
		if ((pos - target).magnitude < 0.05f) {
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) {
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
