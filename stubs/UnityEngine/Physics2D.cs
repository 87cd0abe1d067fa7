// Stand-in for Unity's 2D physics (UnityEngine): a host that no registry serves. Bodies move by their
// velocity, with mass 1 and no gravity; overlapping BoxCollider2D boxes get the trigger and collision
// messages, with no collision response.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        Vector2? moveTo;

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        /// <summary>A kinematic body takes no force.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (!isKinematic)
                velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }

        /// <summary>The body gets there at the next physics step.</summary>
        public void MovePosition(Vector2 position) { moveTo = position; }

        internal void Step(float dt)
        {
            Vector2 next = moveTo ?? (Vector2)transform.position + velocity * dt;
            transform.position = new Vector3(next.x, next.y, transform.position.z);
            moveTo = null;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    static class Physics2D
    {
        static HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>> contacts = new HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>>();

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Host.Live<Rigidbody2D>())
                body.Step(dt);

            List<BoxCollider2D> boxes = Host.Live<BoxCollider2D>();
            var now = new HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // Two boxes of one body, or two without a body, never meet.
                    if (Body(boxes[i]) == Body(boxes[j]) || !Overlap(boxes[i], boxes[j]))
                        continue;
                    var pair = new KeyValuePair<BoxCollider2D, BoxCollider2D>(boxes[i], boxes[j]);
                    now.Add(pair);
                    if (!contacts.Contains(pair))
                        Meet(pair.Key, pair.Value, true);
                }
            }
            foreach (var pair in contacts)
            {
                if (!now.Contains(pair))
                    Meet(pair.Key, pair.Value, false);
            }
            contacts = now;
        }

        static Rigidbody2D Body(Collider2D box)
        {
            for (Transform t = box.transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                if (body != null)
                    return body;
            }
            return null;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            // The box size here ignores the transform's scale and has no offset, unlike Unity,
            // where a BoxCollider2D is scaled by its transform and placed at its offset.
            return Mathf.Abs(d.x) < (a.size.x + b.size.x) * 0.5f && Mathf.Abs(d.y) < (a.size.y + b.size.y) * 0.5f;
        }

        /// <summary>A pair that parts gets OnTriggerExit2D only while both boxes are still on.</summary>
        static void Meet(BoxCollider2D a, BoxCollider2D b, bool enter)
        {
            if (!a.Alive || !b.Alive || !a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
                return;
            bool trigger = a.isTrigger || b.isTrigger;
            // Two solid boxes that part send nothing here, and no Stay messages are ever sent,
            // unlike Unity, which sends OnCollisionExit2D and the Stay messages.
            if (!trigger && !enter)
                return;
            string message = trigger ? (enter ? "OnTriggerEnter2D" : "OnTriggerExit2D") : "OnCollisionEnter2D";
            a.gameObject.SendMessage(message, trigger ? (object)b : new Collision2D { collider = b }, SendMessageOptions.DontRequireReceiver);
            b.gameObject.SendMessage(message, trigger ? (object)a : new Collision2D { collider = a }, SendMessageOptions.DontRequireReceiver);
        }
    }
}
