using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// What the Unity editor did for the scenes: objects, components and the inspector references the scripts read.
// Components are added by class name; fill gives every unset inspector reference of the game's scripts an object.
public static class Build
{
	/// <summary>
	/// The game's scripts are looked up in this assembly first; type() falls back to UnityEngine
	/// for engine classes.
	/// </summary>
	public static Assembly game = Assembly.Load("Game");

	// the components placed by the scene builder, and the cameras: what the inspector fields point at
	static List<Component> placed = new List<Component>();
	/// <summary>
	/// Components whose inspector fields fillAll still has to set. make appends to this list while
	/// fillAll walks it, so an object made for one field has its own fields filled in the same
	/// pass.
	/// </summary>
	static List<Component> pending = new List<Component>();
	/// <summary>
	/// Each component is filled at most once, even when add puts it into pending twice.
	/// </summary>
	static HashSet<Component> filled = new HashSet<Component>();
	public static Camera sceneCamera;
	public static UIAtlas atlas;
	public static Camera uiCamera;

	// array sizes the scripts index (default 3)
	static Dictionary<string, int> counts = new Dictionary<string, int> {
		{ "buttonsObjs", 5 }, { "uiTexs", 4 }, { "bigLevelMap", 4 }, { "levelLock", 4 }, { "loading_label", 8 },
		{ "guidetGParents", 2 }, { "shopGuidetParents", 2 }, { "bgMaterials", 2 }, { "eff_doors", 1 },
		{ "hand_textures", 2 }, { "tex_lead", 16 }, { "elementSprites", 6 },
	};

	// the engine's components a script reaches through the shortcuts (animation, audio, renderer, collider) on its object
	static Dictionary<string, string[]> needs = new Dictionary<string, string[]> {
		{ "eff_qipao", new[] { "Animation" } }, { "QiPao", new[] { "Animation" } }, { "SoundControl", new[] { "AudioSource" } },
		{ "DontDestroyObj", new[] { "AudioSource" } }, { "ChangeBG", new[] { "MeshRenderer" } }, { "TestureAnimation", new[] { "MeshRenderer" } },
		{ "GoToLevel", new[] { "BoxCollider" } },
	};

	// references the scene left empty (the code tests them for null)
	static HashSet<string> leftEmpty = new HashSet<string> { "CalSelf.eff_boomG", "CalSelf.eff_changeG" };

	/// <summary>
	/// Runs before each scene is built (see Scenes.register). Clearing the lists keeps make from
	/// handing out a component of an earlier scene; the builder sets the cameras and atlas again.
	/// </summary>
	public static void begin()
	{
		placed.Clear();
		pending.Clear();
		filled.Clear();
		sceneCamera = null;
		uiCamera = null;
		atlas = null;
	}

	public static Type type(string name)
	{
		// The game's assembly wins over the engine's, so "Camera" resolves to UnityEngine.Camera
		// only when the game has no class of that name.
		return game.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
	}

