// Stand-in for the Unity engine's API: built-in components and assets (camera, colliders, raycasts, renderers,
// materials, textures, text assets, audio, GUIText). Plain state: no rendering, no sound.
using System.IO;
using System.Text;

namespace UnityEngine
{
    // Orthographic, rotation ignored: the screen maps onto a rectangle centred on the camera,
    // half-height orthographicSize, half-width orthographicSize * width / height.
    public class Camera : Behaviour
    {
        public float orthographicSize = Engine.ScreenHeight / 2f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (var g in Engine.objects)
                {
                    if (g.destroyed || g.tag != "MainCamera" || !g.activeInHierarchy) continue;
                    var c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3(((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var s = WorldToScreenPoint(w);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            var w = ScreenToWorldPoint(p);
            return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray) { RaycastHit hit; return Raycast(ray, out hit); }

        // The nearest enabled BoxCollider of an active object whose world box the ray crosses (origin outside it).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (var g in Engine.objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (var c in g.components)
                {
                    var box = c as BoxCollider;
                    float d;
                    if (box == null || !box.enabled || !Cross(ray, box.bounds, out d) || d >= best) continue;
                    best = d;
                    hitInfo = new RaycastHit { collider = box, distance = d, point = ray.origin + ray.direction * d };
                }
            }
            return (object)hitInfo.collider != null;
        }

        static bool Cross(Ray r, Bounds b, out float dist)
        {
            double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
            Vector3 lo = b.min, hi = b.max;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
            dist = 0;
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(d[i]) < 1e-9)
                {
                    if (o[i] < l[i] || o[i] > h[i]) return false;
                    continue;
                }
                double t1 = (l[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                tmin = System.Math.Max(tmin, System.Math.Min(t1, t2));
                tmax = System.Math.Min(tmax, System.Math.Max(t1, t2));
            }
            if (tmax < tmin || tmin < 0) return false;
            dist = (float)tmin;
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one, center;
        // World box: position + center * lossyScale, size * |lossyScale|; rotation ignored.
        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var w = Vector3.Scale(size, s);
                return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(System.Math.Abs(w.x), System.Math.Abs(w.y), System.Math.Abs(w.z)));
            }
        }
    }

    public class Rigidbody : Component { }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
        /// <summary>
        /// Both properties share one instance here. In Unity, reading material gives the renderer
        /// its own copy, while sharedMaterial stays the shared asset.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { m_Material = value; } }
        /// <summary>
        /// This is a box of the object's absolute scale around its position, as if every mesh were
        /// a unit cube. Unity takes renderer bounds from the actual mesh.
        /// </summary>
        public Bounds bounds
        {
            get { var s = transform.lossyScale; return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z))); }
        }
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;
        public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
    }

    // A unit quad by default; the host may set other bounds.
    public class Mesh : Object { public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 0)); }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public Color color = Color.white;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name yields a new shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { }
        /// <summary>
        /// The data is ignored and the result is always true. Unity decodes the image and returns
        /// false when it cannot.
        /// </summary>
        public bool LoadImage(byte[] data) { return true; }
        public void Compress(bool highQuality) { }
    }

    public class TextAsset : Object
    {
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public byte[] bytes { get; private set; }
        public string text { get { using (var r = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true)) return r.ReadToEnd(); } }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f, volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, since no clip ever finishes here.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { isPlaying = true; }
    }

    public class AudioListener : Behaviour { public static float volume = 1f; }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        public string text;
        public TextAlignment alignment;
        public TextAnchor anchor;
        public Material material;
    }

    public enum TextAlignment { Left, Center, Right }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
