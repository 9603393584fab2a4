// Stand-in for the Unity engine's immediate GUI: it lists what each frame draws, in screen pixels, and a
// button fires in the frame that the mouse is released inside it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle
    {
    }

    public class GUIContent
    {
        public static GUIContent none = new GUIContent();
    }

    public static class GUI
    {
        public static Matrix4x4 matrix;
        public static bool enabled;
        static Vector2 offset;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();

        internal static void Reset()
        {
            matrix = Matrix4x4.Scale(new Vector3(1, 1, 1));
            enabled = true;
            offset = new Vector2(0, 0);
            groups.Clear();
        }

        public static void BeginGroup(Rect position)
        {
            groups.Push(offset);
            offset = new Vector2(offset.x + position.x, offset.y + position.y);
        }

        public static void EndGroup()
        {
            offset = groups.Pop();
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw(false, text, position);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect r = Draw(true, text, position);
            Vector2 m = Engine.mouse;
            return Engine.mouseUp && enabled && m.x >= r.x && m.x < r.x + r.width && m.y >= r.y && m.y < r.y + r.height;
        }

        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            return Button(position, "", style);
        }

        static Rect Draw(bool button, string text, Rect position)
        {
            Vector3 scale = matrix.scale;
            Rect screen = new Rect((offset.x + position.x) * scale.x, (offset.y + position.y) * scale.y, position.width * scale.x, position.height * scale.y);
            Engine.Drawn.Add(new GuiItem(button, text, screen, enabled));
            return screen;
        }
    }
}
