// Stand-in for the Unity engine: the immediate-mode GUI. Every call is recorded into the frame's draw list for the host to print;
// a click (the mouse goes down in one frame and up in the next) reaches, as the mouse goes up, the first Button whose rect holds it;
// text fields take typed text once clicked, a slider follows the mouse while it is held down on it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public struct Drawn
        {
            public string kind;
            public Rect rect;
            public string text;
            public Color color;
        }

        static List<Drawn> drawing = new List<Drawn>();
        static Vector3? press, click;
        static bool used;
        static Rect? focus, grabbed;
        static string typed = "";
        static GUISkin plain = new GUISkin("default");
        static GUISkin current;

        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get { return Object.Alive(current) ? current : plain; } set { current = value; } }

        // not Unity's: what the host reads and sets
        public static List<Drawn> last { get; private set; } = new List<Drawn>();
        public static void Click(float x, float y)
        {
            press = new Vector3(x, y, 0);
            Input.SetMouse(x, Screen.height - y);
            Input.Press(KeyCode.Mouse0);
        }
        public static void Type(string text) { typed += text; }

        internal static void Begin()
        {
            drawing = new List<Drawn>();
            used = false;
            color = Color.white;
        }
        internal static void End()
        {
            last = drawing;
            click = press;
            press = null;
            typed = "";
        }
        internal static void Reset()
        {
            last = new List<Drawn>();
            drawing = new List<Drawn>();
            press = click = null;
            focus = grabbed = null;
            typed = "";
            current = null;
            color = Color.white;
        }

        static void Record(string kind, Rect rect, string text) { drawing.Add(new Drawn { kind = kind, rect = rect, text = text, color = color }); }

        static bool Hit(Rect rect)
        {
            if (click == null || used || !rect.Contains(click.Value)) return false;
            used = true;
            return true;
        }

        // a slider taken with the mouse down over it follows the mouse, clamped, until the mouse goes up
        static bool Grab(Rect position)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0) && position.Contains(Pointer())) grabbed = position;
            bool held = Input.GetKey(KeyCode.Mouse0) && grabbed.Equals(position);
            if (!Input.GetKey(KeyCode.Mouse0) && grabbed.Equals(position)) grabbed = null;
            return Hit(position) || held;
        }

        static Vector3 Pointer() { return new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0); }

        public static void Label(Rect position, string text) { Record("Label", position, text); }
        public static void Box(Rect position, string text) { Record("Box", position, text); }

        public static bool Button(Rect position, string text)
        {
            Record("Button", position, text);
            return Hit(position);
        }

        public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image, scaleMode, alphaBlend, 0); }
        /// <summary>
        /// scaleMode, alphaBlend and imageAspect are ignored and only the rect and the texture's
        /// name are recorded, while Unity draws the image fitted by scaleMode.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            Record("Texture", position, image == null ? "" : image.name);
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            if (Hit(position)) focus = position;
            text = text ?? "";
            if (focus.HasValue && focus.Value.Equals(position))
            {
                if (Input.GetKeyDown(KeyCode.Backspace) && text.Length > 0) text = text.Substring(0, text.Length - 1);
                // Typed text is always added at the end of the text, while Unity inserts it at the
                // cursor.
                text += typed;
                typed = "";
                if (text.Length > maxLength) text = text.Substring(0, maxLength);
            }
            Record("TextField", position, text);
            return text;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            Record("Slider", position, value.ToString("0.##"));
            if (Grab(position)) value = leftValue + Mathf.Clamp01((Pointer().x - position.x) / position.width) * (rightValue - leftValue);
            return value;
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
        {
            Record("Slider", position, value.ToString("0.##"));
            if (Grab(position)) value = topValue + Mathf.Clamp01((Pointer().y - position.y) / position.height) * (bottomValue - topValue);
            return value;
        }
    }
}
