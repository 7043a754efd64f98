// Stand-in for the Unity engine: Camera (orthographic screen <-> world mapping on a 1280x720 screen, camera rotation
// ignored), Renderer, SpriteRenderer, MeshRenderer, LineRenderer, Material and Shader (state only; nothing is
// drawn), Gizmos (no-ops) and Space.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Camera : Behaviour, ICloneAware
    {
        static readonly List<Camera> s_All = new List<Camera>();

        public Camera() { Register(); }

        void Register() { if (!s_All.Contains(this)) s_All.Add(this); }
        void ICloneAware.OnCloned() => Register();

        static List<Camera> Enabled()
        {
            s_All.RemoveAll(c => c == null);
            return s_All.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
        }

        // The first enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                List<Camera> cams = Enabled();
                foreach (Camera c in cams)
                    if (c.gameObject.CompareTag("MainCamera")) return c;
                return cams.Count > 0 ? cams[0] : null;
            }
        }

        public static Camera current => main;
        public static Camera[] allCameras => Enabled().ToArray();
        public static int allCamerasCount => Enabled().Count;

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
            set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
        }

        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public float aspect => pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f;

        // Screen pixels to world: the viewport's height spans 2 * orthographicSize world units; z is the distance from the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = pixelRect;
            Vector3 cam = transform.position;
            float unitsPerPixel = p.height > 0f ? orthographicSize * 2f / p.height : 0f;
            return new Vector3(cam.x + (position.x - p.x - p.width / 2f) * unitsPerPixel,
                               cam.y + (position.y - p.y - p.height / 2f) * unitsPerPixel,
                               cam.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            Vector3 cam = transform.position;
            float pixelsPerUnit = orthographicSize > 0f ? p.height / (orthographicSize * 2f) : 0f;
            return new Vector3(p.x + p.width / 2f + (position.x - cam.x) * pixelsPerUnit,
                               p.y + p.height / 2f + (position.y - cam.y) * pixelsPerUnit,
                               position.z - cam.z);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object, ICloneAware
    {
        Dictionary<string, object> m_Props = new Dictionary<string, object>();

        void ICloneAware.OnCloned() => m_Props = new Dictionary<string, object>(m_Props);

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source.m_Props) m_Props[p.Key] = p.Value;
        }

        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public int renderQueue { get; set; } = 2000;

        public bool HasProperty(string name) => m_Props.ContainsKey(name);
        public void SetColor(string name, Color value) => m_Props[name] = value;
        public Color GetColor(string name) => m_Props.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
        public void SetFloat(string name, float value) => m_Props[name] = value;
        public float GetFloat(string name) => m_Props.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetInt(string name, int value) => m_Props[name] = (float)value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetTexture(string name, Texture value) => m_Props[name] = value;
        public Texture GetTexture(string name) => m_Props.TryGetValue(name, out object v) ? v as Texture : null;
        public void SetVector(string name, Vector4 value) => m_Props[name] = value;
        public Vector4 GetVector(string name) => m_Props.TryGetValue(name, out object v) && v is Vector4 x ? x : Vector4.zero;
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
    }

    public class Renderer : Component
    {
        Material m_Material;

        public bool enabled { get; set; } = true;
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get; set; }

        // As in Unity, reading `material` gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_Material == null && sharedMaterial != null) m_Material = new Material(sharedMaterial);
                return m_Material ?? sharedMaterial;
            }
            set { m_Material = value; sharedMaterial = value; }
        }

        public Material[] materials
        {
            get { Material m = material; return m == null ? new Material[0] : new[] { m }; }
            set => material = value != null && value.Length > 0 ? value[0] : null;
        }

        public Material[] sharedMaterials
        {
            get => sharedMaterial == null ? new Material[0] : new[] { sharedMaterial };
            set => sharedMaterial = value != null && value.Length > 0 ? value[0] : null;
        }

        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer, ICloneAware
    {
        Vector3[] m_Positions = new Vector3[2];

        void ICloneAware.OnCloned() => m_Positions = (Vector3[])m_Positions.Clone();

        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get => m_Positions.Length;
            set { Vector3[] next = new Vector3[value < 0 ? 0 : value]; System.Array.Copy(m_Positions, next, System.Math.Min(next.Length, m_Positions.Length)); m_Positions = next; }
        }

        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public Vector3 GetPosition(int index) => m_Positions[index];

        public void SetPositions(Vector3[] positions)
        {
            if (positions == null) return;
            if (positions.Length > m_Positions.Length) positionCount = positions.Length;
            System.Array.Copy(positions, m_Positions, positions.Length);
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = System.Math.Min(positions.Length, m_Positions.Length);
            System.Array.Copy(m_Positions, positions, n);
            return n;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
