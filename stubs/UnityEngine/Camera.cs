// The engine's stand-in (UnityEngine): Camera, colliders, Animation and raycast hits.
namespace UnityEngine
{
    // An orthographic camera: one world unit is half the screen height.
    public class Camera : Behaviour
    {
        public float farClipPlane { get; set; } = 1000f;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Ignores rotation and projection settings; Unity projects through the camera's real
            // settings, so results match only this fixed view.
            Vector3 d = position - transform.position;
            float s = Screen.height / 2f;
            return new Vector3(d.x * s + Screen.width / 2f, d.y * s + Screen.height / 2f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float s = Screen.height / 2f;
            return transform.position + new Vector3((position.x - Screen.width / 2f) / s, (position.y - Screen.height / 2f) / s, position.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Animation : Behaviour { }

    public enum WrapMode { Loop = 2 }

    public struct RaycastHit
    {
        public Collider collider { get; }

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
}
