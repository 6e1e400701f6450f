// The engine's stand-in (UnityEngine): Input, Screen, SystemInfo, Application, as a device with no
// touch, nothing pressed and a working network. Input.PressKey, Input.PutTouches and Input.SetAxis
// are the stand-in's own hooks.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Input
    {
        static readonly object gate = new object();
        static HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static Touch[] pendingTouches = new Touch[0], touches = new Touch[0];
        static Dictionary<string, float> pendingAxes = new Dictionary<string, float>(), axes = new Dictionary<string, float>();

        // Stand-in hook (not engine API): the key goes down and up during the next frame.
        public static void PressKey(KeyCode key)
        {
            lock (gate) pending.Add(key);
        }

        // Stand-in hook (not engine API): these fingers are on the screen during the next frame.
        public static void PutTouches(params Touch[] fingers)
        {
            lock (gate) pendingTouches = fingers;
        }

        // Stand-in hook (not engine API): the axis (e.g. "Mouse ScrollWheel") has this value during the next frame.
        public static void SetAxis(string axisName, float value)
        {
            lock (gate) pendingAxes[axisName] = value;
        }

        internal static void BeginFrame()
        {
            lock (gate)
            {
                pressed = pending;
                pending = new HashSet<KeyCode>();
                touches = pendingTouches;
                pendingTouches = new Touch[0];
                axes = pendingAxes;
                pendingAxes = new Dictionary<string, float>();
            }
        }

        internal static void Reset()
        {
            lock (gate)
            {
                pending.Clear();
                pressed = new HashSet<KeyCode>();
                pendingTouches = touches = new Touch[0];
                pendingAxes.Clear();
                axes = new Dictionary<string, float>();
            }
        }

        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return false; }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index >= touches.Length) throw new ArgumentException("Index out of bounds.");
            return touches[index];
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began = 0, Moved = 1 }

    public enum KeyCode { Escape = 27, Q = 113 }

    public static class Screen
    {
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }
    }

    public static class SystemInfo
    {
        // Stable for this machine.
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class Application
    {
        // Settable by the stand-in's users (the engine's is read only); EngineLoop.Reset restores a working network.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
}
