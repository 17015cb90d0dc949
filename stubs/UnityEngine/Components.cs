// Stands in for the Unity 4 engine (UnityEngine.dll): renderers, materials, textures, audio, animation, particles, text.
// Nothing is drawn or heard: these keep their state (what is set, what is playing).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows, receiveShadows;
        public int sortingOrder, sortingLayerID;
        public string sortingLayerName = "Default";
        internal Material[] m_shared = new Material[0];
        [NonSerialized] bool m_instanced;

        public Material sharedMaterial
        {
            get { return m_shared.Length > 0 ? m_shared[0] : null; }
            set { if (m_shared.Length == 0) m_shared = new Material[1]; m_shared[0] = value; m_instanced = false; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_shared.Clone(); } set { m_shared = (Material[])value.Clone(); m_instanced = false; } }
        // The renderer's own copy of its material, made on first use as Unity does.
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { sharedMaterial = value; m_instanced = true; }
        }
        public Material[] materials { get { Instance(); return sharedMaterials; } set { sharedMaterials = value; m_instanced = true; } }
        void Instance()
        {
            if (m_instanced) return;
            for (int i = 0; i < m_shared.Length; i++)
                if (m_shared[i] != null) m_shared[i] = new Material(m_shared[i]) { name = m_shared[i].name + " (Instance)" };
            m_instanced = true;
        }
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public override Bounds bounds
        {
            get { Vector2 s = sprite != null ? sprite.rect.size / sprite.pixelsPerUnit : Vector2.zero; return new Bounds(transform.position, Vector3.Scale(s, transform.lossyScale)); }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        internal Vector3[] positions = new Vector3[2];
        internal float startWidth = 1f, endWidth = 1f;
        internal Color startColor = Color.white, endColor = Color.white;
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { m_name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = 2000;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            m_name = source.m_name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            props = new Dictionary<string, object>(source.props);
        }
        public Material(string contents) { shader = Shader.Find(contents); }
        internal Material() { }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return props.ContainsKey("_MainTex_ST") ? (Vector2)props["_MainTex_ST"] : Vector2.one; } set { props["_MainTex_ST"] = value; } }

        T Get<T>(string name, T fallback) { object v; return props.TryGetValue(name, out v) && v is T ? (T)v : fallback; }
        public bool HasProperty(string name) { return props.ContainsKey(name) || name == "_Color" || name == "_MainTex"; }
        public void SetColor(string name, Color c) { props[name] = c; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetFloat(string name, float f) { props[name] = f; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetInt(string name, int i) { props[name] = (float)i; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetVector(string name, Vector4 v) { props[name] = v; }
        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
        public void SetTexture(string name, Texture t) { props[name] = t; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 o) { props[name + "_Offset"] = o; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_Offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 s) { props[name + "_ST"] = s; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST", Vector2.one); }
        public void CopyPropertiesFromMaterial(Material m) { foreach (KeyValuePair<string, object> p in m.props) props[p.Key] = p.Value; }
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        internal int m_width = 2, m_height = 2;
        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode;
        public int anisoLevel = 1;
    }

    public sealed class Texture2D : Texture
    {
        public TextureFormat format = TextureFormat.ARGB32;
        public Texture2D(int width, int height) { m_width = width; m_height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
        public void Apply() { }
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public float pixelsPerUnit = 100f;
        public Bounds bounds { get { return new Bounds(Vector3.zero, rect.size / pixelsPerUnit); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, m_name = texture != null ? texture.name : "" };
        }
    }

    public class Font : Object
    {
        public Material material;
    }

    public sealed class TextAsset : Object
    {
        internal byte[] m_bytes = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return m_bytes; } }
        public override string ToString() { return text; }
    }

    public sealed class AudioClip : Object
    {
        public float length = 1f;
        public int samples = 44100, channels = 1, frequency = 44100;
        public bool isReadyToPlay { get { return true; } }
    }

    // Keeps what is played; playing ends after the clip's length unless it loops.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, panLevel = 1f, minDistance = 1f, maxDistance = 500f;
        public bool mute, loop, playOnAwake = true, ignoreListenerVolume, ignoreListenerPause, bypassEffects;
        public int priority = 128;
        [NonSerialized] float m_started = -1f;
        // The clips given to PlayOneShot, oldest first (the last few only).
        [NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying
        {
            get { return m_started >= 0f && clip != null && (loop || Time.realtimeSinceStartup - m_started < clip.length / Math.Max(0.01f, Math.Abs(pitch))); }
        }
        public float time { get { return isPlaying ? (Time.realtimeSinceStartup - m_started) % clip.length : 0f; } set { m_started = Time.realtimeSinceStartup - value; } }
        public void Play() { m_started = Time.realtimeSinceStartup; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { m_started = Time.realtimeSinceStartup + delay; }
        public void Stop() { m_started = -1f; }
        public void Pause() { m_started = -1f; }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            oneShots.Add(c);
            if (oneShots.Count > 16) oneShots.RemoveAt(0);
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public sealed class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f, range = 10f;
    }

    public sealed class AnimationClip : Object
    {
        internal List<KeyValuePair<string, AnimationCurve>> curves = new List<KeyValuePair<string, AnimationCurve>>();
        public WrapMode wrapMode;
        public float frameRate = 60f;
        float m_length = -1f;
        public float length
        {
            get
            {
                if (m_length >= 0f) return m_length;
                float l = 0f;
                foreach (KeyValuePair<string, AnimationCurve> c in curves) if (c.Value.length > 0) l = Math.Max(l, c.Value[c.Value.length - 1].time);
                return l;
            }
            set { m_length = value; }
        }
        // Curves on a Transform's localPosition/localScale/localEulerAngles(.x/.y/.z) of the object itself or a child path.
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            if (type == typeof(Transform)) curves.Add(new KeyValuePair<string, AnimationCurve>(relativePath + "|" + propertyName, curve));
        }
        public void ClearCurves() { curves.Clear(); }
    }

    public sealed class AnimationState
    {
        internal Animation owner;
        public string name;
        public AnimationClip clip;
        public bool enabled;
        public float speed = 1f, weight = 1f, time;
        public WrapMode wrapMode;
        public int layer;
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
        internal WrapMode Mode { get { return wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip != null ? clip.wrapMode : WrapMode.Default; } }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    // Plays clips: each playing state's time runs with its speed; its Transform curves are applied each frame; a clip
    // that does not loop stops at its end.
    public sealed class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true, animatePhysics;
        public WrapMode wrapMode;
        [NonSerialized] List<AnimationState> states;
        [NonSerialized] List<string> queue = new List<string>();

        List<AnimationState> States
        {
            get
            {
                if (states == null)
                {
                    states = new List<AnimationState>();
                    if (clip != null) AddClip(clip, clip.name);
                }
                return states;
            }
        }
        public AnimationState this[string name] { get { return States.Find(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }
        public int GetClipCount() { return States.Count; }
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
        public void AddClip(AnimationClip c, string name)
        {
            AnimationState s = this[name];
            if (s == null) { s = new AnimationState { owner = this, name = name }; States.Add(s); }
            s.clip = c;
        }
        public void RemoveClip(string name) { States.RemoveAll(s => s.name == name); }
        public bool isPlaying { get { return States.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
        public bool Play() { return clip != null ? Play(clip.name) : States.Count > 0 && Play(States[0].name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(string name, PlayMode mode)
        {
            AnimationState s = this[name];
            if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState o in States) if (o != s) o.enabled = false;
            if (!s.enabled) s.time = 0f;
            s.enabled = true;
            Engine.animations.Add(this);
            return true;
        }
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
        public void Blend(string name) { Play(name); }
        public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
        public AnimationState PlayQueued(string name, QueueMode mode)
        {
            if (mode == QueueMode.PlayNow || !isPlaying) Play(name); else queue.Add(name);
            return this[name];
        }
        public void Stop() { foreach (AnimationState s in States) { s.enabled = false; s.time = 0f; } queue.Clear(); }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
        public void Rewind() { foreach (AnimationState s in States) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
        public void Sample() { Apply(); }

        // Advances the playing states by dt and applies their curves; false when nothing plays any more.
        internal bool Advance(float dt)
        {
            if (destroyed) return false;
            if (!enabled || !gameObject.activeInHierarchy) return isPlaying;
            foreach (AnimationState s in States.ToArray())
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                WrapMode m = s.Mode;
                if (s.time >= s.length && m != WrapMode.Loop && m != WrapMode.PingPong)
                {
                    if (m != WrapMode.ClampForever) { s.time = s.length; Apply(); s.enabled = false; s.time = 0f; }
                    if (queue.Count > 0) { string next = queue[0]; queue.RemoveAt(0); Play(next); }
                }
            }
            Apply();
            return isPlaying;
        }

        void Apply()
        {
            foreach (AnimationState s in States)
            {
                if (!s.enabled || s.clip == null) continue;
                float len = s.length, t = s.time;
                if (len > 0f) t = s.Mode == WrapMode.Loop ? Mathf.Repeat(t, len) : s.Mode == WrapMode.PingPong ? Mathf.PingPong(t, len) : Mathf.Min(t, len);
                foreach (KeyValuePair<string, AnimationCurve> c in s.clip.curves)
                {
                    string[] pp = c.Key.Split('|');
                    Transform tr = pp[0].Length == 0 ? transform : transform.Find(pp[0]);
                    if (tr == null) continue;
                    string[] prop = pp[1].Split('.');
                    int axis = prop.Length > 1 ? "xyz".IndexOf(prop[1][0]) : -1;
                    if (axis < 0) continue;
                    float v = c.Value.Evaluate(t);
                    if (prop[0] == "localPosition" || prop[0] == "m_LocalPosition") { Vector3 p = tr.localPosition; p[axis] = v; tr.localPosition = p; }
                    else if (prop[0] == "localScale" || prop[0] == "m_LocalScale") { Vector3 p = tr.localScale; p[axis] = v; tr.localScale = p; }
                    else if (prop[0] == "localEulerAngles") { Vector3 p = tr.localEulerAngles; p[axis] = v; tr.localEulerAngles = p; }
                }
            }
        }
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        public bool applyRootMotion;
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool v) { parameters[name] = v; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetFloat(string name, float v) { parameters[name] = v; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetInteger(string name, int v) { parameters[name] = v; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void Play(string stateName) { parameters["state"] = stateName; }
        public void Play(string stateName, int layer) { Play(stateName); }
    }

    public sealed class ParticleSystem : Component
    {
        [NonSerialized] float m_started = -1f;
        [NonSerialized] int m_count;
        public float duration = 5f, startDelay, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation, gravityModifier, playbackSpeed = 1f, emissionRate = 10f;
        public Color startColor = Color.white;
        public bool loop = true, playOnAwake = true, enableEmission = true;
        public int maxParticles = 1000;
        public bool isPlaying { get { return m_started >= 0f && (loop || Time.time - m_started < duration); } }
        public bool isStopped { get { return !isPlaying; } }
        public bool isPaused { get { return false; } }
        public float time { get { return isPlaying ? Time.time - m_started : 0f; } set { m_started = Time.time - value; } }
        public int particleCount { get { return m_count; } }
        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            m_started = Time.time;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false);
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            m_started = -1f;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false);
        }
        public void Pause() { m_started = -1f; }
        public void Clear() { m_count = 0; }
        public void Emit(int count) { m_count += count; }
        public void Simulate(float t) { m_started = Time.time - t; }
        public bool IsAlive() { return isPlaying; }
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit = true, enabled = true, useWorldSpace = true;
        public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f;
        public Vector3 worldVelocity, localVelocity;
        int m_count;
        public int particleCount { get { return m_count; } }
        public void Emit() { m_count += (int)((minEmission + maxEmission) / 2f); }
        public void Emit(int count) { m_count += count; }
        public void ClearParticles() { m_count = 0; }
    }

    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public Font font;
        public int fontSize;
        public float characterSize = 1f, lineSpacing = 1f;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public FontStyle fontStyle;
    }

    public class GUIElement : Behaviour
    {
    }

    public sealed class GUIText : GUIElement
    {
        public string text = "";
        public Color color = Color.white;
        public Material material;
        public Font font;
        public int fontSize;
        public Vector2 pixelOffset;
        public TextAnchor anchor;
        public TextAlignment alignment;
    }

    public sealed class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    // OnGUI runs once a frame; nothing is drawn. A button is pressed when the mouse went down and up inside it
    // (GUI rects count from the top left of the screen).
    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static bool enabled = true;
        public static bool Button(Rect position, string text)
        {
            if (!enabled || !Input.GetMouseButtonUp(0)) return false;
            Vector2 up = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y), down = new Vector2(Input.pressAt[0].x, Screen.height - Input.pressAt[0].y);
            return position.Contains(up) && position.Contains(down);
        }
        public static bool Button(Rect position, Texture image) { return Button(position, ""); }
        public static void Label(Rect position, string text) { }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }
}
