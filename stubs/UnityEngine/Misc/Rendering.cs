// Stand-in for the Unity engine: Camera (orthographic screen <-> world mapping on a 1280x720 screen, camera rotation
// ignored), Renderer, SpriteRenderer, MeshRenderer, LineRenderer and Material (state only; nothing is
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
        public static Camera[] allCameras => Enabled().ToArray();
        public static int allCamerasCount => Enabled().Count;
        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
            set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
        }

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

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer, ICloneAware
    {
        Vector3[] m_Positions = new Vector3[2];

        void ICloneAware.OnCloned() => m_Positions = (Vector3[])m_Positions.Clone();

        public int positionCount
        {
            get => m_Positions.Length;
            set { Vector3[] next = new Vector3[value < 0 ? 0 : value]; System.Array.Copy(m_Positions, next, System.Math.Min(next.Length, m_Positions.Length)); m_Positions = next; }
        }

        public void SetPositions(Vector3[] positions)
        {
            if (positions == null) return;
            // A longer array grows positionCount here so that every point is kept, whereas Unity's
            // LineRenderer expects positionCount to be set first and does not grow it in
            // SetPositions.
            if (positions.Length > m_Positions.Length) positionCount = positions.Length;
            System.Array.Copy(positions, m_Positions, positions.Length);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
