// A plain stand-in for the Unity engine: rays, box-shaped colliders and ray casts against them.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class Collider : Component
    {
        public bool enabled = true;

        // The box in the object's own units, before position and scale; false when there is none.
        internal virtual bool LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
            return false;
        }

        // The box in the world: moved and scaled with the transform, rotation ignored.
        internal bool WorldBox(out Vector3 min, out Vector3 max)
        {
            min = Vector3.zero;
            max = Vector3.zero;
            Vector3 center;
            Vector3 size;
            if (!LocalBox(out center, out size))
            {
                return false;
            }
            Vector3 s = transform.localScale;
            Vector3 c = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
            // Unity's box colliders turn with the transform, but here the box always stays aligned
            // to the world axes.
            Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            min = c - half;
            max = c + half;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool LocalBox(out Vector3 center, out Vector3 size)
        {
            center = this.center;
            size = this.size;
            return true;
        }
    }

    // Uses the box around the mesh of the object's MeshFilter.
    public class MeshCollider : Collider
    {
        /// <summary>
        /// Unity's MeshCollider tests the mesh's own triangles; this stub hits anywhere inside the
        /// box around them, so a ray can hit empty corners of that box.
        /// </summary>
        internal override bool LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter == null || filter.mesh == null || filter.mesh.vertices.Length == 0)
            {
                return false;
            }
            Bounds b = filter.mesh.bounds;
            center = b.center;
            size = b.size;
            return true;
        }
    }

    public static class Physics
    {
        // The nearest enabled collider of the scene whose box the ray enters in front of its origin.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            double best = double.MaxValue;
            foreach (GameObject go in GameObject.scene)
            {
                foreach (Component c in go.components)
                {
                    Collider col = c as Collider;
                    Vector3 min;
                    Vector3 max;
                    if (col == null || !col.enabled || !col.WorldBox(out min, out max))
                    {
                        continue;
                    }
                    double t;
                    if (Enter(ray, min, max, out t) && t < best)
                    {
                        best = t;
                        found = true;
                        hitInfo.transform = col.transform;
                    }
                }
            }
            return found;
        }

        // Slab test: the distance at which the ray enters the box, which must be ahead of the origin.
        private static bool Enter(Ray ray, Vector3 min, Vector3 max, out double enter)
        {
            double tNear = double.NegativeInfinity;
            double tFar = double.PositiveInfinity;
            enter = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                double o = Pick(ray.origin, axis);
                double d = Pick(ray.direction, axis);
                double lo = Pick(min, axis);
                double hi = Pick(max, axis);
                if (Math.Abs(d) < 1e-12)
                {
                    if (o < lo || o > hi)
                    {
                        return false;
                    }
                    continue;
                }
                double t1 = (lo - o) / d;
                double t2 = (hi - o) / d;
                if (t1 > t2)
                {
                    double swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                tNear = Math.Max(tNear, t1);
                tFar = Math.Min(tFar, t2);
                if (tNear > tFar)
                {
                    return false;
                }
            }
            if (tNear < 0)
            {
                return false;
            }
            enter = tNear;
            return true;
        }

        private static double Pick(Vector3 v, int axis)
        {
            if (axis == 0)
            {
                return v.x;
            }
            if (axis == 1)
            {
                return v.y;
            }
            return v.z;
        }
    }
}
