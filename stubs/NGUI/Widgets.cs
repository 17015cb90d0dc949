// Stand-in for NGUI (Tasharen Entertainment's UI plug-in): the widgets (UIRect, UIWidget, UILabel, UISprite,
// UITexture, UIAtlas), UIPanel, UIRoot and the enums of NGUIText and UIDrawCall. Nothing is drawn: a widget keeps
// what is set on it (text, sprite name, colour, alpha, size, depth) for the game and the player to read.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour {

	public abstract float alpha { get; set; }

	public Transform cachedTransform { get { return transform; } }

	public GameObject cachedGameObject { get { return gameObject; } }
}

public class UIWidget : UIRect {

	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public Color color = Color.white;
	public int depth;

	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	AspectRatioSource mKeep = AspectRatioSource.Free;
	float mAspect = 1f;

	public override float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	public int width {
		get { return mWidth; }
		set { SetDimensions(value, mHeight); }
	}

	public int height {
		get { return mHeight; }
		set { SetDimensions(mWidth, value); }
	}

	// Setting a kept side takes the ratio of the size the widget has at that moment.
	public AspectRatioSource keepAspectRatio {
		get { return mKeep; }
		set {
			mKeep = value;
			if (value != AspectRatioSource.Free && mHeight > 0) mAspect = (float)mWidth / mHeight;
		}
	}

	public void SetDimensions(int w, int h) {
		if (mKeep == AspectRatioSource.BasedOnWidth) h = Mathf.RoundToInt(w / mAspect);
		else if (mKeep == AspectRatioSource.BasedOnHeight) w = Mathf.RoundToInt(h * mAspect);
		mWidth = Mathf.Max(w, 2);
		mHeight = Mathf.Max(h, 2);
	}

	// The size a widget takes in MakePixelPerfect: the keep rule decides which side follows the other.
	protected void setNaturalSize(int w, int h) {
		if (w <= 0 || h <= 0) return;
		AspectRatioSource keep = mKeep;
		mKeep = AspectRatioSource.Free;
		SetDimensions(w, h);
		mKeep = keep;
		if (keep != AspectRatioSource.Free) mAspect = (float)w / h;
	}
}

public static class NGUIText {

	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget {

	public enum Effect { None, Shadow, Outline }

	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	public string text = "";
	public int fontSize = 16;
	public int spacingX;
	public int spacingY;
	public bool applyGradient;
	public Effect effectStyle = Effect.None;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;

	/// The link ([url=...]text[/url]) under a world point. The text is laid out from the top left corner of the
	/// centred label, a glyph fontSize high, as wide as that for a wide (CJK) character and half of it otherwise,
	/// lines wrapped at the label's width.
	public string GetUrlAtPosition(Vector3 worldPos) {
		Vector3 p = transform.InverseTransformPoint(worldPos);
		float x = -width * 0.5f, y = height * 0.5f;
		string url = null;
		int i = 0;
		while (i < text.Length) {
			if (text[i] == '[') {
				int end = text.IndexOf(']', i);
				if (end > i) {
					string tag = text.Substring(i + 1, end - i - 1);
					if (tag.StartsWith("url=")) url = tag.Substring(4);
					else if (tag == "/url") url = null;
					i = end + 1;
					continue;
				}
			}
			float w = (text[i] > 0x2e80 ? fontSize : fontSize * 0.5f) + spacingX;
			if (text[i] == '\n' || x + w > width * 0.5f) {
				x = -width * 0.5f;
				y -= fontSize + spacingY;
			}
			if (text[i] != '\n') {
				if (url != null && p.x >= x && p.x < x + w && p.y <= y && p.y > y - fontSize) return url;
				x += w;
			}
			i++;
		}
		return null;
	}
}

[System.Serializable]
public class UISpriteData {
	public string name = "Sprite";
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour {

	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name) {
		for (int i = 0; i < spriteList.Count; i++) {
			if (spriteList[i].name == name) return spriteList[i];
		}
		return null;
	}
}

public class UISprite : UIWidget {

	public UIAtlas atlas;
	public string spriteName;
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	/// Takes the size of the sprite in its atlas.
	public void MakePixelPerfect() {
		UISpriteData sd = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sd != null) setNaturalSize(sd.width, sd.height);
	}
}

public class UITexture : UIWidget {

	public Texture mainTexture;

	/// Takes the size of its texture.
	public void MakePixelPerfect() {
		if (mainTexture != null) setNaturalSize(mainTexture.width, mainTexture.height);
	}
}

public static class UIDrawCall {

	public enum Clipping { None, TextureMask, AlphaClip, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect {

	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	[SerializeField] float mAlpha = 1f;

	public override float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

/// The top of the UI: scales itself so that manualHeight pixels fill the height of an orthographic camera of size 1.
public class UIRoot : MonoBehaviour {

	public int manualHeight = 720;

	void Awake() {
		applyScale();
	}

	void Update() {
		applyScale();
	}

	void applyScale() {
		float s = 2f / Mathf.Max(manualHeight, 1);
		transform.localScale = new Vector3(s, s, s);
	}
}
