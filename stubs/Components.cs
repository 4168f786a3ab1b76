// Stand-in for the Unity components the scripts hold: camera, bodies, colliders, renderers, the
// debug log and the inspector attributes. Physics.Raycast tests rays against the boxes in the
// scene, axis-aligned; nothing is rendered or simulated.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// First camera on an active object; Unity also requires the MainCamera tag.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
        public void ResetAspect() { }
    }

    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyInterpolation interpolation;
    }

    public class Collider : Behaviour { }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            // Moves by the full motion with no collision, slope or step handling, unlike Unity.
            if (enabled) transform.position += motion;
        }
    }

    /// <summary>An axis-aligned box around its transform's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            float mejor = maxDistance;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
            {
                var c = box.transform.position + box.center;
                // Because entry starts at 0, a ray whose origin is inside a box hits it at the
                // origin; Unity's Raycast does not detect colliders that contain the origin.
                float entrada = 0, salida = maxDistance;
                bool corta = true;
                for (int i = 0; i < 3 && corta; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
                    float v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float min = (i == 0 ? c.x - box.size.x / 2 : i == 1 ? c.y - box.size.y / 2 : c.z - box.size.z / 2);
                    float max = min + (i == 0 ? box.size.x : i == 1 ? box.size.y : box.size.z);
                    if (Math.Abs(v) < 1e-8f) { corta = o >= min && o <= max; continue; }
                    float t1 = (min - o) / v, t2 = (max - o) / v;
                    entrada = Math.Max(entrada, Math.Min(t1, t2));
                    salida = Math.Min(salida, Math.Max(t1, t2));
                    corta = entrada <= salida;
                }
                if (corta && entrada <= mejor)
                {
                    mejor = entrada;
                    hitInfo = new RaycastHit { point = origin + d * entrada, collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class LineRenderer : Behaviour
    {
        public int positionCount;
        public void SetPositions(Vector3[] positions) { }
    }

    public class SkinnedMeshRenderer : Behaviour { }
    public class Canvas : Behaviour { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