	// a new object under parent with the components named
	public static GameObject obj(string name, GameObject parent, params string[] comps)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			// A child takes its parent's layer, so everything under the UI root stays on the layer
			// the UI camera's culling mask shows.
			go.layer = parent.layer;
		}
		foreach (string c in comps) {
			add(go, c);
		}
		return go;
	}

	public static Component add(GameObject go, string name)
	{
		Type t = type(name);
		if (t == null) {
			throw new ArgumentException("no component class " + name);
		}
		// An existing component of the class is reused rather than doubled. It is still recorded
		// again in placed and pending.
		Component c = go.GetComponent(t) ?? go.AddComponent(t);
		placed.Add(c);
		pending.Add(c);
		needed(c);
		return c;
	}

	static void needed(Component c)
	{
		string[] n;
		if (needs.TryGetValue(c.GetType().Name, out n)) {
			foreach (string e in n) {
				// The engine component is added only when missing, so several scripts needing the
				// same one share it.
				if (c.GetComponent(type(e)) == null) {
					c.gameObject.AddComponent(type(e));
				}
			}
		}
	}

	public static Component comp(GameObject go, string name)
	{
		Type t = type(name);
		return t == null || go == null ? null : go.GetComponent(t);
	}

	// the object at a child path ("a/b/c"), made where missing
	public static GameObject child(GameObject go, string path)
	{
		// Each step that is missing is made, so child(go, "0/0/0") on a bare object makes three
		// nested objects named "0".
		foreach (string n in path.Split('/')) {
			Transform t = go.transform.Find(n);
			go = t != null ? t.gameObject : obj(n, go);
		}
		return go;
	}

	public static void set(object target, string field, object value)
	{
		// A null target or a field the class lacks does nothing, so a misspelt field name is
		// passed over without an error.
		FieldInfo f = target == null ? null : target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (f != null) {
			f.SetValue(target, value);
		}
	}

	public static object get(object target, string field)
	{
		FieldInfo f = target == null ? null : target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return f == null ? null : f.GetValue(target);
	}

	public static GameObject field(Component c, string name)
	{
		object v = get(c, name);
		// A component value is turned into its object. Null, a missing field or any other value
		// gives null.
		return v is GameObject ? (GameObject)v : v is Component ? ((Component)v).gameObject : null;
	}

	// an NGUI button: a collider to be hit and a UIButton whose onClick calls target.method (NGUI's EventDelegate)
	public static GameObject button(GameObject go, Component target, string method)
	{
		// Any collider already there counts; a BoxCollider is added only when there is none.
		if (go.GetComponent<Collider>() == null) {
			go.AddComponent<BoxCollider>();
		}
		UIButton b = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
		// Each call adds another delegate, so a button wired twice runs both, in the order they
		// were added.
		b.onClick.Add(new EventDelegate((MonoBehaviour)target, method));
		return go;
	}

	// a button of the level's UI: OnClickSendMesageToTarget sends its method name to GameUICtrl
	public static GameObject send(GameObject go, string method)
	{
		Component s = add(go, "OnClickSendMesageToTarget");
		set(s, "methodname", method);
		// The button calls startEventDelegate on the script, which passes on the methodname set
		// above.
		return button(go, s, "startEventDelegate");
	}

	// the buttons of a window (or of the screen): one for each method named, named after it
	public static void buttons(Component target, GameObject parent, string methods)
	{
		foreach (string m in methods.Split(' ')) {
			// Buttons of GameUICtrl go through send; those of any other script call the target's
			// method directly.
			if (target.GetType().Name == "GameUICtrl") {
				send(obj(m, parent), m);
			} else {
				button(obj(m, parent), target, m);
			}
		}
	}

	// a prefab: the template lies under an inactive holder, so it does not run and its clones are active
	public static GameObject prefab(GameObject owner, GameObject template)
	{
		GameObject holder = child(owner, "prefabs");
		// inTemplate recognises a template by this inactive holder named "prefabs". make never
		// hands out a component found under it.
		holder.SetActive(false);
		template.transform.parent = holder.transform;
		return template;
	}

	// a popup window that GlobeData_UI.callMyTabelOnTheOrigin scales: a panel with child(0)/child(0), closed at first
	public static GameObject popup(GameObject go)
	{
		if (go == null) {
			return null;
		}
		add(go, "UIPanel");
		// Makes go's child(0)/child(0) only where missing; an existing bg/window is kept.
		child(go, "bg/window");
		go.SetActive(false);
		return go;
	}

	public static bool isScript(Type t)
	{
		// Only the game's own classes in the global namespace are filled. Classes named UI…,
		// Tween… and iTween keep their own defaults.
		return t.Assembly == game && t.Namespace == null && !t.Name.StartsWith("UI") && !t.Name.StartsWith("Tween") && t.Name != "iTween";
	}

	// every unset inspector reference of the placed scripts: an object named after the field, with the field's type
	public static void fillAll()
	{
		// This loop goes by index, not foreach, because fill → make adds to pending during the
		// loop. Those additions are reached before the loop ends.
		for (int i = 0; i < pending.Count; i++) {
			fill(pending[i]);
		}
		foreach (GameObject go in Engine.AllObjects()) {
			// a renderer in a scene has a material, a sprite its atlas; a saved string is never null
			Renderer r = go.GetComponent<Renderer>();
			// This pass covers every object, including ones the scripts made themselves and that
			// were never placed.
			if (r != null && r.sharedMaterial == null) {
				r.sharedMaterial = new Material((Shader)null) { name = go.name };
			}
			foreach (Component c in go.GetComponents<Component>()) {
				UISprite sprite = c as UISprite;
				if (sprite != null && sprite.atlas == null) {
					sprite.atlas = atlas;
				}
				// Walks the class and its bases while they are the game's. DeclaredOnly makes each
				// level's private fields come up exactly once.
				for (Type k = c.GetType(); k != null && k.Assembly == game; k = k.BaseType) {
					foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Only fields a scene would save (public or [SerializeField]) get "".
						// Other strings are left null.
						if (f.FieldType == typeof(string) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && f.GetValue(c) == null) {
							f.SetValue(c, "");
						}
					}
				}
			}
		}
	}

	public static void fill(Component c)
	{
		// filled.Add returns false for a component already done, which ends the call.
		if (c == null || !isScript(c.GetType()) || !filled.Add(c)) {
			return;
		}
		for (Type k = c.GetType(); k != null && k.Assembly == game; k = k.BaseType) {
			foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				// Fields the inspector would not save are skipped: non-public ones without
				// SerializeField, [HideInInspector], [NonSerialized] and readonly ones.
				if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.IsDefined(typeof(HideInInspector), true) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) {
					continue;
				}
				Type ft = f.FieldType;
				object v = f.GetValue(c);
				// The key is the declaring class and field, e.g. "CalSelf.eff_boomG". These stay
				// null because the code branches on their null.
				if (leftEmpty.Contains(k.Name + "." + f.Name)) {
					continue;
				}
				if (ft == typeof(string)) {
					if (v == null) {
						f.SetValue(c, "");
					}
				} else if (ft.IsArray && ft.GetArrayRank() == 1) {
					Type e = ft.GetElementType();
					Array a = (Array)v;
					// A null array, or an empty array of engine objects, gets count(field)
					// elements. A null array of values becomes length 0, and an empty array of
					// values stays as it is.
					if (a == null || (a.Length == 0 && isRef(e))) {
						a = Array.CreateInstance(e, isRef(e) ? count(f.Name) : 0);
						f.SetValue(c, a);
					}
					for (int i = 0; isRef(e) && i < a.Length; i++) {
						// Only null slots are made, named field plus index, e.g. tex_lead0 …
						// tex_lead15.
						if ((Object)a.GetValue(i) == null) {
							a.SetValue(make(c, e, f.Name + i), i);
						}
					}
				} else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) {
					if (v == null) {
						// A null List becomes an empty one of its own type; its items are not
						// made.
						f.SetValue(c, Activator.CreateInstance(ft));
					}
				} else if (isRef(ft) && (Object)v == null) {
					f.SetValue(c, make(c, ft, f.Name));
				}
			}
		}
	}

	static bool inTemplate(Transform t)
	{
		for (; t != null; t = t.parent) {
			// Anything below an inactive object named "prefabs" belongs to a template (see
			// prefab).
			if (t.name == "prefabs" && !t.gameObject.activeSelf) {
				return true;
			}
		}
		return false;
	}

	static int count(string name)
	{
		int n;
		// A field not listed in counts gets 3 elements.
		return counts.TryGetValue(name, out n) ? n : 3;
	}

	static bool isRef(Type t)
	{
		return typeof(Object).IsAssignableFrom(t);
	}

	static Object make(Component owner, Type t, string name)
	{
		if (t == typeof(Camera)) {
			// Chosen by the field name: "mUiCamera" and "camera_ui" get uiCamera, and "mCamera"
			// gets sceneCamera. The result is null if that camera has not been built yet.
			return name.ToLower().Contains("ui") ? uiCamera : sceneCamera;
		}
		// A game-script field first takes the same class on its owner, then the first placed one
		// (in the order added) outside templates. Only when neither exists is a new one made
		// below.
		if (typeof(Component).IsAssignableFrom(t) && isScript(t)) {
			Component same = owner.GetComponent(t);
			if (same != null) {
				return same;
			}
			foreach (Component p in placed) {
				if (t.IsInstanceOfType(p) && p != null && !inTemplate(p.transform)) {
					return p;
				}
			}
		}
		if (t == typeof(GameObject)) {
			return obj(name, owner.gameObject);
		}
		if (t == typeof(Transform)) {
			return obj(name, owner.gameObject).transform;
		}
		if (typeof(Component).IsAssignableFrom(t)) {
			// Collider and Renderer are abstract, so they become BoxCollider and MeshRenderer. Any
			// other abstract type gives null.
			Type real = t == typeof(Collider) ? typeof(BoxCollider) : t == typeof(Renderer) ? typeof(MeshRenderer) : t;
			if (real.IsAbstract) {
				return null;
			}
			Component c = obj(name, owner.gameObject).AddComponent(real);
			if (real.Name == "UIButton") {
				// A made UIButton also gets a BoxCollider so that it can be hit.
				c.gameObject.AddComponent<BoxCollider>();
			}
			// A made component goes into pending, so fillAll's current loop fills its own fields
			// too.
			pending.Add(c);
			needed(c);
			return c;
		}
		// an asset (texture, material, sound): a blank one
		if (t == typeof(Material)) {
			return new Material((Shader)null) { name = name };
		}
		if (t == typeof(Texture2D)) {
			return new Texture2D(2, 2) { name = name };
		}
		// Any other asset type is made through its constructor, a non-public one included.
		Object o = (Object)Activator.CreateInstance(t, true);
		o.name = name;
		return o;
	}
}
