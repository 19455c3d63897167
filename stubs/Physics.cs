// Stand-in for the Unity engine, not Unity's code: plain physics as the scripts in src/ call it.
// Every collider is an axis-aligned box from its object's position and scale.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger { get; set; }

        /// <summary>
        /// Unity's colliders have their own size and centre and turn with the object; here rotation
        /// is ignored and the box is the object's scale.
        /// </summary>
        internal Vector3 min => transform.position - transform.localScale / 2;
        internal Vector3 max => transform.position + transform.localScale / 2;

        internal bool Overlaps(Collider other)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (min[axis] >= other.max[axis] || other.min[axis] >= max[axis])
                {
                    return false;
                }
            }
            return true;
        }
    }

    public sealed class BoxCollider : Collider
    {
    }

    public sealed class CharacterController : Collider
    {
        /// <summary>
        /// Moves axis by axis; a step that would put it inside a non-trigger collider is not taken.
        /// </summary>
        public void Move(Vector3 motion)
        {
            // A blocked axis step is dropped whole, where Unity moves up to the contact and
            // returns CollisionFlags: falling 0.3 with the floor 0.1 below leaves the box 0.1
            // above it.
            foreach (var step in new[] { new Vector3(motion.x, 0, 0), new Vector3(0, motion.y, 0), new Vector3(0, 0, motion.z) })
            {
                Vector3 before = transform.position;
                transform.position += step;
                if (Physics.Solids().Any(c => c != this && Overlaps(c)))
                {
                    transform.position = before;
                }
            }
        }
    }

    public struct RaycastHit
    {
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        private static HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> Solids() => Host.ActiveComponents().OfType<Collider>().Where(c => !c.isTrigger);

        /// <summary>
        /// Non-trigger colliders only; one that holds the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            // hitInfo stays empty, where Unity fills it with the hit point, normal, distance and
            // collider.
            hitInfo = default;
            Vector3 unit = direction / direction.magnitude;
            foreach (var box in Solids())
            {
                float near = 0.0f;
                float far = maxDistance;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    inside &= origin[axis] > box.min[axis] && origin[axis] < box.max[axis];
                    float t1 = (box.min[axis] - origin[axis]) / unit[axis];
                    float t2 = (box.max[axis] - origin[axis]) / unit[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            return Host.ActiveComponents().OfType<Collider>().Any(box =>
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    return false;
                }
                float squared = 0.0f;
                for (int axis = 0; axis < 3; axis++)
                {
                    float gap = position[axis] - Mathf.Clamp(position[axis], box.min[axis], box.max[axis]);
                    squared += gap * gap;
                }
                return squared <= radius * radius;
            });
        }

        /// <summary>
        /// Sends OnTriggerEnter and OnTriggerExit to both sides when a collider starts or stops
        /// overlapping a trigger.
        /// </summary>
        internal static void SendTriggerMessages()
        {
            var colliders = Host.ActiveComponents().OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>(
                from trigger in colliders where trigger.isTrigger
                from other in colliders where !other.isTrigger && trigger.Overlaps(other)
                select (trigger, other));

            foreach (var (trigger, other) in now.Except(touching))
            {
                Send(trigger, "OnTriggerEnter", other);
            }
            foreach (var (trigger, other) in touching.Except(now))
            {
                if (trigger && other)
                {
                    Send(trigger, "OnTriggerExit", other);
                }
            }
            touching = now;
        }

        static void Send(Collider trigger, string message, Collider other)
        {
            foreach (var component in trigger.gameObject.components.ToList())
            {
                Host.Call(component, message, other);
            }
            foreach (var component in other.gameObject.components.ToList())
            {
                Host.Call(component, message, trigger);
            }
        }

        internal static void Reset()
        {
            touching.Clear();
        }
    }
}
