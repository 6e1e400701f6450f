// The engine's stand-in (UnityEngine): Transform, the hierarchy and positions of an object.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }

        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }

        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        /// <summary>
        /// Private in this stub, while Unity exposes lossyScale publicly.
        /// </summary>
        Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_localRotation * Vector3.Scale(m_localScale, p) + m_localPosition;
            return m_parent == null ? local : m_parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            return Vector3.Scale(Inverse(m_localScale), Quaternion.Inverse(m_localRotation) * (local - m_localPosition));
        }

        static Vector3 Inverse(Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            m_localRotation = m_localRotation * Quaternion.Euler(eulerAngles);
        }

        // Setting the parent keeps the world position, rotation and scale, as the engine does.
        public Transform parent { get { return m_parent; } set { SetParent(value); } }

        void SetParent(Transform value)
        {
            if (value == m_parent) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (m_parent != null) m_parent.children.Remove(this);
            else EngineLoop.roots.Remove(gameObject);
            m_parent = value;
            if (value != null) value.children.Add(this);
            else if (!gameObject.asset) EngineLoop.roots.Add(gameObject);
            position = pos;
            rotation = rot;
            m_localScale = value == null ? scale : Vector3.Scale(scale, Inverse(value.lossyScale));
            if (gameObject.activeInHierarchy) EngineLoop.AwakeTree(gameObject);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        // A child by name or by path "a/b/c". Under a placeholder, a missing child is made.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.FindDirect(part, true);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        internal Transform FindDirect(string name, bool make)
        {
            foreach (Transform c in children)
                if (c.name == name) return c;
            // Under a placeholder, Find makes a missing child on the spot, while Unity's
            // Transform.Find returns null. GameObject.Find passes false, so it never makes one.
            if (!make || !gameObject.placeholder) return null;
            GameObject child = new GameObject(name, gameObject.asset, false);
            child.placeholder = true;
            child.transform.m_parent = this;
            children.Add(child.transform);
            return child.transform;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }
}
