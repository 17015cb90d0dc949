using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;
using static Build;

// The start of the game: plays the engine's part. Registers and builds the scenes, loads StartMenu, runs frames
// and answers typed commands, one a line, with plain lines of text (see help).
public static class Program
{
	static readonly string[] help = {
		"help                  this list",
		"frames N              run N frames",
		"wait S                run S seconds",
		"click NAME            click the UI object NAME (its name or the end of its path, e.g. levelButtonPar/3)",
		"press NAME            press the UI object NAME and hold it; release NAME lets go",
		"type NAME TEXT        type TEXT into the input field NAME",
		"tap X Y               touch the screen point X Y (pixels from the bottom left) and let go",
		"drag X1 Y1 X2 Y2      touch X1 Y1, move to X2 Y2, let go",
		"cell I J              tap the board cell I J (column I from the left, row J from the bottom)",
		"swap I J K L          drag the board cell I J onto the cell K L",
		"key NAME              press and release a key (Escape, A, Space, ...)",
		"pause | resume        the game goes to the background and comes back",
		"scroll D              turn the mouse wheel by D",
		"show                  what the screen shows: scene, open panels, labels, buttons, board",
		"scene | panels | labels | buttons | board   one part of it",
		"pictures              the pictures (textures) shown",
		"audio                 what is heard: each sound source (its clip if playing) and volume, and the volume of UI sounds",
		"sprites               the sprites shown (not faded out)",
		"camera                where the main camera looks (x y) and its size",
		"pref KEY              a stored value (PlayerPrefs; the game's encrypted keys are read through the game)",
		"end of input ends the game",
	};

