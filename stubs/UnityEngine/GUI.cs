// The engine's stand-in (UnityEngine): the immediate-mode GUI used in OnGUI.
// GUI.Press and GUI.LastFrame are the stand-in's own hooks (not engine API).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static readonly object gate = new object();
        static readonly HashSet<string> presses = new HashSet<string>();
        static HashSet<string> pressed = new HashSet<string>();
        static List<string> drawing = new List<string>();
        static List<string> lastFrame = new List<string>();

        // Stand-in hook: the button with this text returns true once, in the next frame's OnGUI.
        public static void Press(string text)
        {
            lock (gate) presses.Add(text);
        }

        // Stand-in hook: what OnGUI drew in the last frame, one entry a control: "button: TEXT", "label: TEXT".
        public static IList<string> LastFrame
        {
            get { lock (gate) return lastFrame.AsReadOnly(); }
        }

        public static bool Button(Rect position, string text)
        {
            drawing.Add("button: " + text);
            return pressed.Remove(text);
        }

        public static void Label(Rect position, string text)
        {
            drawing.Add("label: " + text);
        }

        internal static void BeginFrame()
        {
            lock (gate)
            {
                pressed = new HashSet<string>(presses);
                presses.Clear();
            }
            drawing = new List<string>();
        }

        internal static void EndFrame()
        {
            lock (gate) lastFrame = drawing;
        }

        internal static void Reset()
        {
            lock (gate)
            {
                presses.Clear();
                pressed.Clear();
                lastFrame = new List<string>();
            }
        }
    }
}
