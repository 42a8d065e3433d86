// Stand-in for the Unity engine (own code, not Unity's): plain 2D physics. Bodies move by their
// velocity and pass through each other; overlapping shapes send the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;
        public bool isKinematic;

        /// <summary>
        /// The change lands at once with a fixed 0.02 step, whereas Unity's default Force mode
        /// applies the force during the next physics step.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic)
            {
                velocity += force / mass * 0.02f;
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        // An axis-aligned shape at its object's world position, sized by its own localScale.
        struct Shape
        {
            public Collider2D collider;
            public Vector2 centre, half;
            public bool circle, body;
        }

        static readonly bool[,] ignored = new bool[32, 32];
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static HashSet<(Collider2D, Collider2D)> ended = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        static List<Shape> Shapes()
        {
            var shapes = new List<Shape>();
            foreach (GameObject go in GameObject.all)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                Vector3 scale = go.transform.localScale;
                foreach (Component c in go.components)
                {
                    // Only a Rigidbody2D on the same object makes a shape a body here; in Unity a
                    // collider on a child belongs to the nearest Rigidbody2D up the hierarchy.
                    var s = new Shape { collider = c as Collider2D, centre = go.transform.position, body = go.GetComponent<Rigidbody2D>() != null };
                    if (c is CircleCollider2D circle)
                    {
                        float r = circle.radius * MathF.Max(MathF.Abs(scale.x), MathF.Abs(scale.y));
                        s.half = new Vector2(r, r);
                        s.circle = true;
                    }
                    else if (c is BoxCollider2D box)
                    {
                        s.half = new Vector2(box.size.x * MathF.Abs(scale.x), box.size.y * MathF.Abs(scale.y)) / 2;
                    }
                    if (s.collider != null && s.collider.enabled && s.half.x > 0 && s.half.y > 0)
                    {
                        shapes.Add(s);
                    }
                }
            }
            return shapes;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (!a.circle && !b.circle)
            {
                return MathF.Abs(a.centre.x - b.centre.x) < a.half.x + b.half.x && MathF.Abs(a.centre.y - b.centre.y) < a.half.y + b.half.y;
            }
            if (!a.circle)
            {
                (a, b) = (b, a);
            }
            Vector2 nearest = b.circle ? b.centre : new Vector2(Mathf.Clamp(a.centre.x, b.centre.x - b.half.x, b.centre.x + b.half.x), Mathf.Clamp(a.centre.y, b.centre.y - b.half.y, b.centre.y + b.half.y));
            float reach = a.half.x + (b.circle ? b.half.x : 0);
            return Vector2.Distance(a.centre, nearest) < reach;
        }

        // Moves the bodies, works out the step's contacts, then sends Enter, Stay and Exit.
        internal static void Step()
        {
            foreach (GameObject go in GameObject.all)
            {
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (rb != null && go.activeInHierarchy)
                {
                    rb.velocity /= 1 + 0.02f * rb.drag;
                    go.transform.position += (Vector3)(rb.velocity * 0.02f);
                }
            }
            List<Shape> shapes = Shapes();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = 0; shapes[i].body && j < shapes.Count; j++)
                {
                    Collider2D a = shapes[i].collider, b = shapes[j].collider;
                    if (j != i && !(shapes[j].body && j < i) && a.gameObject != b.gameObject && !ignored[a.gameObject.layer, b.gameObject.layer] && Overlap(shapes[i], shapes[j]))
                    {
                        now.Add((a, b));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = contacts;
            var exits = ended.Concat(before.Where(pair => !now.Contains(pair))).ToArray();
            ended.Clear();
            contacts = now;
            foreach (var pair in exits)
            {
                Send(pair, "Exit");
            }
            foreach (var pair in now.ToArray())
            {
                Send(pair, before.Contains(pair) ? "Stay" : "Enter");
            }
        }

        // A contact ends when one side goes inactive, so one that is active again enters anew.
        internal static void EndInactive()
        {
            foreach (var pair in contacts.Where(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy).ToArray())
            {
                contacts.Remove(pair);
                ended.Add(pair);
            }
        }

        static void Send((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Deliver(pair.a, pair.b, trigger, phase);
            Deliver(pair.b, pair.a, trigger, phase);
        }

        static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            object arg = trigger ? other : new Collision2D { gameObject = other.gameObject };
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour b && !self.gameObject.destroyed)
                {
                    Engine.Call(b, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
                }
            }
        }

        // The nearest collider on a layer in the mask that the ray enters within the distance;
        // colliders that hold the origin are skipped.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var hit = new RaycastHit2D { distance = distance };
            foreach (Shape s in Shapes())
            {
                float t = (layerMask >> s.collider.gameObject.layer & 1) == 0 ? -1 : Enter(s, origin, d);
                if (t >= 0 && t <= hit.distance)
                {
                    hit = new RaycastHit2D { collider = s.collider, point = origin + d * t, distance = t };
                }
            }
            return hit.collider == null ? default : hit;
        }

        static float Enter(Shape s, Vector2 o, Vector2 d)
        {
            if (s.circle)
            {
                Vector2 m = o - s.centre;
                float b = m.x * d.x + m.y * d.y, c = m.x * m.x + m.y * m.y - s.half.x * s.half.x;
                return c <= 0 || b * b - c < 0 ? -1 : -b - MathF.Sqrt(b * b - c);
            }
            float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float lo = (axis == 0 ? s.centre.x : s.centre.y) - (axis == 0 ? s.half.x : s.half.y);
                float hi = lo + 2 * (axis == 0 ? s.half.x : s.half.y);
                if (MathF.Abs(da) < 1e-7f)
                {
                    if (oa <= lo || oa >= hi)
                    {
                        return -1;
                    }
                    continue;
                }
                enter = MathF.Max(enter, MathF.Min((lo - oa) / da, (hi - oa) / da));
                leave = MathF.Min(leave, MathF.Max((lo - oa) / da, (hi - oa) / da));
            }
            return enter >= 0 && enter <= leave ? enter : -1;
        }
    }
}
