// Stand-in for the Unity engine (UI): Canvas, CanvasGroup, CanvasRenderer, Font, CharacterInfo, text enums and UIVertex
// (namespace UnityEngine). Nothing is drawn; fonts measure with a plain estimate.
using System;

namespace UnityEngine
{
    public enum FontStyle { Normal }
    public enum TextAnchor { MiddleLeft = 3, MiddleCenter }
    public enum HorizontalWrapMode { Wrap }

    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        private float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = Math.Clamp(value, 0f, 1f); } }
    }

    public sealed class CanvasRenderer : Component
    {
        /// <summary>
        /// The alpha is discarded in this stub, whereas Unity's CanvasRenderer keeps it for
        /// GetAlpha and applies it when drawing.
        /// </summary>
        public void SetAlpha(float alpha) { }
    }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance { get; set; }
        public int glyphWidth { get; set; }
        public int glyphHeight { get; set; }
    }

    // A font that knows every character: a wide (CJK) glyph is fontSize across, any other about half that.
    public sealed class Font : Object
    {
        private static Font s_Default;
        internal static Font Default
        {
            get { if (s_Default == null) s_Default = new Font("Arial"); return s_Default; }
        }
        public Font(string name) { this.name = name; }
        public int fontSize { get; set; } = 14;
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            if (size <= 0) size = fontSize;
            int adv = Advance(ch, size);
            info = new CharacterInfo { index = ch, size = size, style = style, advance = adv, glyphWidth = adv, glyphHeight = size };
            return true;
        }

        internal static int Advance(char ch, int size)
        {
            if (ch == '\n' || ch == '\r') return 0;
            bool wide = ch >= '\u1100' && !(ch >= '\u2000' && ch < '\u2E80') && !(ch >= '\uFF61' && ch <= '\uFFDC');
            return wide ? size : (int)Math.Round(size * 0.55f);
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