	/// <summary>
	/// Prints what start shows, then answers one line at a time until the input ends or the game
	/// quits.
	/// </summary>
	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Console.Write(start());
		string line;
		// quitting is tested before reading, so a command that quits the game ends the loop
		// without waiting for another line.
		while (!Engine.quitting && (line = Console.ReadLine()) != null) {
			Console.Write(run(line));
		}
		end();
		return 0;
	}

	// the game is closed: the scripts hear OnApplicationQuit
	public static void end()
	{
		Engine.ApplicationQuit();
	}

	// a fresh game: engine, the game's static state, the scenes; StartMenu loaded and its first second run
	public static string start()
	{
		// PLAYER_LOG=1 turns on the engine's log; any other value or no value leaves it off.
		Engine.log = Environment.GetEnvironmentVariable("PLAYER_LOG") == "1";
		if (Environment.GetEnvironmentVariable("GAME_SERVER_HOST") == null) {
			// An existing value is kept; the default applies only when the variable is unset.
			Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1"); // the game server is looked for on this machine only
		}
		Engine.Reset();
		// Statics are reset before the scenes are registered and the first is loaded, so the
		// scripts' first callbacks see a fresh run's static state.
		resetStatics();
		Scenes.register();
		Application.LoadLevel(Scenes.names[0]);
		// Errors are reported from the start of Engine.exceptions again.
		seen = 0;
		// start's output is what the first second prints, errors included.
		return run("wait 1");
	}

	// the game's static fields as a new run has them: the static initializers run again on a fresh load of the
	// game's assembly (with the settings as they are now), their values brought over
	static void resetStatics()
	{
		// The context is collectible (true), so Unload at the end can let the fresh copy of the
		// assembly go.
		AssemblyLoadContext context = new AssemblyLoadContext("fresh statics", true);
		Assembly fresh = context.LoadFromAssemblyPath(game.Location);
		// Reference identity is used, so objects that compare equal stay distinct. An object
		// shared by two fields, or one that refers to itself, maps to a single copy.
		Dictionary<object, object> done = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		foreach (Type t in game.GetTypes()) {
			Type ft = fresh.GetType(t.FullName);
			// Generic definitions have no static fields of their own to copy. A type the fresh
			// load lacks keeps its current statics.
			if (t.IsGenericTypeDefinition || ft == null) {
				continue;
			}
			// The fresh type's initializer runs now, before its fields are read below.
			RuntimeHelpers.RunClassConstructor(ft.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				// Constants have no storage to set; readonly statics are left as they are.
				if (!f.IsLiteral && !f.IsInitOnly) {
					f.SetValue(null, bring(ft.GetField(f.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null), fresh, done));
				}
			}
		}
		context.Unload();
	}

	// a value of the fresh load as the same value of the game's own types
	static object bring(object v, Assembly fresh, Dictionary<object, object> done)
	{
		Type vt = v == null ? null : v.GetType();
		// A value whose type involves no fresh type (numbers, strings, engine objects) is shared
		// as it is.
		if (vt == null || !fromFresh(vt, fresh)) {
			return v;
		}
		Type t = ours(vt, fresh);
		if (vt.IsEnum) {
			// Enums go over by number, e.g. a fresh enum value of 2 becomes our enum's 2.
			return Enum.ToObject(t, Convert.ToInt64(v));
		}
		object c;
		// An object already brought returns its copy, which keeps cycles finite and shared objects
		// shared.
		if (done.TryGetValue(v, out c)) {
			return c;
		}
		if (v is Array) {
			Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
			// The copy is recorded before its elements are brought, so an array that holds itself
			// gets its own copy back.
			done[v] = b;
			for (int i = 0; i < a.Length; i++) {
				b.SetValue(bring(a.GetValue(i), fresh, done), i);
			}
			return b;
		}
		if (v is IDictionary) {
			IDictionary d = (IDictionary)Activator.CreateInstance(t);
			done[v] = d;
			foreach (DictionaryEntry e in (IDictionary)v) {
				d.Add(bring(e.Key, fresh, done), bring(e.Value, fresh, done));
			}
			return d;
		}
		if (v is IList) {
			IList l = (IList)Activator.CreateInstance(t);
			done[v] = l;
			foreach (object o in (IList)v) {
				l.Add(bring(o, fresh, done));
			}
			return l;
		}
		// Any other object is made without running a constructor. Every field of it and of its
		// bases is copied up to object.
		c = RuntimeHelpers.GetUninitializedObject(t);
		done[v] = c;
		for (Type k = vt; k != null && k != typeof(object); k = k.BaseType) {
			foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				// Each field is set on the matching level of our class, found by name.
				ours(k, fresh).GetField(f.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, bring(f.GetValue(v), fresh, done));
			}
		}
		return c;
	}

	static bool fromFresh(Type t, Assembly fresh)
	{
		// A type counts as fresh when it, its element type or any generic argument comes from the
		// fresh load, e.g. FreshType[] or List<FreshType>.
		return t.Assembly == fresh || (t.HasElementType && fromFresh(t.GetElementType(), fresh)) || Array.Exists(t.GetGenericArguments(), a => fromFresh(a, fresh));
	}

	static Type ours(Type t, Assembly fresh)
	{
		if (t.IsArray) {
			return ours(t.GetElementType(), fresh).MakeArrayType();
		}
		if (t.IsGenericType && !t.IsGenericTypeDefinition) {
			// Rebuilt piece by piece, e.g. Dictionary<string, FreshType> becomes
			// Dictionary<string, OurType>.
			return ours(t.GetGenericTypeDefinition(), fresh).MakeGenericType(Array.ConvertAll(t.GetGenericArguments(), a => ours(a, fresh)));
		}
		return t.Assembly == fresh ? game.GetType(t.FullName) : t;
	}

	static int seen;
	static StringBuilder output;

	static void say(string s)
	{
		output.Append(s).Append('\n');
	}

	// runs one command line; returns what it prints
	public static string run(string line)
	{
		// Each command collects its own output.
		output = new StringBuilder();
		// Splits on any whitespace. A blank line runs no command, but it still reports new errors
		// and quitting.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try {
			if (w.Length > 0) {
				command(w, line.Trim());
			}
		} catch (FormatException) {
			say("bad numbers: " + line.Trim());
		} catch (IndexOutOfRangeException) {
			say("missing arguments: " + line.Trim());
		}
		// Every exception the engine caught since the last command is printed once; seen marks how
		// far the report got.
		for (; seen < Engine.exceptions.Count; seen++) {
			Exception e = Engine.exceptions[seen];
			// A method called through reflection wraps what it throws; the innermost exception is
			// shown.
			while (e is TargetInvocationException && e.InnerException != null) {
				e = e.InnerException;
			}
			say("error " + e.GetType().Name + ": " + e.Message + " at " + where(e));
		}
		if (Engine.quitting) {
			say("quit");
		}
		return output.ToString();
	}

	// the first place in the game's code
	static string where(Exception e)
	{
		// This is the first frame outside the System and UnityEngine namespaces. With no stack
		// trace it gives "".
		foreach (string l in (e.StackTrace ?? "").Split('\n')) {
			string s = l.Trim();
			if (s.StartsWith("at ") && !s.StartsWith("at System.") && !s.StartsWith("at UnityEngine.")) {
				return s.Substring(3);
			}
		}
		return "";
	}

	static float num(string s)
	{
		// The invariant culture reads "1.5" the same in any locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void command(string[] w, string line)
	{
		switch (w[0]) {
		case "help":
			foreach (string h in help) {
				say(h);
			}
			break;
		case "frames":
			// The cast truncates, so "frames 2.9" runs 2 frames. The loop stops early if the game
			// quits.
			for (int i = 0, n = (int)num(w[1]); i < n && !Engine.quitting; i++) {
				Engine.Step();
			}
			break;
		case "wait":
			Engine.Run(num(w[1]));
			break;
		case "click":
		case "press":
		case "release":
			// release looks for its object without requiring that it can be clicked now.
			GameObject go = find(w[1], w[0] != "release");
			if (go != null) {
				uiEvent(go, w[0]);
				Engine.Step();
			}
			break;
		case "type":
			GameObject field = find(w[1], false);
			if (field != null && field.GetComponent<UIInput>() != null) {
				// TEXT is the rest of the line after NAME, spaces inside it kept: "type box hello
				// world" sets "hello world".
				field.GetComponent<UIInput>().value = line.Substring(line.IndexOf(w[1], line.IndexOf(w[0]) + w[0].Length) + w[1].Length).Trim();
			}
			break;
		case "tap":
			// A tap is a touch that starts and ends on the same point, so no move frames are run.
			touch(new Vector2(num(w[1]), num(w[2])), new Vector2(num(w[1]), num(w[2])));
			break;
		case "drag":
			touch(new Vector2(num(w[1]), num(w[2])), new Vector2(num(w[3]), num(w[4])));
			break;
		case "cell":
		case "swap":
			Vector2 a = cell((int)num(w[1]), (int)num(w[2]));
			Vector2 b = w[0] == "swap" ? cell((int)num(w[3]), (int)num(w[4])) : a;
			// x = -1 marks a cell that does not exist; cell() has already said so.
			if (a.x >= 0 && b.x >= 0) {
				touch(a, b);
			}
			break;
		case "key":
			KeyCode k;
			if (!Enum.TryParse(w[1], true, out k)) {
				say("no key " + w[1]);
				break;
			}
			// Down and up each get their own frame, so the scripts see the press and then the
			// release.
			Engine.KeyDown(k);
			Engine.Step();
			Engine.KeyUp(k);
			Engine.Step();
			break;
		case "pause":
		case "resume":
			Engine.ApplicationPause(w[0] == "pause");
			Engine.Step();
			break;
		case "scroll":
			Engine.Scroll(num(w[1]));
			Engine.Step();
			break;
		case "show":
			scene();
			panels();
			labels();
			buttons();
			board();
			break;
		case "scene":
			scene();
			break;
		case "panels":
			panels();
			break;
		case "labels":
			labels();
			break;
		case "buttons":
			buttons();
			break;
		case "board":
			board();
			break;
		case "pictures":
			pictures();
			break;
		case "audio":
			audio();
			break;
		case "sprites":
			sprites();
			break;
		case "camera":
			Camera cam = Camera.main;
			if (cam != null) {
				say(string.Format(CultureInfo.InvariantCulture, "camera {0:0.#} {1:0.#} size {2:0.#}", cam.transform.position.x, cam.transform.position.y, cam.orthographicSize));
			}
			break;
		case "pref":
			pref(w[1]);
			break;
		default:
			say("unknown command " + w[0] + " (help lists them)");
			break;
		}
	}

	// --- input ---

	// through NGUI's UICamera, as a finger on the object does
	static void uiEvent(GameObject go, string what)
	{
		if (what == "click") {
			// The leading "/" gives UICamera a path from the root.
			UICamera.click("/" + path(go));
		} else {
			UICamera.press("/" + path(go), what == "press");
		}
	}

	// a finger (and the mouse) down at a, moved to b over a few frames, up at b
	static void touch(Vector2 a, Vector2 b)
	{
		Engine.TouchBegin(0, a.x, a.y);
		Engine.Step();
		if (a != b) {
			// Five moves: from (0,0) to (100,0) the finger passes 20, 40, 60, 80 and 100.
			for (int i = 1; i <= 5; i++) {
				Vector2 p = Vector2.Lerp(a, b, i / 5f);
				Engine.TouchMove(0, p.x, p.y);
				Engine.Step();
			}
		}
		Engine.TouchEnd(0, b.x, b.y);
		Engine.Step();
	}

	// the screen point of a board cell, through the camera that CalControl picks with
	static Vector2 cell(int i, int j)
	{
		CalControl cal = Object.FindObjectOfType<CalControl>();
		// i indexes the first dimension of elementPos (columns) and j the second (rows).
		if (cal == null || cal.elementPos == null || i < 0 || j < 0 || i >= cal.elementPos.GetLength(0) || j >= cal.elementPos.GetLength(1)) {
			say("no board cell " + i + " " + j);
			return new Vector2(-1f, -1f);
		}
		Vector3 p = Camera.main.WorldToScreenPoint(cal.elementPos[i, j]);
		return new Vector2(p.x, p.y);
	}

	// an active object by name or by the end of its path; one that can be clicked first
	static GameObject find(string name, bool clickable)
	{
		GameObject best = null;
		foreach (GameObject go in Engine.AllObjects()) {
			// Matches the full path or its end after a "/". "levelButtonPar/3" finds
			// "Map/levelButtonPar/3", but "Par/3" does not. Inactive objects are skipped.
			if (!go.activeInHierarchy || !(path(go) == name || path(go).EndsWith("/" + name))) {
				continue;
			}
			// The first match is kept, unless a clickable one is wanted and a later match can be
			// clicked while the kept one cannot.
			if (best == null || (clickable && canClick(go) && !canClick(best))) {
				best = go;
			}
		}
		if (best == null) {
			say("no " + name + " on the screen");
		} else if (clickable && !canClick(best)) {
			say(name + " cannot be clicked now");
			return null;
		}
		return best;
	}

	// a collider that NGUI hits (a window scaled to nothing is closed) and a button that takes clicks now
	static bool canClick(GameObject go)
	{
		UIButton b = go.GetComponent<UIButton>();
		// An object without a UIButton counts when its collider is hit. A disabled UIButton does
		// not take clicks.
		return UICamera.hits(go.GetComponent<Collider>()) && (b == null || b.enabled);
	}

	static string path(GameObject go)
	{
		string p = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) {
			p = t.name + "/" + p;
		}
		return p;
	}

	// --- what the screen shows ---

	static void scene()
	{
		say("scene " + Application.loadedLevelName);
	}

	// the active components of a type, on objects not scaled to nothing (a closed window of the game)
	static IEnumerable<T> shown<T>() where T : Behaviour
	{
		foreach (GameObject go in Engine.AllObjects()) {
			Vector3 scale = go.transform.lossyScale;
			// A zero x or y scale anywhere above an object hides it, as with a popup scaled to
			// nothing.
			T c = go.activeInHierarchy && scale.x != 0f && scale.y != 0f ? go.GetComponent<T>() : null;
			if (c != null && c.enabled) {
				yield return c;
			}
		}
	}

	static void panels()
	{
		foreach (UIPanel c in shown<UIPanel>()) {
			say("panel " + c.name);
		}
	}

	static void labels()
	{
		foreach (UILabel c in shown<UILabel>()) {
			if (!string.IsNullOrEmpty(c.text) && c.alpha > 0f) {
				// Empty and fully transparent labels are left out. Line breaks become spaces so
				// that each label prints on one line.
				say("label " + c.transform.parent.name + "/" + c.name + ": " + c.text.Replace("\n", " "));
			}
		}
	}

	static void pictures()
	{
		foreach (UITexture c in shown<UITexture>()) {
			if (c.mainTexture != null && c.alpha > 0f) {
				say("picture " + c.transform.parent.name + "/" + c.name + ": " + c.mainTexture.name);
			}
		}
	}

	static void sprites()
	{
		foreach (UISprite c in shown<UISprite>()) {
			if (c.alpha > 0f) {
				say("sprite " + c.transform.parent.name + "/" + c.name + (string.IsNullOrEmpty(c.spriteName) ? "" : ": " + c.spriteName));
			}
		}
	}

	static void buttons()
	{
		foreach (UIButton c in shown<UIButton>()) {
			if (canClick(c.gameObject)) {
				say("button " + c.transform.parent.name + "/" + c.name);
			}
		}
		foreach (UIToggle c in shown<UIToggle>()) {
			if (canClick(c.gameObject)) {
				say("toggle " + c.transform.parent.name + "/" + c.name + (c.value ? " on" : " off"));
			}
		}
	}

	// the board as a grid of tiles, top row first: R O Y G C B the colours, J jewel, W crate (W2, W3 its layers), K boy or
	// girl, E earth, V virus, D door body, @ the cat and $ the end of its path, N an empty or blocked tile, . no tile; a
	// striped tile ends in - or |, a bomb in *, a jewel effect in +, a door head in #, a ticking bomb in its count, a
	// tile that bobs as the hint in !, a colour-changing tile in ~; ^ a tile held in ice, _ ice under it (= more layers).
	// Only the rows on the screen (a tall level rises as its earth is cleared). Then the walls, portals and exits, and the
	// boss when it shows
	static void board()
	{
		CalControl cal = Object.FindObjectOfType<CalControl>();
		if (cal == null || cal.elements_self == null || cal.mapObsInfo.wallInfo == null) {
			return;
		}
		MapObsInfo obs = cal.mapObsInfo;
		int m = cal.M, n = cal.N;
		// Rows below start_N are not on the screen, so the height shown is N - start_N.
		say("board " + m + "x" + (n - cal.start_N));
		StringBuilder walls = new StringBuilder(), portals = new StringBuilder();
		// The top row comes first: j runs from N-1 down to start_N.
		for (int j = n - 1; j >= cal.start_N; j--) {
			StringBuilder row = new StringBuilder("row " + j + ":");
			for (int i = 0; i < m; i++) {
				CalSelf t = cal.elements_self[i, j];
				row.Append(' ').Append(t == null ? "." : tile(t));
				row.Append(obs.elementFrozens[i, j] != null ? "^" : "");
				GameObject ice = obs.mapFrozens[i, j];
				// FROZEN2 or more shows "=", and a single layer shows "_".
				row.Append(ice == null ? "" : ice.GetComponent<ObstacleType>().frozenCount >= FrozenCountType.FROZEN2 ? "=" : "_");
				WallInfo w = obs.wallInfo[i, j];
				string at = " " + i + " " + j;
				walls.Append(w.isUpWall ? at + " up," : "").Append(w.isDownWall ? at + " down," : "").Append(w.isLeftWall ? at + " left," : "").Append(w.isRightWall ? at + " right," : "");
				// A portal prints as its source cell, then "to", then this cell.
				portals.Append(w.isOut ? " " + w.m + " " + w.n + " to" + at + "," : "");
			}
			say(row.ToString());
		}
		if (walls.Length > 0) {
			say("walls:" + walls.ToString().TrimEnd(','));
		}
		if (portals.Length > 0) {
			say("portals:" + portals.ToString().TrimEnd(','));
		}
		if (cal.pool.boy_low_indexs.Count > 0) {
			say("exits:" + string.Join(",", cal.pool.boy_low_indexs.ConvertAll(v => " " + v.x + " " + v.y)));
		}
		if (Object.FindObjectOfType<BossAction>() != null) {
			say("boss shows");
		}
	}

	static string tile(CalSelf t)
	{
		string tag = t.tag;
		Effect e = t.effect;
		// The cat's start and end are tested first; they show as @ and $ whatever their tag.
		if (t.index_map == SpecialDataInfo.GetInstance.find_index_start || t.index_map == SpecialDataInfo.GetInstance.find_index_end) {
			return t.index_map == SpecialDataInfo.GetInstance.find_index_start ? "@" : "$";
		}
		if (t.name == CalScore.GetInstance.key_earth || e == Effect.Viruses || e == Effect.PassWordDoorBody) {
			return e == Effect.Viruses ? "V" : e == Effect.PassWordDoorBody ? "D" : "E";
		}
		// The tags listed get fixed letters. Any other tag gives its first letter, e.g. "Red"
		// gives "R".
		string s = tag == "Orange" ? "O" : tag == "Cyan" ? "C" : tag == "Boy" ? "K" : tag == "WoodenCrated" ? "W" : tag == "Null" ? "N" : tag.Substring(0, 1);
		s += e == Effect.ReMoveElementH ? "-" : e == Effect.ReMoveElementV ? "|" : e == Effect.ExplodeElement ? "*" : e == Effect.RemoveOnekindElement ? "+" : "";
		s += e == Effect.WoodenCrated2 ? "2" : e == Effect.WoodenCrated3 ? "3" : e == Effect.PassWordDoor ? "#" : "";
		// A ticking bomb adds ZhaDan.tempCount to the tile, e.g. "R3".
		s += t.eff_boomG != null ? t.eff_boomG.GetComponent<ZhaDan>().tempCount.ToString() : "";
		s += t.qp != null && t.qp.animation != null && t.qp.animation.isPlaying ? "!" : "";
		return s + (t.eff_changeG != null ? "~" : "");
	}

	static void audio()
	{
		foreach (AudioSource a in shown<AudioSource>()) {
			// Only a playing source names its clip.
			say("audio " + a.name + ": " + (a.isPlaying ? a.clip.name + " playing" : "silent") + ", volume " + a.volume.ToString(CultureInfo.InvariantCulture));
		}
		say("audio UI sounds volume " + NGUITools.soundVolume.ToString(CultureInfo.InvariantCulture));
	}

	static void pref(string key)
	{
		GlobeData_UI gdu = GlobeData_UI.GetInstance;
		if (PlayerPrefs.HasKey(key)) {
			// The NaN default shows whether the key holds a float. That int or float text is then
			// the fallback for GetString when the key holds no string.
			say("pref " + key + " = " + PlayerPrefs.GetString(key, float.IsNaN(PlayerPrefs.GetFloat(key, float.NaN)) ? PlayerPrefs.GetInt(key).ToString() : PlayerPrefs.GetFloat(key).ToString(CultureInfo.InvariantCulture)));
		} else if (gdu.hasKey(key)) {
			say("pref " + key + " = " + gdu.getString(key));
		} else {
			say("pref " + key + " not set");
		}
	}
}
