// Stands in for the Unity 4 engine (UnityEngine.dll): the frame loop, life cycle calls, messages, cloning and scene loading,
// driven by the host (the player or a test) through the static class Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static float m_time, m_delta, m_unscaled, m_real;
        internal static int m_frame;
        static float m_scale = 1f;
        public static float time { get { return m_time; } }
        public static float deltaTime { get { return m_delta; } }
        public static float unscaledDeltaTime { get { return m_unscaled; } }
        public static float realtimeSinceStartup { get { return m_real; } }
        public static int frameCount { get { return m_frame; } }
        public static float timeScale { get { return m_scale; } set { m_scale = Math.Max(0f, value); } }
        public static float fixedDeltaTime = 0.02f;
        internal static void Reset() { m_time = m_delta = m_unscaled = m_real = 0f; m_frame = 0; m_scale = 1f; }
    }

    // The host side of the engine: the player and the tests register scenes, step frames and feed input here.
    public static class Engine
    {
        // Seconds a frame lasts (unscaled).
        public static float frameTime = 1f / 30f;
        // Whether Debug.Log and the like print to the console.
        public static bool log = true;
        // Set by Application.Quit.
        public static bool quitting;
        // Exceptions thrown by scripts (logged, and the frame goes on, as in Unity).
        public static List<Exception> exceptions = new List<Exception>();

        internal static List<GameObject> all = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static HashSet<Animation> animations = new HashSet<Animation>();
        internal static List<Rigidbody> bodies = new List<Rigidbody>();
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int pendingLevel = -1;
        internal static AsyncOperation pendingOp;
        // The frame an async load was asked in (a request between frames belongs to the next one): the load waits
        // until that frame is over, so the old scene (and a loading screen) shows in it; 0 for LoadLevel.
        internal static int pendingFrame;
        internal static bool building;
        internal static int phase;   // 0 between frames, 1 from Update to LateUpdate, 2 end of frame

        internal class Invocation { public MonoBehaviour owner; public string name; public float due, rate; }

        // Registers a scene; its build index is the order of registration.
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // Live GameObjects, in creation order.
        public static GameObject[] AllObjects() { return all.FindAll(g => !g.destroyed).ToArray(); }

        // Destroys everything and clears scenes, time, input, pending loads and invokes; PlayerPrefs are read again from the file.
        public static void Reset()
        {
            foreach (GameObject go in AllObjects()) if (go.transform.parent == null) DestroyNow(go);
            all.Clear(); scripts.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); scenes.Clear(); animations.Clear(); bodies.Clear();
            exceptions.Clear();
            pendingLevel = -1; pendingOp = null; building = false; phase = 0; quitting = false;
            Application.m_loadedLevel = -1; Application.m_loadedLevelName = "";
            Application.ReadSettings();
            Screen.m_width = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Load();
        }

        // Runs frames for the given (unscaled) seconds.
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / frameTime));
            for (int i = 0; i < n && !quitting; i++) Step();
        }

        // One frame: Start for new scripts, Update, rigidbodies, coroutines, Invokes, LateUpdate, OnGUI, end-of-frame coroutines, destroys, scene load.
        public static void Step()
        {
            if (pendingLevel >= 0 && Time.m_frame >= pendingFrame) LoadPending();
            Time.m_frame++;
            Time.m_unscaled = frameTime;
            // realtimeSinceStartup advances by the simulated frameTime, not by wall-clock time as
            // in Unity.
            Time.m_real += frameTime;
            Time.m_delta = frameTime * Time.timeScale;
            Time.m_time += Time.m_delta;
            phase = 1;
            MonoBehaviour[] now = scripts.ToArray();
            StartNew();
            // FixedUpdate runs exactly once per frame here, just before Update, and shares the
            // frame's Time values. Unity instead calls it on its own fixed timestep
            // (fixedDeltaTime), zero or more times per frame, with Time.deltaTime reading
            // fixedDeltaTime inside it.
            foreach (MonoBehaviour mb in now) if (Live(mb) && mb.started) { Call(mb, "FixedUpdate"); Call(mb, "Update"); }
            // Bodies move once per frame, after Update, by the scaled frame time. Unity steps
            // physics in its fixed-timestep loop, before Update.
            StepBodies();
            RunCoroutines(false);
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                if (Time.time < inv.due || !invokes.Contains(inv)) continue;
                if (inv.rate > 0f) inv.due += inv.rate; else invokes.Remove(inv);
                if (!Call(inv.owner, inv.name)) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
            }
            foreach (Animation a in new List<Animation>(animations)) if (!a.Advance(Time.deltaTime)) animations.Remove(a);
            foreach (MonoBehaviour mb in now) if (Live(mb) && mb.started) Call(mb, "LateUpdate");
            // OnGUI is called once per frame here. Unity calls it once for each GUI event it
            // processes, such as layout, repaint and input, so usually several times a frame.
            foreach (MonoBehaviour mb in now) if (Live(mb) && mb.started) Call(mb, "OnGUI");
            phase = 2;
            RunCoroutines(true);
            List<KeyValuePair<Object, float>> due = destroyQueue.FindAll(d => d.Value <= Time.time);
            destroyQueue.RemoveAll(d => d.Value <= Time.time);
            foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
            scripts.RemoveAll(s => s.destroyed);
            coroutines.RemoveAll(c => c.done);
            all.RemoveAll(g => g.destroyed);
            Input.EndFrame();
            phase = 0;
            if (pendingLevel >= 0 && Time.m_frame > pendingFrame) LoadPending();
        }

        // Start for the scripts not started yet, as a frame runs it before its Updates (and NGUI's input)
        public static void StartNew()
        {
            foreach (MonoBehaviour mb in scripts.ToArray())
                if (Live(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
        }

        // Bodies move in world space, each by its own velocity (a parent's move does not carry a body along).
        static void StepBodies()
        {
            bodies.RemoveAll(b => b.destroyed);
            List<Rigidbody> live = bodies.FindAll(b => b.gameObject.activeInHierarchy);
            Vector3[] to = live.ConvertAll(b => b.Advance(Time.deltaTime)).ToArray();
            for (int depth = 0, done = 0; done < live.Count; depth++)
                for (int i = 0; i < live.Count; i++)
                {
                    int d = 0;
                    for (Transform t = live[i].transform.parent; t != null; t = t.parent) d++;
                    if (d == depth) { live[i].transform.position = to[i]; done++; }
                }
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.m_enabled && mb.m_gameObject.activeInHierarchy; }

        static void RunCoroutines(bool endPhase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner == null || !c.owner.m_gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.Ready(endPhase)) c.Step();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        // --- input, as the device reports it: Down/Up states last the next frame only ---
        public static void MouseMove(float x, float y) { Input.m_mouse = new Vector3(x, y, 0f); }
        public static void MouseDown(int button, float x, float y) { MouseMove(x, y); Input.held[button] = true; Input.down[button] = true; Input.pressAt[button] = Input.m_mouse; }
        public static void MouseUp(int button, float x, float y) { MouseMove(x, y); Input.held[button] = false; Input.up[button] = true; }
        public static void Scroll(float delta) { Input.m_scroll = delta; }
        public static void KeyDown(KeyCode key) { Input.keysHeld.Add(key); Input.keysDown.Add(key); }
        public static void KeyUp(KeyCode key) { Input.keysHeld.Remove(key); }
        // Touches; finger 0 also moves the mouse and its button 0, as Unity does on a device.
        public static void TouchBegin(int fingerId, float x, float y) { Input.SetTouch(fingerId, new Vector2(x, y), TouchPhase.Began); if (fingerId == 0) MouseDown(0, x, y); }
        public static void TouchMove(int fingerId, float x, float y) { Input.SetTouch(fingerId, new Vector2(x, y), TouchPhase.Moved); if (fingerId == 0) MouseMove(x, y); }
        public static void TouchEnd(int fingerId, float x, float y) { Input.SetTouch(fingerId, new Vector2(x, y), TouchPhase.Ended); if (fingerId == 0) MouseUp(0, x, y); }

        // --- finding and calling script methods by name, as Unity does (any access, any declaring class) ---
        // [0] for calls without an argument, [1] with one
        static Dictionary<Type, Dictionary<string, MethodInfo>>[] methods = { new Dictionary<Type, Dictionary<string, MethodInfo>>(), new Dictionary<Type, Dictionary<string, MethodInfo>>() };

        // Of overloads, the one that takes the argument given (one) or none is preferred.
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            Dictionary<string, MethodInfo> known;
            if (!methods[hasArg ? 1 : 0].TryGetValue(type, out known)) methods[hasArg ? 1 : 0][type] = known = new Dictionary<string, MethodInfo>();
            MethodInfo m, other = null;
            if (known.TryGetValue(name, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
                    {
                        if (mi.GetParameters().Length == (hasArg ? 1 : 0)) { m = mi; break; }
                        if (other == null) other = mi;
                    }
            known[name] = m = m ?? other;
            return m;
        }

        // Calls a method of a script by name; an IEnumerator method runs as a coroutine. False when there is no such method.
        internal static bool Call(MonoBehaviour mb, string name) { return Call(mb, name, null, false); }
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, hasArg);
            if (m == null) return false;
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                if (!hasArg && !m.GetParameters()[0].IsOptional)
                {
                    Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name + " with no parameters but the function requires 1.");
                    return true;
                }
                args = new object[] { hasArg ? arg : Type.Missing };
            }
            try
            {
                object r = m.Invoke(mb, args);
                if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        // SendMessage to every script of an active object; true when one had the method.
        internal static bool Send(GameObject go, string name, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return false;
            bool got = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed) got |= Call(mb, name, arg, arg != null);
            }
            return got;
        }

        // --- life cycle ---
        internal static void Added(Component c)
        {
            if (c is Rigidbody) bodies.Add((Rigidbody)c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            scripts.Add(mb);
            if (!building && c.m_gameObject.activeInHierarchy) mb.DoAwake();
        }

        // What Unity starts by itself when an object becomes active: Animation.playAutomatically, AudioSource.playOnAwake.
        static void AutoPlay(Component c)
        {
            Animation a = c as Animation;
            if (a != null && a.playAutomatically && a.clip != null && a.enabled) a.Play();
            AudioSource s = c as AudioSource;
            if (s != null && s.playOnAwake && s.clip != null && s.enabled) s.Play();
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (active && !building && mb == null) AutoPlay(c);
                if (mb == null || mb.destroyed) continue;
                if (active)
                {
                    if (building) continue;
                    if (!mb.awoken) mb.DoAwake();
                    else if (mb.m_enabled) mb.DoEnable();
                }
                else
                {
                    mb.DoDisable();
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.m_active) ActivationChanged(t.gameObject, active);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                if (go.transform.m_parent != null) go.transform.m_parent.children.Remove(go.transform);
                go.transform.m_parent = null;
                go.transform.destroyed = true;
                go.destroyed = true;
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null)
            {
                mb.DoDisable();
                if (mb.awoken) Call(mb, "OnDestroy");
                invokes.RemoveAll(i => i.owner == mb);
                foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
            }
            if (comp != null) comp.m_gameObject.components.Remove(comp);
            obj.destroyed = true;
        }

        // --- scene loading ---
        internal static void RequestLoad(int index, AsyncOperation op)
        {
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            pendingLevel = index;
            pendingOp = op;
            pendingFrame = op != null ? Time.m_frame + (phase == 0 ? 1 : 0) : 0;
        }

        static void LoadPending()
        {
            int index = pendingLevel;
            AsyncOperation op = pendingOp;
            pendingLevel = -1; pendingOp = null;
            bool first = Application.m_loadedLevel < 0;
            foreach (GameObject go in AllObjects()) if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
            all.RemoveAll(g => g.destroyed);
            scripts.RemoveAll(s => s.destroyed);
            Application.m_loadedLevel = index;
            Application.m_loadedLevelName = scenes[index].Key;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject go in AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is MonoBehaviour) ((MonoBehaviour)c).DoAwake();
                        else AutoPlay(c);
                    }
            // not for the first scene of a run, as in Unity
            foreach (MonoBehaviour mb in scripts.ToArray())
                if (!first && !mb.destroyed && mb.m_gameObject.activeInHierarchy) Call(mb, "OnLevelWasLoaded", index, true);
            if (op != null) op.m_done = true;
        }

        // Sends OnApplicationPause(paused) to every live script, as the device does when the game goes to the background.
        public static void ApplicationPause(bool paused) { SendAll("OnApplicationPause", paused, true); }
        // Sends OnApplicationQuit to every live script.
        public static void ApplicationQuit() { SendAll("OnApplicationQuit", null, false); }
        static void SendAll(string name, object arg, bool hasArg)
        {
            foreach (MonoBehaviour mb in scripts.ToArray())
                if (!mb.destroyed && mb.m_gameObject.activeInHierarchy) Call(mb, name, arg, hasArg);
        }

        // --- Instantiate: clones a hierarchy with its components and serialized fields ---
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (original is Material) return new Material((Material)original) { name = original.m_name + "(Clone)" };
            if (srcGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(), true);
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            bool wasBuilding = building;
            building = true;
            GameObject clone;
            try { clone = CloneTree(srcGo, null, map); }
            finally { building = wasBuilding; }
            foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
                if (p.Key is Component) CopyFields(p.Key, p.Value, map, p.Key.GetType().Assembly == typeof(Engine).Assembly);
            clone.m_name = srcGo.m_name + "(Clone)";
            Transform ct = clone.transform;
            ct.m_localPosition = position.HasValue ? position.Value : srcGo.transform.position;
            ct.m_localRotation = rotation.HasValue ? rotation.Value : srcGo.transform.rotation;
            ct.m_localScale = srcGo.transform.localScale;
            clone.dontDestroy = false;
            if (!building && clone.activeInHierarchy) AwakeTree(clone);
            return original is GameObject ? (Object)clone : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.m_name);
            go.m_active = src.m_active;
            go.tag = src.tag;
            go.layer = src.layer;
            go.transform.m_parent = parent;
            if (parent != null) parent.children.Add(go.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddRaw(c.GetType());
            foreach (Transform t in src.transform.children) CloneTree(t.gameObject, go.transform, map);
            return go;
        }

        static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) ((MonoBehaviour)c).DoAwake(); else AutoPlay(c);
            foreach (Transform t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
        }

        static readonly HashSet<string> bookkeeping = new HashSet<string> { "id", "destroyed", "m_gameObject", "awoken", "started", "onEnabled", "m_parent", "children" };

        // Copies the fields Unity serializes (all fields of engine components) from src to dst, pointing references into the clone.
        static void CopyFields(object src, object dst, Dictionary<object, object> map, bool allFields)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineField = f.DeclaringType.Assembly == typeof(Engine).Assembly;
                    if (f.IsNotSerialized) continue;
                    if (engineField ? bookkeeping.Contains(f.Name) || f.Name == "m_name" && src is Component : !Serialized(f)) continue;
                    if (!engineField && !allFields && !Serializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(Engine).Assembly) return true;
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
                return b;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList a = (IList)v, b = (IList)Activator.CreateInstance(t);
                foreach (object o in a) b.Add(CopyValue(o, map));
                return b;
            }
            if (t.Assembly == typeof(Engine).Assembly && !t.IsValueType) return v;
            if (!Serializable(t)) return v;
            object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
            if (t.IsValueType && t.Assembly == typeof(Engine).Assembly) return v;
            CopyFields(v, copy, map, false);
            return copy;
        }
    }
}
