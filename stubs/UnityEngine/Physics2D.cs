// Stand-in for the Unity engine's 2D physics: colliders are boxes, rigidbodies move by their
// velocity, and trigger messages are sent when two boxes, one a trigger, start or stop overlapping.
// No gravity and no solid collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        internal virtual Vector2 Size => new Vector2(1, 1);

        internal Vector2 Min => (Vector2)transform.position + offset - Size * 0.5f;
        internal Vector2 Max => (Vector2)transform.position + offset + Size * 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static bool queriesStartInColliders = true;
        internal static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();

        private static Collider2D[] Colliders() => Host.Live<Collider2D>().Where(c => c.enabled).ToArray();

        // The nearest collider on the mask's layers that the ray meets within distance.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            float length = Vector2.Distance(direction, new Vector2(0, 0));
            float[] o = { origin.x, origin.y };
            float[] d = { direction.x / length, direction.y / length };
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float[] min = { c.Min.x, c.Min.y };
                float[] max = { c.Max.x, c.Max.y };
                bool inside = o[0] >= min[0] && o[0] <= max[0] && o[1] >= min[1] && o[1] <= max[1];
                if (inside && !queriesStartInColliders) continue;
                float near = 0, far = distance;
                for (int axis = 0; axis < 2 && near <= far; axis++)
                {
                    if (d[axis] == 0)
                    {
                        if (o[axis] < min[axis] || o[axis] > max[axis]) far = -1;
                        continue;
                    }
                    float t1 = (min[axis] - o[axis]) / d[axis];
                    float t2 = (max[axis] - o[axis]) / d[axis];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hit.collider = c;
                }
            }
            return hit;
        }

        internal static void Step()
        {
            foreach (Rigidbody2D rb in Host.Live<Rigidbody2D>())
            {
                rb.transform.position = (Vector2)rb.transform.position + rb.velocity * Time.deltaTime;
            }
            Collider2D[] colliders = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !(a.isTrigger || b.isTrigger)) continue;
                    if (a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y) now.Add((a, b));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Except(overlaps).ToArray()) Tell("OnTriggerEnter2D", a, b);
            foreach ((Collider2D a, Collider2D b) in overlaps.Except(now).ToArray()) Tell("OnTriggerExit2D", a, b);
            overlaps = now;
        }

        private static void Tell(string message, Collider2D a, Collider2D b)
        {
            Host.SendAll(a.gameObject, message, b);
            Host.SendAll(b.gameObject, message, a);
        }
    }
}
