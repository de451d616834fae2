// Stand-in for the Unity engine's physics: axis-aligned box colliders, a layer per GameObject,
// Raycast and SphereCast against the boxes, Rigidbody gravity that comes to rest on top of a box,
// and OnCollisionStay for every overlapping pair of which one has a Rigidbody.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
    }

    public class Collider : Component { }

    /// <summary>
    /// An axis-aligned box of the given size around the transform's position.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box ignores the transform's rotation and scale, unlike Unity's BoxCollider, whose
        /// box turns and scales with its transform.
        /// </summary>
        internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Gravity is a fixed value along y here, while Unity reads it from Physics.gravity, which
        /// scripts can change.
        /// </summary>
        private const float gravity = -9.81f;

        private static IEnumerable<BoxCollider> Boxes(int mask)
        {
            return Engine.objects.Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0).SelectMany(g => g.components.OfType<BoxCollider>());
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return SphereCast(ray, 0f, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction query)
        {
            // The QueryTriggerInteraction argument is ignored in this stub, while in Unity it
            // decides whether trigger colliders are hit.
            return SphereCast(ray, 0f, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>
        /// The nearest box that the ray, widened by radius, meets within maxDistance. A box that
        /// holds the ray's origin is skipped.
        /// </summary>
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (BoxCollider box in Boxes(layerMask))
            {
                Vector3 min = box.Min, max = box.Max, o = ray.origin, d = ray.direction;
                if (o.x > min.x && o.x < max.x && o.y > min.y && o.y < max.y && o.z > min.z && o.z < max.z) continue;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3; i++)
                {
                    float lo = min[i] - radius, hi = max[i] + radius;
                    if (Math.Abs(d[i]) < 1e-9f)
                    {
                        if (o[i] < lo || o[i] > hi) { near = float.PositiveInfinity; break; }
                        continue;
                    }
                    float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > near) { near = t1; axis = i; }
                    far = Math.Min(far, t2);
                }
                if (axis < 0 || near > far || near < 0f || near > maxDistance || (found && near >= hitInfo.distance)) continue;
                Vector3 normal = Vector3.zero;
                normal[axis] = d[axis] > 0f ? -1f : 1f;
                hitInfo = new RaycastHit { distance = near, normal = normal, point = o + d * near - normal * radius, collider = box };
                found = true;
            }
            return found;
        }

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        /// <summary>
        /// Gravity moves each Rigidbody that uses it and rests it on the top of a box it lands in;
        /// then every overlapping pair with a Rigidbody gets OnCollisionStay.
        /// </summary>
        internal static void Step(float dt)
        {
            BoxCollider[] boxes = Boxes(-1).ToArray();
            foreach (Rigidbody rb in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
            {
                if (!rb.useGravity)
                {
                    rb.velocity = Vector3.zero;
                    continue;
                }
                rb.velocity += Vector3.up * (gravity * dt);
                Vector3 p = rb.transform.position + rb.velocity * dt;
                foreach (BoxCollider box in boxes)
                {
                    Vector3 min = box.Min, max = box.Max;
                    // A moving Rigidbody is stopped only by being set onto the top face of a box
                    // it enters, while Unity resolves contacts on every face.
                    if (box.transform.root == rb.transform.root || p.x < min.x || p.x > max.x || p.z < min.z || p.z > max.z || p.y < min.y || p.y > max.y) continue;
                    p.y = max.y;
                    rb.velocity = Vector3.zero;
                }
                rb.transform.position = p;
            }
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.transform.root == b.transform.root || (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) || !Overlap(a, b)) continue;
                    foreach (Component c in a.gameObject.components.ToArray()) Engine.Send(c, "OnCollisionStay", new Collision { collider = b });
                    foreach (Component c in b.gameObject.components.ToArray()) Engine.Send(c, "OnCollisionStay", new Collision { collider = a });
                }
            }
        }
    }
}
