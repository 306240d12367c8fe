// Stand-in for the Unity engine: simple 2D physics in the fixed step. Bodies move by their velocity
// with linear drag and no gravity; circle colliders that start to overlap send OnTriggerEnter2D or
// OnCollisionEnter2D, and solid ones are pushed apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force, Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;

        public float rotation
        {
            get { return transform.rotation.angle; }
            set { transform.rotation = new Quaternion(value); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // No mass divides the force, so each body acts as if its mass were 1; Unity divides by
            // the mass in both modes.
            velocity += force * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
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

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        internal static void Reset() { touching.Clear(); }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                body.velocity = body.velocity * (1f / (1f + dt * body.drag));
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            List<CircleCollider2D> colliders = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = Body(a), bodyB = Body(b);
                    if (a.gameObject == b.gameObject || (bodyA == null && bodyB == null))
                    {
                        continue;
                    }
                    Vector2 apart = a.transform.position - b.transform.position;
                    float overlap = a.radius + b.radius - apart.magnitude;
                    if (overlap <= 0f)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger)
                    {
                        Separate(bodyA, bodyB, apart.magnitude > 1e-5f ? apart.normalized : new Vector2(1, 0), overlap);
                    }
                    if (!touching.Contains((a, b)))
                    {
                        Contact(a, b, trigger);
                        Contact(b, a, trigger);
                    }
                }
            }
            // Pairs that no longer overlap just leave the set; no exit or stay messages are sent,
            // unlike Unity's OnTriggerExit2D, OnCollisionExit2D and their Stay forms.
            touching = now;
        }

        static Rigidbody2D Body(Component c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }

        // Pushes solid bodies out of each other, each half the way when both can move.
        static void Separate(Rigidbody2D a, Rigidbody2D b, Vector2 direction, float overlap)
        {
            float share = a != null && b != null ? 0.5f : 1f;
            if (a != null)
            {
                // Only positions move and velocities stay as they were, while Unity's solver also
                // changes the velocities of bodies in contact.
                a.transform.position += (Vector3)(direction * (overlap * share));
            }
            if (b != null)
            {
                b.transform.position -= (Vector3)(direction * (overlap * share));
            }
        }

        static void Contact(Collider2D self, Collider2D other, bool trigger)
        {
            if (self == null || other == null || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            if (trigger)
            {
                Engine.SendTo(self.gameObject, "OnTriggerEnter2D", other);
            }
            else
            {
                Engine.SendTo(self.gameObject, "OnCollisionEnter2D", new Collision2D { collider = other });
            }
        }
    }
}
