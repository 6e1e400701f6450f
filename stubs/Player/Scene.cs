// The start's stand-in: builds the scene the game's code looks for and carries out the Player's
// commands on it. The Player (Program.cs) and the tests use this same class.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Scene {
    public static GameObject SystemRoot;

    public static GameObject Anchor { get { return SystemRoot.transform.FindChild("Anchor").gameObject; } }

    /// <summary>
    /// Drops any earlier scene, then builds SystemRoot (MainScripts, a child Camera, a child Anchor),
    /// SceneRoot and AppStore, with the server address on this machine and the platform given.
    /// MainScripts.Start runs in the first frame.
    /// </summary>
    public static void Build(PlatformType platform) {
        if (SystemRoot != null) EngineLoop.Quit();
        EngineLoop.Reset();
        AndroidActivity.RegisterBridge();
        ClientSocketData.serverIP = "127.0.0.1";
        ClientSocketData.platform = platform;
        SystemRoot = new GameObject("SystemRoot");
        new GameObject("Camera").AddComponent<Camera>().transform.parent = SystemRoot.transform;
        new GameObject("Anchor").transform.parent = SystemRoot.transform;
        new GameObject("SceneRoot");
        new GameObject("AppStore").AddComponent<AppStore>();
        // the PP init names its receiver; nothing in the code makes it
        if (platform == PlatformType.Ios_PP) new GameObject("ppsdk").AddComponent<Main>();
        SystemRoot.AddComponent<MainScripts>();
    }

    /// <summary>
    /// Carries out one command line; returns what it prints (empty for none).
    /// </summary>
    public static string Run(string line) {
        string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        string rest = parts.Length > 1 ? parts[1] : "";
        switch (parts[0]) {
            case "send": return Send(rest);
            case "type": {
                    string[] a = rest.Split(new[] { ' ' }, 2);
                    Transform t = Anchor.transform.Find(a[0]);
                    if (t == null) return "no object " + a[0];
                    t.GetComponent<UIInput>().value = a.Length > 1 ? a[1] : "";
                    return "";
                }
            case "show": return Show(rest);
            case "press": GUI.Press(rest); return "";
            case "add": {
                    string[] a = rest.Split(' ');
                    // a game component, or an engine one (Camera; Transform places a bare object)
                    Type type = typeof(MainScripts).Assembly.GetType(a[0]) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + a[0]);
                    if (type == null) return "no component " + a[0];
                    int first = a.Length > 1 && !a[1].Contains("=") ? 2 : 1;
                    foreach (string w in a.Skip(first))
                        if (type.GetField(w.Split('=')[0]) == null) return "no field " + w;
                    // the scene's object has no file: a blank placeholder stands in for it, as for prefabs
                    string name = a[first - 1];
                    GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scene/" + name, typeof(GameObject)));
                    go.name = name;
                    // the field values the scene holds are in place before Awake
                    go.SetActive(false);
                    Component c = go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? go.AddComponent(type);
                    foreach (string w in a.Skip(first)) Resources.SetField(c, w);
                    go.SetActive(true);
                    return "";
                }
            case "wheel": Input.SetAxis("Mouse ScrollWheel", Number(rest, 0)); return "";
            case "drag":
                Input.PutTouches(new Touch { phase = TouchPhase.Moved });
                Input.SetAxis("Mouse X", Number(rest, 0));
                Input.SetAxis("Mouse Y", Number(rest, 1));
                return "";
            case "pinch":
                Input.PutTouches(new Touch { position = new Vector2(Number(rest, 0), Number(rest, 1)), phase = TouchPhase.Moved },
                    new Touch { position = new Vector2(Number(rest, 2), Number(rest, 3)), phase = TouchPhase.Moved });
                return "";
            default: return "unknown command " + parts[0];
        }
    }

    // the n-th number of the command's words
    static float Number(string rest, int n) {
        return float.Parse(rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[n], CultureInfo.InvariantCulture);
    }

    static string Send(string rest) {
        string[] a = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return "send [@OBJECT] METHOD [ARG]";
        GameObject target = Anchor;
        int i = 0;
        if (a[0].StartsWith("@")) {
            target = GameObject.Find(a[0].Substring(1));
            if (target == null) return "no object " + a[0].Substring(1);
            i = 1;
        }
        if (i + 1 < a.Length) {
            int n;
            object arg = a[i + 1].StartsWith("@") ? GameObject.Find(a[i + 1].Substring(1)) : int.TryParse(a[i + 1], out n) ? (object)n : a[i + 1];
            if (arg == null) return "no object " + a[i + 1].Substring(1);
            target.SendMessage(a[i], arg);
        } else {
            target.SendMessage(a[i]);
        }
        return "";
    }

    /// <summary>
    /// The active objects under the Anchor (or PATH, or @OBJECT of the scene, with rotations) with their label texts, sprite
    /// names, input values and cameras' far clip planes, then the GUI drawn last frame.
    /// </summary>
    public static string Show(string path) {
        StringBuilder sb = new StringBuilder();
        GameObject scene = path.StartsWith("@") ? GameObject.Find(path.Substring(1)) : null;
        Transform root = path == "" ? Anchor.transform : path.StartsWith("@") ? (scene == null ? null : scene.transform) : Anchor.transform.Find(path);
        if (root == null) return "no object " + path;
        Print(root, 0, sb, path.StartsWith("@"));
        foreach (string g in GUI.LastFrame) sb.Append("GUI ").Append(g).Append('\n');
        return sb.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder sb, bool withRotations) {
        if (!t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.name);
        if (withRotations) sb.Append(" [rotation ").Append(t.localEulerAngles).Append(']');
        foreach (Component c in t.gameObject.GetComponents<Component>()) {
            if (c is UILabel) sb.Append(" [label \"").Append(((UILabel)c).text).Append("\"]");
            else if (c is UISprite) sb.Append(" [sprite ").Append(((UISprite)c).spriteName).Append(']');
            else if (c is UIInput) sb.Append(" [input \"").Append(((UIInput)c).value).Append("\"]");
            else if (c is Camera) sb.Append(" [camera far ").Append(((Camera)c).farClipPlane).Append(']');
        }
        sb.Append('\n');
        foreach (Transform child in t) Print(child, depth + 1, sb, withRotations);
    }
}
