// Stand-in for Unity's 2D physics: gravity, standing on bodiless ground, triggers and raycasts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        public float mass = 1;
        /// <summary>Linear drag, as Unity's inspector sets it: the velocity falls off by 1 / (1 + dt * drag) a step.</summary>
        public float drag;

        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector2 min { get; }
        internal abstract Vector2 max { get; }

        internal bool Overlaps(Collider2D o) => min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        Vector2 Center => transform.position + new Vector3(offset.x * transform.lossyScale.x, offset.y * transform.lossyScale.y);
        Vector2 Half => new Vector2(Mathf.Abs(size.x * transform.lossyScale.x) / 2, Mathf.Abs(size.y * transform.lossyScale.y) / 2);
        internal override Vector2 min => Center - Half;
        internal override Vector2 max => Center + Half;
    }

    public struct Ray2D
    {
        public Vector2 origin;
        public Vector2 direction;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> pairs = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The nearest collider on a layer of the mask that the segment crosses.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
            // Disabled colliders still count here, unlike Unity, which casts only against enabled
            // ones.
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float enter = 0, exit = distance;
                float[] o = { origin.x, origin.y }, dir = { d.x, d.y }, lo = { c.min.x, c.min.y }, hi = { c.max.x, c.max.y };
                for (int i = 0; i < 2; i++)
                {
                    if (Mathf.Abs(dir[i]) < 1e-6f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i])
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    float a = (lo[i] - o[i]) / dir[i], b = (hi[i] - o[i]) / dir[i];
                    enter = System.Math.Max(enter, System.Math.Min(a, b));
                    exit = System.Math.Min(exit, System.Math.Max(a, b));
                }
                if (enter <= exit && enter < best.distance)
                {
                    best = new RaycastHit2D { collider = c, distance = enter };
                }
            }
            return best;
        }

        /// <summary>One fixed step: bodies move, Dynamic ones land on ground, then triggers get their messages.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            Collider2D[] all = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            Collider2D[] ground = all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToArray();
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>().Where(rb => rb.bodyType != RigidbodyType2D.Static))
            {
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                {
                    rb.velocity.y -= 9.81f * rb.gravityScale * dt;
                }
                rb.velocity = rb.velocity * (1 / (1 + dt * rb.drag));
                rb.transform.position += (Vector3)(rb.velocity * dt);
                foreach (Collider2D own in rb.gameObject.components.OfType<Collider2D>().Where(c => !c.isTrigger))
                {
                    foreach (Collider2D g in ground)
                    {
                        // Only lifts a falling Dynamic body onto the top of ground it overlaps.
                        // Walls, ceilings and other bodies do not stop it, and no collision
                        // messages are sent, unlike Unity's solver.
                        if (rb.bodyType == RigidbodyType2D.Dynamic && rb.velocity.y < 0 && own.Overlaps(g))
                        {
                            rb.transform.position += new Vector3(0, g.max.y - own.min.y);
                            rb.velocity.y = 0;
                        }
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Needs no Rigidbody2D on either collider, unlike Unity, where one of the pair
                    // must have one for trigger messages.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.gameObject.activeInHierarchy
                        || !b.gameObject.activeInHierarchy || !a.Overlaps(b))
                    {
                        continue;
                    }
                    string message = pairs.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    now.Add((a, b));
                    Engine.SendAll(a.gameObject, message, b);
                    Engine.SendAll(b.gameObject, message, a);
                }
            }
            // A pair that stopped overlapping is simply dropped, and no OnTriggerExit2D is sent,
            // unlike Unity.
            pairs = now;
        }
    }
}
