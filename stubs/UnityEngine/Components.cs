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
        Material m_shared;
        [NonSerialized] bool m_instanced;

        public Material sharedMaterial { get { return m_shared; } set { m_shared = value; m_instanced = false; } }
        // The renderer's own copy of its material, made on first use as Unity does.
        public Material material
        {
            get
            {
                if (!m_instanced && m_shared != null) m_shared = new Material(m_shared) { name = m_shared.name + " (Instance)" };
                m_instanced = true;
                return m_shared;
            }
            set { m_shared = value; m_instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, whose Shader.Find gives null when no
        /// shader of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { m_name = name }; }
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
        internal Material() { }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        T Get<T>(string name, T fallback) { object v; return props.TryGetValue(name, out v) && v is T ? (T)v : fallback; }
        public void SetColor(string name, Color c) { props[name] = c; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTexture(string name, Texture t) { props[name] = t; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 o) { props[name + "_Offset"] = o; }
    }

    public class Texture : Object
    {
        internal int m_width = 2, m_height = 2;
        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_width = width; m_height = height; }
    }

    public sealed class Sprite : Object { }

    public sealed class TextAsset : Object
    {
        internal byte[] m_bytes = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
    }

    public sealed class AudioClip : Object
    {
        public float length = 1f;
    }

    // Keeps what is played; playing ends after the clip's length unless it loops.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, playOnAwake = true;
        [NonSerialized] float m_started = -1f;
        // The clips given to PlayOneShot, oldest first (the last few only).
        [NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying
        {
            get { return m_started >= 0f && clip != null && (loop || Time.realtimeSinceStartup - m_started < clip.length / Math.Max(0.01f, Math.Abs(pitch))); }
        }
        public void Play() { m_started = Time.realtimeSinceStartup; }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            // The volumeScale argument is ignored in this stub, while Unity scales the one-shot's
            // loudness by it.
            oneShots.Add(c);
            if (oneShots.Count > 16) oneShots.RemoveAt(0);
        }
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class AnimationClip : Object
    {
        internal List<KeyValuePair<string, AnimationCurve>> curves = new List<KeyValuePair<string, AnimationCurve>>();
        public WrapMode wrapMode;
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
            // Curves on any type but Transform are dropped here, unlike Unity, where SetCurve also
            // animates properties of other components.
            if (type == typeof(Transform)) curves.Add(new KeyValuePair<string, AnimationCurve>(relativePath + "|" + propertyName, curve));
        }
    }

    public sealed class AnimationState
    {
        internal Animation owner;
        public string name;
        public AnimationClip clip;
        public bool enabled;
        public float speed = 1f, time;
        public WrapMode wrapMode;
        public float length { get { return clip != null ? clip.length : 0f; } }
        internal WrapMode Mode { get { return wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip != null ? clip.wrapMode : WrapMode.Default; } }
    }

    // Plays clips: each playing state's time runs with its speed; its Transform curves are applied each frame; a clip
    // that does not loop stops at its end.
    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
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
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
        public void AddClip(AnimationClip c, string name)
        {
            AnimationState s = this[name];
            if (s == null) { s = new AnimationState { owner = this, name = name }; States.Add(s); }
            s.clip = c;
        }
        public bool isPlaying { get { return States.Exists(s => s.enabled); } }
        public bool Play() { return clip != null ? Play(clip.name) : States.Count > 0 && Play(States[0].name); }
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState o in States) if (o != s) o.enabled = false;
            if (!s.enabled) s.time = 0f;
            s.enabled = true;
            Engine.animations.Add(this);
            return true;
        }
        public AnimationState PlayQueued(string name)
        {
            if (!isPlaying) Play(name); else queue.Add(name);
            return this[name];
        }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }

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
                    string[] pathAndProperty = c.Key.Split('|');
                    Transform tr = pathAndProperty[0].Length == 0 ? transform : transform.Find(pathAndProperty[0]);
                    if (tr == null) continue;
                    string[] prop = pathAndProperty[1].Split('.');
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

    public sealed class Animator : Behaviour { }

    // Nothing is drawn, so emitting leaves nothing behind.
    public sealed class ParticleSystem : Component
    {
        public void Emit(int count) { }
    }

    public sealed class ParticleEmitter : Component
    {
        /// <summary>
        /// Emit does nothing in this stub, while Unity's ParticleEmitter.Emit spawns particles.
        /// </summary>
        public void Emit() { }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    // OnGUI runs once a frame; nothing is drawn. A button is pressed when the mouse went down and up inside it
    // (GUI rects count from the top left of the screen).
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            if (!Input.GetMouseButtonUp(0)) return false;
            Vector2 up = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y), down = new Vector2(Input.pressAt[0].x, Screen.height - Input.pressAt[0].y);
            return position.Contains(up) && position.Contains(down);
        }
    }
}
