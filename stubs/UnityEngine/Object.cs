// The engine's stand-in (UnityEngine): Object, GameObject, Component, Behaviour.
// A destroyed object compares equal to null; Instantiate deep-copies a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        // Destroyed at the end of the frame, or t seconds later.
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t);
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, where the target is kept alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject) return Cloner.Clone((GameObject)original, null);
            if (original is Component)
            {
                Component c = (Component)original;
                return Cloner.Clone(c.gameObject, c);
            }
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_active = true;
        internal bool asset;            // a loaded prefab: never in the scene
        internal bool placeholder;      // children and components made on first lookup
        internal List<Type> prefabComponents; // added to each instance of this prefab
        readonly Transform m_transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false, true) { }

        internal GameObject(string name, bool asset, bool root)
        {
            this.name = name;
            this.asset = asset;
            m_transform = new Transform();
            m_transform.m_go = this;
            components.Add(m_transform);
            if (root && !asset) EngineLoop.roots.Add(this);
        }

        public Transform transform { get { return m_transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { return m_active && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        internal bool inScene
        {
            get
            {
                Transform t = m_transform;
                while (t.m_parent != null) t = t.m_parent;
                return !t.gameObject.asset && !t.gameObject.destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            if (value) EngineLoop.AwakeTree(this);
            else EngineLoop.StopInactiveCoroutines();
        }

        public Camera camera { get { return GetComponent<Camera>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = AddWithoutAwake(type);
            if (c is MonoBehaviour) EngineLoop.TryAwake((MonoBehaviour)c);
            return c;
        }

        internal Component AddWithoutAwake(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            // On a placeholder object, asking for a missing concrete component type adds one and
            // wakes it if it is a MonoBehaviour. Unity's GetComponent returns null when the
            // component is absent.
            if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return AddComponent(type);
            return null;
        }

        // The components the object has, none made (placeholders included).
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false); }

        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true); }

        // By name, or by path "a/b/c"; active scene objects only.
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in EngineLoop.ActiveObjects(name.StartsWith("/")))
            {
                if (g.name != parts[0]) continue;
                Transform t = g.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.FindDirect(parts[i], false);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }

        public Transform transform { get { return m_go.transform; } }

        public override string name { get { return m_go.name; } set { m_go.name = value; } }

        public bool active { get { return m_go.active; } set { m_go.active = value; } }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }

        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
    }

    // SendMessage: public and private instance methods of every script on the object.
    static class Messages
    {
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        // A method of that name declared by the script's own classes (not the engine's), taking argc parameters.
        internal static MethodInfo Find(Type type, string name, int argc)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + argc;
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition) { found = m; break; }
            cache[key] = found;
            return found;
        }

        internal static void Send(GameObject go, string methodName, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                Type type = mb.GetType();
                MethodInfo m = hasValue ? Find(type, methodName, 1) ?? Find(type, methodName, 0) : Find(type, methodName, 0) ?? Find(type, methodName, 1);
                if (m == null) continue;
                received = true;
                object[] args = null;
                if (m.GetParameters().Length == 1)
                {
                    Type p = m.GetParameters()[0].ParameterType;
                    args = new object[] { hasValue ? ConvertArg(value, p) : p.IsValueType ? Activator.CreateInstance(p) : null };
                }
                Call(mb, m, args);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static object ConvertArg(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // Calls as the engine does: an exception is logged; a returned IEnumerator runs as a coroutine.
        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(mb, args);
                if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }
    }

    // Instantiate: copies objects, children and components; fields are copied as the engine's
    // serializer does: values, strings, engine objects (remapped into the copy), arrays and lists of these.
    static class Cloner
    {
        internal static Object Clone(GameObject original, Component wanted)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = Copy(original, null, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            root.name = original.name + "(Clone)";
            // Each type listed for the prefab is added to the copy with default fields and without
            // being copied from the original, whereas Unity's Instantiate adds no component the
            // original lacks.
            if (original.prefabComponents != null)
                foreach (Type t in original.prefabComponents) root.AddWithoutAwake(t);
            EngineLoop.AwakeTree(root);
            return wanted == null ? root : map[wanted];
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name, false, parent == null);
            dst.m_active = src.m_active;
            dst.placeholder = src.placeholder;
            Transform st = src.transform, dt = dst.transform;
            dt.m_localPosition = st.m_localPosition;
            dt.m_localRotation = st.m_localRotation;
            dt.m_localScale = st.m_localScale;
            if (parent != null)
            {
                dt.m_parent = parent;
                parent.children.Add(dt);
            }
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = dst.AddWithoutAwake(c.GetType());
                if (c is Behaviour) ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.children) Copy(child.gameObject, dt, map, pairs);
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); !IsBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied just like public ones, while Unity's Instantiate
                    // carries a private field only when it is marked SerializeField.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object v = f.GetValue(src);
                    object copy;
                    if (CopyValue(v, f.FieldType, map, out copy)) f.SetValue(dst, copy);
                }
        }

        static bool IsBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object);
        }

        static bool CopyValue(object v, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = v;
            if (v == null || v is string || type.IsValueType) return true;
            if (v is Object)
            {
                Object mapped;
                if (map.TryGetValue((Object)v, out mapped)) copy = mapped;
                return true;
            }
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    if (CopyValue(a.GetValue(i), type.GetElementType(), map, out e)) a.SetValue(e, i);
                }
                copy = a;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                {
                    object e;
                    CopyValue(item, type.GetGenericArguments()[0], map, out e);
                    list.Add(e);
                }
                copy = list;
                return true;
            }
            // A field of any other reference type, such as a Serializable class or a dictionary,
            // keeps the value the new component's constructor gave it. Unity copies Serializable
            // class instances.
            return false;
        }
    }
}
