// Stand-in for the Unity engine, written for this project: plain rigid bodies and sphere triggers,
// no real physics engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    /// <summary>Mass and inertia 1; forces added during a frame act at the next physics step.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;
        public bool isKinematic;
        Vector3 force, torque;

        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) =>
            force += mode == ForceMode.Force ? f * Time.deltaTime : f;

        public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * f, mode);

        public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) =>
            torque += mode == ForceMode.Force ? t * Time.deltaTime : t;

        /// <summary>
        /// No gravity acts in this stub, unlike Unity, where a Rigidbody falls unless useGravity is
        /// off.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                velocity = (velocity + force) * Mathf.Clamp(1 - drag * dt, 0, 1);
                angularVelocity += torque;
                transform.position += velocity * dt;
                float w = angularVelocity.magnitude;
                if (w > 1e-6f)
                    transform.rotation = Quaternion.AngleAxis(w * dt * 180 / (float)System.Math.PI, angularVelocity) * transform.rotation;
            }
            force = torque = Vector3.zero;
        }
    }

    /// <summary>A sphere of radius around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            var active = Engine.sceneObjects.Where(g => g.activeInHierarchy).ToList();
            foreach (GameObject g in active) g.GetComponent<Rigidbody>()?.Integrate(Time.deltaTime);
            var live = active.SelectMany(g => g.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Any pair with a trigger counts here, unlike Unity, which also needs a
                    // Rigidbody on one of the two colliders.
                    if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var p in now.Where(p => !contacts.Contains(p)).ToList()) Send(p, "OnTriggerEnter");
            foreach (var p in contacts.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)).ToList())
                Send(p, "OnTriggerExit");
            contacts = now;
        }

        static void Send((Collider a, Collider b) p, string message)
        {
            foreach (MonoBehaviour m in p.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(m, message, p.b);
            foreach (MonoBehaviour m in p.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(m, message, p.a);
        }
    }
}
