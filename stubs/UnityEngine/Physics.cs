// Stand-in for Unity's physics: Rigidbody, Collider (a box), Collision and a plain step (Unity can't be had here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    /// <summary>
    /// Moves its object by velocity, gravity and drag.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass;                           //An impulse changes the speed at once
        }
    }

    /// <summary>
    /// A box of the given size round its object's position (host).
    /// </summary>
    public class Collider : Component
    {
        /// <summary>
        /// An axis-aligned box that ignores rotation and scale; in Unity Collider is an abstract
        /// base, and boxes are BoxCollider.
        /// </summary>
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public bool isTrigger;
    }

    /// <summary>
    /// What a contact message says of the other object.
    /// </summary>
    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    internal static class Physics
    {
        private const float Gravity = 9.81f;
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Clear()
        {
            contacts.Clear();
        }

        internal static void Step(List<GameObject> shown, float dt)
        {
            foreach (Rigidbody body in shown.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                if (body.useGravity)
                {
                    body.velocity.y -= Gravity * dt;
                }
                body.velocity *= Math.Max(0f, 1f - body.drag * dt);
                body.transform.position += body.velocity * dt;
            }
            List<Collider> boxes = shown.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            foreach (Collider a in boxes)
            {
                Rigidbody body = a.GetComponent<Rigidbody>();
                if (body == null)
                {
                    continue;
                }
                foreach (Collider b in boxes.Where(b => b != a && Touch(a, b)))
                {
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && b.GetComponent<Rigidbody>() == null)
                    {
                        // Only static boxes push back, so two bodies pass through each other,
                        // unlike Unity, where non-trigger rigidbodies collide.
                        PushOut(a, b, body);                        //Ground and walls hold bodies back
                    }
                    (Collider, Collider) pair = a.id < b.id ? (a, b) : (b, a);
                    if (touching.Add(pair) && !contacts.Contains(pair))
                    {
                        // Only Enter messages are sent; Unity also sends Stay and Exit messages.
                        Enter(a, b, trigger);                       //First step of a contact
                        Enter(b, a, trigger);
                    }
                }
            }
            contacts = touching;
        }

        private static bool Touch(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 reach = (a.size + b.size) / 2f;
            const float touch = 1e-4f;
            return Math.Abs(d.x) <= reach.x + touch && Math.Abs(d.y) <= reach.y + touch && Math.Abs(d.z) <= reach.z + touch;
        }

        private static void PushOut(Collider a, Collider b, Rigidbody body)
        {
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 reach = (a.size + b.size) / 2f;
            float[] depth = { reach.x - Math.Abs(d.x), reach.y - Math.Abs(d.y), reach.z - Math.Abs(d.z) };
            float[] side = { d.x < 0f ? -1f : 1f, d.y < 0f ? -1f : 1f, d.z < 0f ? -1f : 1f };
            int axis = Array.IndexOf(depth, depth.Min());
            if (depth[axis] <= 0f)
            {
                return;
            }
            var push = new float[3];
            push[axis] = depth[axis] * side[axis];
            body.transform.position += new Vector3(push[0], push[1], push[2]);
            float[] v = { body.velocity.x, body.velocity.y, body.velocity.z };
            if (v[axis] * side[axis] < 0f)
            {
                v[axis] = 0f;                                       //Loses its speed into the box
            }
            body.velocity = new Vector3(v[0], v[1], v[2]);
        }

        private static void Enter(Collider self, Collider other, bool trigger)
        {
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (trigger)
                {
                    Engine.Send(script, "OnTriggerEnter", other);
                }
                else
                {
                    Engine.Send(script, "OnCollisionEnter", new Collision(other.gameObject));
                }
            }
        }
    }
}
