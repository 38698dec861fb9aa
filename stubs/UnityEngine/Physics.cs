// Stand-in for Unity's physics side: Physics.Raycast against axis-aligned collider boxes, RaycastHit,
// Collider, BoxCollider, CharacterController, Rigidbody; and Canvas.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class BoxCollider : Collider { }
    public class CharacterController : Collider { }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
    }

    public class Canvas : Behaviour { }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
        }

        // A box that holds the origin is not hit, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Host.comps)
            {
                if (!(c is Collider col) || !col.enabled || !col.gameObject.live) continue;
                // The box is placed by size around center with no rotation or scale applied, while
                // Unity turns and scales a BoxCollider with its transform. A CharacterController
                // is tested as a box too, though Unity tests it as a capsule.
                Vector3 mid = col.transform.position + col.center, h = col.size * 0.5f;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = origin[i], v = d[i], lo = mid[i] - h[i], hi = mid[i] + h[i];
                    if (Math.Abs(v) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (miss || near > far || near < 0 || near > best) continue;
                best = near;
                found = true;
                hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = col };
            }
            return found;
        }
    }
}
