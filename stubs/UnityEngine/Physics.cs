// Stands in for the Unity 4 engine (UnityEngine.dll): Screen, Camera projection, colliders, Physics.Raycast against their bounds, layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        internal static int m_width, m_height;
        static void Read()
        {
            if (m_width > 0) return;
            string s = Environment.GetEnvironmentVariable("GAME_SCREEN") ?? "640x960";
            string[] p = s.Split('x', 'X');
            if (p.Length != 2 || !int.TryParse(p[0], out m_width) || !int.TryParse(p[1], out m_height)) { m_width = 640; m_height = 960; }
        }
        // GAME_SCREEN: "WIDTHxHEIGHT" in pixels (default 640x960, the game is portrait).
        public static int width { get { Read(); return m_width; } }
        public static int height { get { Read(); return m_height; } }
        /// <summary>
        /// Gives a fixed 160 in this stub, unlike Unity, which reports the device's actual DPI.
        /// </summary>
        public static float dpi { get { return 160f; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
        public static bool fullScreen = true;
        public static bool showCursor = true;
        public static void SetResolution(int w, int h, bool full) { m_width = w; m_height = h; fullScreen = full; }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);
        public Rect rect = new Rect(0, 0, 1, 1);
        public bool useOcclusionCulling = true;
        float m_aspect = -1f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        /// <summary>
        /// In this stub current is always the main camera, unlike Unity, where it names the camera
        /// that is rendering at the moment and is null outside rendering.
        /// </summary>
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled); } }
        public static int allCamerasCount { get { return allCameras.Length; } }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        public float aspect { get { return m_aspect > 0f ? m_aspect : pixelWidth / pixelHeight; } set { m_aspect = value; } }
        public void ResetAspect() { m_aspect = -1f; }

        // Half the view's height and width at distance z in front of the camera.
        Vector2 HalfSize(float z)
        {
            float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 half = HalfSize(v.z);
            Vector3 local = new Vector3((v.x * 2f - 1f) * half.x, (v.y * 2f - 1f) * half.y, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 half = HalfSize(local.z);
            if (half.x == 0f || half.y == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3((local.x / half.x + 1f) * 0.5f, (local.y / half.y + 1f) * 0.5f, local.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 v)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            if (orthographic)
            {
                Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
                return new Ray(o, transform.forward);
            }
            Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which renders the camera's view to its target.
        /// </summary>
        public void Render() { }
    }

    public struct LayerMask
    {
        int m_Mask;
        /// <summary>
        /// Only the six built-in slots are known here, so any layer name set up in a project gives
        /// -1 from NameToLayer in this stub, unlike Unity, which resolves the project's named
        /// layers.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
        public static int NameToLayer(string layerName) { return layerName == "" ? -1 : Array.IndexOf(names, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point, m_Normal;
        internal float m_Distance;
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray, out h, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, DefaultRaycastLayers); }
        // The nearest enabled collider of an active object on the mask whose bounds the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }
        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d;
                // The stub tests each collider's world bounds rather than its shape, and sets the
                // normal to the reversed ray direction, unlike Unity, which tests the actual
                // collider shape and returns the surface normal at the hit point.
                if (c.Intersect(ray, out d) && d <= distance)
                    hits.Add(new RaycastHit { m_Collider = c, m_Distance = d, m_Point = ray.GetPoint(d), m_Normal = -ray.direction });
            }
            hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
            return hits.ToArray();
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        // The world box of the local box given by center and size.
        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Vector3 e = size * 0.5f;
            Bounds b = new Bounds(transform.TransformPoint(center - e), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
            return b;
        }
        public virtual Bounds bounds { get { return WorldBox(Vector3.zero, Vector3.one); } }
        internal virtual bool Intersect(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance); }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            float d;
            bool hit = Intersect(ray, out d) && d <= distance;
            hitInfo = hit ? new RaycastHit { m_Collider = this, m_Distance = d, m_Point = ray.GetPoint(d), m_Normal = -ray.direction } : new RaycastHit();
            return hit;
        }
        public Vector3 ClosestPointOnBounds(Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return WorldBox(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }
        public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r)); } }
        internal override bool Intersect(Ray ray, out float distance)
        {
            Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            distance = 0f;
            if (disc < 0f) return false;
            float s = Mathf.Sqrt(disc), t = -b - s;
            if (t < 0f) t = -b + s;
            if (t < 0f) return false;
            // A ray that starts inside the sphere counts as a hit at distance 0 in this stub,
            // unlike Unity, where a raycast does not detect a collider that contains its origin.
            distance = q <= 0f ? 0f : t;
            return true;
        }
    }

    // Without meshes, a mesh collider covers the unit box of its object.
    public class MeshCollider : Collider
    {
        public bool convex;
    }

    // Moves by its velocity each frame (forces, gravity and drag change it); there are no collisions.
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic, freezeRotation;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float dt = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
            float m = mode == ForceMode.Force || mode == ForceMode.Impulse ? mass : 1f;
            velocity += force * (dt / m);
        }
        /// <summary>
        /// Divides by mass alone in this stub, unlike Unity, which applies torque through the
        /// body's inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque) { angularVelocity += torque * (Time.fixedDeltaTime / mass); }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        /// <summary>
        /// WakeUp does nothing here, and IsSleeping only checks for zero velocity, unlike Unity,
        /// which keeps a separate sleep state that the physics engine updates.
        /// </summary>
        public void WakeUp() { }
        public bool IsSleeping() { return velocity == Vector3.zero; }
        // The world position after dt.
        internal Vector3 Advance(float dt)
        {
            if (isKinematic) return transform.position;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            return transform.position + velocity * dt;
        }
    }
}
