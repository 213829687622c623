// Stand-in for Unity: 2D physics with no gravity, axis-aligned box colliders and enter events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float drag;
        private Vector2 force;

        public Vector2 position {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force) { this.force += force; }

        // A mass of 1: the force changes the velocity, drag damps it, the velocity moves the body.
        internal void Step(float dt) {
            velocity = (velocity + force * dt) * (1f / (1f + dt * drag));
            force = Vector2.zero;
            position += velocity * dt;
        }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(Vector2 centre, Vector2 halfSize) {
            Vector2 distance = (Vector2)transform.position - centre;
            return System.Math.Abs(distance.x) < size.x / 2f + halfSize.x && System.Math.Abs(distance.y) < size.y / 2f + halfSize.y;
        }
    }

    public class Collision2D {
        public Collider2D collider { get; internal set; }
    }

    public struct LayerMask {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics2D {
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// Only enabled box colliders on active objects are tested here, whereas Unity's query
        /// covers every Collider2D shape.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) {
            return Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Nearest(c, point) <= radius).ToArray();
        }

        private static float Nearest(BoxCollider2D box, Vector2 point) {
            Vector2 centre = box.transform.position;
            var nearest = new Vector2(System.Math.Clamp(point.x, centre.x - box.size.x / 2f, centre.x + box.size.x / 2f),
                System.Math.Clamp(point.y, centre.y - box.size.y / 2f, centre.y + box.size.y / 2f));
            return (nearest - point).magnitude;
        }

        private static List<BoxCollider2D> Colliders() { return Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled).ToList(); }

        /// <summary>
        /// Moves the bodies, then tells the scripts of both objects of each pair that starts to overlap,
        /// where one of them has a body: OnTriggerEnter2D if either is a trigger, else OnCollisionEnter2D.
        /// </summary>
        internal static void Step() {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) { body.Step(Time.fixedDeltaTime); }
            List<BoxCollider2D> colliders = Colliders();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || a.gameObject == b.gameObject) { continue; }
                    if (a.GetComponentInParent<Rigidbody2D>() == null && b.GetComponentInParent<Rigidbody2D>() == null) { continue; }
                    if (!a.Overlaps(b.transform.position, b.size / 2f)) { continue; }
                    now.Add((a, b));
                    if (touching.Contains((a, b))) { continue; }
                    if (a.isTrigger || b.isTrigger) {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    } else {
                        // Solid contacts only send messages here, so the bodies keep their
                        // velocities and pass through each other, whereas Unity's solver would
                        // push them apart.
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
            }
            touching = now;
        }
    }
}
