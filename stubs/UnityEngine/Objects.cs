// Stands in for the Unity 4 engine (UnityEngine.dll): Object, GameObject, Component, Transform, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        static int nextId;
        internal int id = --nextId;
        internal bool destroyed;
        internal string m_name = "";

        public string name
        {
            get { Component c = this as Component; return c != null ? (c.m_gameObject != null ? c.m_gameObject.m_name : "") : m_name; }
            set { Component c = this as Component; if (c != null) { if (c.m_gameObject != null) c.m_gameObject.m_name = value; } else m_name = value; }
        }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { Object other = o as Object; return (o == null || other != (object)null) && this == other; }
        public override int GetHashCode() { return id; }

        public static bool operator ==(Object x, Object y)
        {
            if ((object)x == null) return (object)y == null || y.destroyed;
            if ((object)y == null) return x.destroyed;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.destroyed) return;
            Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

        public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
        // Objects of active GameObjects only, as Unity finds them.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            for (int i = 0; i < Engine.all.Count; i++)
            {
                GameObject go = Engine.all[i];
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform m_transform;
        internal bool m_active = true;
        internal bool dontDestroy;
        string m_tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            m_name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            this.components.Add(m_transform);
            Engine.all.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted here as a tag and null becomes "Untagged", unlike Unity, which
        /// throws when the tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
        public bool CompareTag(string t) { return m_tag == t; }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { for (Transform t = m_transform; t != null; t = t.m_parent) if (!t.m_gameObject.m_active) return false; return true; }
        }
        public void SetActive(bool value)
        {
            if (m_active == value || destroyed) return;
            bool was = activeInHierarchy;
            m_active = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActivationChanged(this, now);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            return AddRaw(type);
        }
        internal Component AddRaw(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type)
        {
            List<Component> l = new List<Component>();
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) l.Add(c);
            return l.ToArray();
        }
        public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform t in m_transform.children)
            {
                c = t.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> l = new List<Component>();
            CollectInChildren(type, includeInactive, l);
            return l.ToArray();
        }
        void CollectInChildren(Type type, bool includeInactive, List<Component> l)
        {
            if (!includeInactive && !activeInHierarchy) return;
            l.AddRange(GetComponents(type));
            foreach (Transform t in m_transform.children) t.gameObject.CollectInChildren(type, includeInactive, l);
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            for (int i = 0; i < Engine.all.Count; i++)
            {
                GameObject go = Engine.all[i];
                if (!go.destroyed && go.m_transform.MatchesPath(parts, rooted) && go.activeInHierarchy) return go;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object carries simply gives an empty array in this stub, unlike Unity,
            // which throws when the tag is not defined in the project's tag list.
            return Engine.all.FindAll(go => !go.destroyed && go.m_tag == tag && go.activeInHierarchy).ToArray();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.m_transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public bool CompareTag(string t) { return m_gameObject.CompareTag(t); }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.GetComponentsInChildren<T>(false); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }

        public Renderer renderer { get { return m_gameObject.renderer; } }
        public Collider collider { get { return m_gameObject.collider; } }
        public AudioSource audio { get { return m_gameObject.audio; } }
        public Camera camera { get { return m_gameObject.camera; } }
        public Animation animation { get { return m_gameObject.animation; } }
        public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
        public ParticleEmitter particleEmitter { get { return m_gameObject.particleEmitter; } }
    }

    public class Transform : Component
    {
        internal Vector3 m_localPosition, m_localScale = Vector3.one;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Transform m_parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// The parent chain's scales are multiplied component by component, and rotation is
        /// ignored. Unity derives lossyScale from the world matrix, so the two differ when a
        /// rotated parent is scaled unevenly.
        /// </summary>
        public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? q : m_parent.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            q = Quaternion.Inverse(m_localRotation) * (q - m_localPosition);
            return new Vector3(Div(q.x, m_localScale.x), Div(q.y, m_localScale.y), Div(q.z, m_localScale.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        // Turns about the axis in its own space.
        public void Rotate(Vector3 axis, float angle) { m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }

        // A new parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (value == m_parent) return;
                for (Transform t = value; t != null; t = t.m_parent) if (t == this) return;
                Vector3 wp = position, ws = lossyScale;
                Quaternion wr = rotation;
                bool was = m_gameObject.activeInHierarchy;
                if (m_parent != null) m_parent.children.Remove(this);
                m_parent = (object)value == null || value.destroyed ? null : value;
                if (m_parent != null) m_parent.children.Add(this);
                rotation = wr;
                position = wp;
                Vector3 ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                bool now = m_gameObject.activeInHierarchy;
                if (was != now) Engine.ActivationChanged(m_gameObject, now);
            }
        }
        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // A child by name or by a path "a/b/c" below this transform (inactive ones too).
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children) if (c.m_gameObject.m_name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        internal bool MatchesPath(string[] parts, bool rooted)
        {
            Transform t = this;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.m_gameObject.m_name != parts[i]) return false;
                t = t.m_parent;
            }
            return !rooted || t == null;
        }
    }
}
