// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUISkin): OnGUI runs once a
// frame; labels and boxes are what the console device's "gui" command prints, buttons and text fields
// answer its "gui-click" and "gui-type".
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUISkin : ScriptableObject { }
    public sealed class GUILayoutOption { }

    public static class GUI
    {
        /// <summary>
        /// The getter gives null until a skin is set in this stub, unlike Unity, where it falls
        /// back to the built-in default skin.
        /// </summary>
        public static GUISkin skin { get; set; }

        internal static List<string> lastScreen = new List<string>();
        static List<string> screen = new List<string>();
        internal static string click;                      // caption clicked for the next frame
        internal static bool clicked;
        internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();  // field number (from 1) -> text
        static int fields;
        static bool any;

        internal static void BeginFrame() { screen = new List<string>(); fields = 0; clicked = false; any = false; }
        internal static void EndFrame()
        {
            lastScreen = screen;   // what this frame drew, nothing when no OnGUI ran
            if (click != null && any)
            {
                if (!clicked) ConsoleDevice.Print("no gui button \"" + click + "\"");
                click = null;
            }
            if (!any) return;
            foreach (int n in typed.Keys) if (n < 1 || n > fields) ConsoleDevice.Print("no gui field " + n);
            typed.Clear();
        }
        internal static void Reset() { lastScreen = new List<string>(); click = null; typed.Clear(); skin = null; }

        internal static void Show(string text) { any = true; screen.Add(text); }
        internal static bool Button(string caption)
        {
            any = true;
            if (click == null || caption != click || clicked) return false;
            clicked = true;
            return true;
        }
        internal static string Field(string text)
        {
            any = true;
            fields++;
            return typed.TryGetValue(fields, out string t) ? t : text;
        }
        internal static void Touch() => any = true;
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) => GUI.Show(text);
        public static void Box(string text, params GUILayoutOption[] options) => GUI.Show(text);
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(text);
        public static string TextField(string text, params GUILayoutOption[] options) => GUI.Field(text);
        /// <summary>
        /// maxLength is ignored here, so typed text of any length comes back whole, unlike Unity,
        /// which cuts the field's text to that length.
        /// </summary>
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) => GUI.Field(text);
        public static void BeginArea(Rect screenRect) => GUI.Touch();
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) => GUI.Touch();
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) => GUI.Touch();
        public static void EndVertical() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
    }
}
