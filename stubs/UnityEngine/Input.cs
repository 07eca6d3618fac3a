// Stands in for the Unity engine, which cannot run here: input, read from what the host gives for
// the frame, and the raycast that finds the object under a screen point.
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Home = 278
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Host.Keys.Contains(key);
        }

        public static int touchCount
        {
            get { return Host.Touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return Host.Touches[index];
        }

        public static Vector3 mousePosition
        {
            get { return Host.MousePosition; }
        }
    }

    public struct Ray
    {
        internal Vector3 origin;
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    /// <summary>
    /// An orthographic camera with one world unit to a screen pixel.
    /// </summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = position };
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the first active object whose box, its position plus or minus half its localScale
        /// in x and y, holds the ray's point.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            var hit = GameObject.all.FirstOrDefault(g => g.activeInHierarchy &&
                System.Math.Abs(g.transform.position.x - ray.origin.x) <= g.transform.localScale.x / 2 &&
                System.Math.Abs(g.transform.position.y - ray.origin.y) <= g.transform.localScale.y / 2);
            hitInfo = new RaycastHit { transform = hit?.transform };
            return hit != null;
        }
    }
}
