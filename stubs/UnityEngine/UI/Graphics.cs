// Stand-in for the Unity engine (UI): Graphic, MaskableGraphic, Text, Image, RawImage, BaseMeshEffect, VertexHelper.
// They keep their state; nothing is drawn. Text's preferred size is a plain estimate from its characters and fontSize.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = new Color(1f, 1f, 1f, 1f);
        private Material m_Material;
        private CanvasRenderer m_CanvasRenderer;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual Material material { get { return m_Material; } set { m_Material = value; } }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? GetComponent<RectTransform>(); }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null || m_CanvasRenderer.gameObject != gameObject)
                {
                    m_CanvasRenderer = GetComponent<CanvasRenderer>();
                    if (m_CanvasRenderer == null) m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
                }
                return m_CanvasRenderer;
            }
        }

        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        private static readonly Regex s_RichTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.Compiled);
        private string m_Text = string.Empty;
        private Font m_Font;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public Font font { get { return m_Font ?? Font.Default; } set { m_Font = value; } }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public HorizontalWrapMode horizontalOverflow { get; set; }

        // Widest line: the sum of each character's advance (rich-text tags left out).
        public virtual float preferredWidth
        {
            get
            {
                float widest = 0f;
                foreach (string line in Lines()) widest = Math.Max(widest, LineWidth(line));
                return widest;
            }
        }

        // Lines (hard breaks, and wrapping at the box's width when wrapping is on) times the line height.
        public virtual float preferredHeight
        {
            get
            {
                if (m_Text.Length == 0) return 0f;
                RectTransform rt = rectTransform;
                float boxWidth = rt != null ? rt.rect.width : 0f;
                int lines = 0;
                foreach (string line in Lines())
                {
                    float w = LineWidth(line);
                    lines += (horizontalOverflow == HorizontalWrapMode.Wrap && boxWidth > 0f && w > boxWidth)
                        ? (int)Math.Ceiling(w / boxWidth) : 1;
                }
                return lines * fontSize * 1.15f * lineSpacing;
            }
        }

        private string[] Lines()
        {
            string s = supportRichText ? s_RichTag.Replace(m_Text, string.Empty) : m_Text;
            return s.Replace("\r", string.Empty).Split('\n');
        }

        private float LineWidth(string line)
        {
            float w = 0f;
            foreach (char c in line) w += Font.Advance(c, fontSize);
            return w;
        }
    }

    public class Image : MaskableGraphic
    {
        private Sprite m_Sprite;
        private Sprite m_OverrideSprite;
        private float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Sprite overrideSprite { get { return m_OverrideSprite ?? m_Sprite; } set { m_OverrideSprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Math.Clamp(value, 0f, 1f); } }

        // The box takes the sprite's own size in pixels.
        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            RectTransform rt = rectTransform;
            if (s == null || rt == null) return;
            Rect r = s.rect;
            // Only sizeDelta is set, in the sprite's pixels. Unity's Image also sets anchorMax to
            // anchorMin and divides by the sprite's pixels per unit over the canvas's reference
            // pixels per unit.
            rt.sizeDelta = new Vector2(r.width, r.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        private Texture m_Texture;
        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }

    [ExecuteInEditMode]
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    // Vertices and triangle indices of a UI mesh; the stream form repeats shared vertices (6 per quad).
    public class VertexHelper : IDisposable
    {
        private readonly List<UIVertex> m_Verts = new List<UIVertex>();
        private readonly List<int> m_Indices = new List<int>();
        public int currentVertCount { get { return m_Verts.Count; } }
        public int currentIndexCount { get { return m_Indices.Count; } }

        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
        public void Dispose() { Clear(); }
        public void SetUIVertex(UIVertex vertex, int i) { m_Verts[i] = vertex; }
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in m_Indices) stream.Add(m_Verts[i]);
        }
    }
}
