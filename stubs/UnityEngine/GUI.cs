// Stand-in for the Unity engine (UnityEngine): plain, draws nothing, no real physics. Immediate-mode GUI, recorded for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        internal static List<Drawn> current = new List<Drawn>();
        internal static Vector2? pendingClick, click;
        static GUISkin skinValue;

        public static bool enabled = true;
        public static Color color = Color.white;
        public static int depth;
        public static GUISkin skin { get => skinValue ?? (skinValue = new GUISkin()); set => skinValue = value; }

        static void Record(string kind, Rect r, string text, Texture tex, GUIStyle style)
        {
            Texture t = tex;
            if (Object.IsNull(t) && style != null) t = style.normal.background;
            // Nothing is drawn; each call only appends a record holding the texture's name, taken
            // from the style's normal background when no texture is given.
            current.Add(new Drawn { Kind = kind, Rect = r, Text = text ?? "", Texture = Object.IsNull(t) ? null : t.name });
        }

        static bool Press(Rect r)
        {
            // A button fires only for the click that Host.Click gave this frame, not for mouse
            // events as in Unity. The first button drawn whose rect contains the point takes the
            // click, so later buttons over the same point return false. A disabled GUI still
            // records the button but never fires it.
            if (!enabled || click == null || !r.Contains(click.Value)) return false;
            click = null;
            return true;
        }

        public static bool Button(Rect position, string text) => Button(position, text, (GUIStyle)null);
        public static bool Button(Rect position, string text, GUIStyle style) { Record("Button", position, text, null, style); return Press(position); }
        public static bool Button(Rect position, Texture image) => Button(position, image, (GUIStyle)null);
        public static bool Button(Rect position, Texture image, GUIStyle style) { Record("Button", position, "", image, style); return Press(position); }

        public static void Label(Rect position, string text) => Record("Label", position, text, null, null);
        public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, text, null, style);
        public static void Label(Rect position, Texture image) => Record("Label", position, "", image, null);

        public static void DrawTexture(Rect position, Texture image) =>
            current.Add(new Drawn { Kind = "DrawTexture", Rect = position, Text = "", Texture = Object.IsNull(image) ? null : image.name });
    }

    public static class GUIUtility
    {
        // Rotation only affects drawing, which the stand-in does not do.
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    [System.Serializable]
    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle;
            alignment = other.alignment; wordWrap = other.wordWrap;
            normal = Copy(other.normal); active = Copy(other.active); hover = Copy(other.hover);
        }
        static GUIStyleState Copy(GUIStyleState s) => s == null ? new GUIStyleState() : new GUIStyleState { background = s.background, textColor = s.textColor };

        public static implicit operator GUIStyle(string str) => new GUIStyle { name = str ?? "" };
        public override string ToString() => "GUIStyle '" + name + "'";
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle label = new GUIStyle { name = "label" };
        public GUIStyle box = new GUIStyle { name = "box" };
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
