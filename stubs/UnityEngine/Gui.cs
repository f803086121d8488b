// Stand-in for the Unity engine (not Unity itself): the immediate-mode GUI, which records what each frame draws,
// and the asset and component types the scripts use. Nothing is rendered and no sound is played.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public float fixedWidth, fixedHeight;
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle();
        public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
        public GUIStyle horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
    }

    public class Widget
    {
        public int number;
        public string kind, text;
        public Rect rect;
        public bool enabled;
        public Color color;
        public float value;
    }

    public static class GUI
    {
        public static bool enabled = true;
        public static Color color = Color.white;
        public static GUISkin skin = new GUISkin();
        // What this frame drew, numbered from 1; a pending click names a button's text and which of the
        // buttons with that text it is (1 for the first).
        public static List<Widget> drawn = new List<Widget>();
        public static string clickText;
        public static int clickOccurrence;
        static Stack<Vector2> offsets = new Stack<Vector2>();

        internal static void BeginFrame()
        {
            drawn = new List<Widget>();
            offsets.Clear();
            enabled = true;
            color = Color.white;
        }

        static Widget Record(string kind, Rect r, string text)
        {
            if (offsets.Count > 0) { r.x += offsets.Peek().x; r.y += offsets.Peek().y; }
            Widget w = new Widget { number = drawn.Count + 1, kind = kind, text = text ?? string.Empty, rect = r, enabled = enabled, color = color };
            drawn.Add(w);
            return w;
        }

        public static bool Button(Rect position, string text)
        {
            Widget w = Record("Button", position, text);
            if (w.text != clickText || --clickOccurrence != 0) return false;
            clickText = null;
            return enabled;
        }
        public static bool Button(Rect position, Texture image) { return Button(position, image ? image.name : string.Empty); }
        public static void Label(Rect position, string text) { Record("Label", position, text); }
        public static void Box(Rect position, string text) { Record("Box", position, text); }
        public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, image ? image.name : string.Empty); }

        // While the mouse is held over the slider, the value follows its x position.
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            Widget w = Record("Slider", position, string.Empty);
            Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            if (enabled && Input.GetMouseButton(0) && w.rect.Contains(mouse))
                value = leftValue + (rightValue - leftValue) * Mathf.Clamp01((mouse.x - w.rect.x) / w.rect.width);
            w.value = value;
            return value;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            Vector2 outer = offsets.Count > 0 ? offsets.Peek() : Vector2.zero;
            offsets.Push(new Vector2(outer.x + position.x - scrollPosition.x, outer.y + position.y - scrollPosition.y));
            return scrollPosition;
        }
        public static void EndScrollView() { if (offsets.Count > 0) offsets.Pop(); }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    // A box around the object's position, without rotation. A trigger box reports the objects that come into it.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center, size;
        internal List<Collider> inside = new List<Collider>();
        internal bool Contains(Vector3 p)
        {
            Vector3 d = p - transform.position - center;
            return System.Math.Abs(d.x) * 2 <= size.x && System.Math.Abs(d.y) * 2 <= size.y && System.Math.Abs(d.z) * 2 <= size.z;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void PlayScheduled(double time) { isPlaying = true; }
    }

    // The audio clock: it runs on with the frames, whatever the time scale.
    public static class AudioSettings
    {
        public static double dspTime;
    }

    public class GUIText : Behaviour
    {
        public string text;
        Material textMaterial;
        public Material material { get { return textMaterial ?? (textMaterial = new Material()); } set { textMaterial = value; } }
    }
}
