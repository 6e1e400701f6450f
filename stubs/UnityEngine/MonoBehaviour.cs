// The engine's stand-in (UnityEngine): MonoBehaviour, coroutines, Invoke, Time and the frame loop.
// EngineLoop is the stand-in's own API (not the engine's): one RunFrame call runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        // A method of this script that takes no parameter and returns an IEnumerator.
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(this, routine, methodName);
            EngineLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        // Stops the coroutines that StartCoroutine(methodName) started on this script.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in EngineLoop.coroutines)
                if (c.owner == this && c.methodName == methodName) c.done = true;
        }

        // Stops every coroutine running on this script.
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in EngineLoop.coroutines)
                if (c.owner == this) c.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, methodName = methodName, at = Time.now + time });
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.invokes.RemoveAll(i => i.owner == this && i.methodName == methodName);
        }

        public void CancelInvoke()
        {
            EngineLoop.invokes.RemoveAll(i => i.owner == this);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Resumes the frame after each `yield return null`; waits on WaitForSeconds, a Coroutine or a nested IEnumerator.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        readonly IEnumerator routine;
        internal bool done;
        double resumeAt;
        Coroutine waitFor;
        int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal bool ready
        {
            get { return steppedFrame < EngineLoop.frame && Time.now >= resumeAt && (waitFor == null || waitFor.done); }
        }

        internal void Step()
        {
            steppedFrame = EngineLoop.frame;
            waitFor = null;
            resumeAt = 0;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e.ToString());
                return;
            }
            object current = routine.Current;
            if (current is WaitForSeconds) resumeAt = Time.now + ((WaitForSeconds)current).seconds;
            else if (current is Coroutine) waitFor = (Coroutine)current;
            else if (current is IEnumerator) waitFor = owner.StartCoroutine((IEnumerator)current);
        }
    }

    public static class Time
    {
        internal static double now;
        /// <summary>
        /// There is no time scale: deltaTime and WaitForSeconds follow the raw frame step, unlike
        /// Unity, where Time.timeScale scales both.
        /// </summary>
        internal static float delta;

        public static float time { get { return (float)now; } }

        public static float deltaTime { get { return delta; } }
    }

    // The stand-in's frame loop (not engine API). The game's code runs only on the thread calling RunFrame.
    public static class EngineLoop
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double at;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static int frame;

        // One frame: Starts, Updates, coroutines, Invokes, LateUpdates, OnGUI, then the due destroys.
        public static void RunFrame(float deltaTime)
        {
            frame++;
            Time.delta = deltaTime;
            Time.now += deltaTime;
            Input.BeginFrame();
            for (bool any = true; any; )
            {
                any = false;
                foreach (MonoBehaviour mb in Live())
                    if (!mb.started && mb.awoken && Runs(mb))
                    {
                        mb.started = true;
                        any = true;
                        Call(mb, "Start");
                    }
            }
            // No FixedUpdate step runs here; Unity calls FixedUpdate on its fixed physics
            // timestep, before Update.
            Each("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            List<Invocation> due = invokes.FindAll(i => i.at <= Time.now);
            due.Sort((a, b) => a.at.CompareTo(b.at));
            foreach (Invocation i in due)
            {
                if (!invokes.Remove(i) || i.owner.destroyed) continue;
                MethodInfo m = Messages.Find(i.owner.GetType(), i.methodName, 0);
                if (m != null) Messages.Call(i.owner, m, null);
                else Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
            }
            Each("LateUpdate");
            GUI.BeginFrame();
            // OnGUI runs once per frame here; Unity calls it at least twice per frame, for the
            // Layout and Repaint events, plus once per input event.
            Each("OnGUI");
            GUI.EndFrame();
            List<KeyValuePair<Object, double>> dueDestroys = destroys.FindAll(d => d.Value <= Time.now);
            destroys.RemoveAll(d => d.Value <= Time.now);
            foreach (KeyValuePair<Object, double> d in dueDestroys) DestroyNow(d.Key);
        }

        // Sends OnApplicationQuit to every script in the scene, as the engine does when the app ends.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationQuit");
        }

        // Drops every scene object and the stand-in's static state (time, input, GUI, prefs, loaded prefabs).
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            frame = 0;
            Time.now = 0;
            Time.delta = 0;
            Input.Reset();
            GUI.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started && Runs(mb)) Call(mb, message);
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.m_enabled && mb.gameObject.activeInHierarchy && mb.gameObject.inScene;
        }

        static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = Messages.Find(mb.GetType(), message, 0);
            if (m != null) Messages.Call(mb, m, null);
        }

        // The scripts of the active scene objects, depth first in hierarchy order.
        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in ActiveObjects(false))
                foreach (Component c in g.components)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static List<GameObject> ActiveObjects(bool rootsOnly)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject g in roots) Collect(g, list, rootsOnly);
            return list;
        }

        static void Collect(GameObject g, List<GameObject> list, bool rootsOnly)
        {
            if (!g.m_active) return;
            list.Add(g);
            if (!rootsOnly)
                foreach (Transform c in g.transform.children) Collect(c.gameObject, list, false);
        }

        // Awake runs once, when the script is on an active scene object.
        internal static void TryAwake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy || !mb.gameObject.inScene) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void AwakeTree(GameObject g)
        {
            if (!g.activeInHierarchy || !g.inScene) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour) TryAwake((MonoBehaviour)c);
            foreach (Transform t in g.transform.children.ToArray()) AwakeTree(t.gameObject);
        }

        // Coroutines end when their object is deactivated.
        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine c in coroutines)
                if (!c.owner.gameObject.activeInHierarchy) c.done = true;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
        }

        /// <summary>
        /// No message reaches the scripts being removed, while Unity sends OnDestroy, and OnDisable
        /// to enabled scripts on active objects, before destroying them.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject)
            {
                GameObject g = (GameObject)obj;
                Transform t = g.transform;
                if (t.m_parent != null) t.m_parent.children.Remove(t);
                else roots.Remove(g);
                MarkDestroyed(g);
            }
            else if (obj is Component)
            {
                // A Transform is silently kept here; Unity also keeps it, but logs an error.
                if (obj is Transform) return;
                ((Component)obj).gameObject.components.Remove((Component)obj);
                obj.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children) MarkDestroyed(t.gameObject);
        }
    }
}
