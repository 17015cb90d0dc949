// Stand-in for NGUI (Tasharen Entertainment's UI plug-in): the NGUITools helpers the game calls (AddChild,
// FindInParents, GetWorldCorners, PlaySound with soundVolume) and RealTime, the time that ignores Time.timeScale.
using UnityEngine;

public static class NGUITools {

	/// The volume of PlaySound (0 is silent).
	public static float soundVolume = 1f;

	/// A copy of the prefab under the parent: its local position, rotation and scale reset, the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// The component on the object or on the nearest of its parents that has one.
	public static T FindInParents<T>(GameObject go) where T : Component {
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent) {
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// The corners of what the camera sees at that distance (bottom left, top left, top right, bottom right),
	/// in the local space of relativeTo.
	public static Vector3[] GetWorldCorners(Camera cam, float depth, Transform relativeTo) {
		Vector3[] corners = new Vector3[4];
		corners[0] = cam.ViewportToWorldPoint(new Vector3(0f, 0f, depth));
		corners[1] = cam.ViewportToWorldPoint(new Vector3(0f, 1f, depth));
		corners[2] = cam.ViewportToWorldPoint(new Vector3(1f, 1f, depth));
		corners[3] = cam.ViewportToWorldPoint(new Vector3(1f, 0f, depth));
		if (relativeTo != null) {
			for (int i = 0; i < 4; i++) corners[i] = relativeTo.InverseTransformPoint(corners[i]);
		}
		return corners;
	}

	/// Plays the clip once at soundVolume on an AudioSource beside the audio listener (or the main camera).
	public static AudioSource PlaySound(AudioClip clip) {
		if (clip == null || soundVolume < 0.01f) return null;
		AudioListener listener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
		GameObject go = listener != null ? listener.gameObject : (Camera.main != null ? Camera.main.gameObject : null);
		if (go == null) return null;
		AudioSource source = go.GetComponent<AudioSource>();
		if (source == null) source = go.AddComponent<AudioSource>();
		source.PlayOneShot(clip, soundVolume);
		return source;
	}
}

/// Time that runs on while Time.timeScale is 0 or changed.
public static class RealTime {

	public static float time { get { return Time.realtimeSinceStartup; } }

	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
