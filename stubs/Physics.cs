// Stand-in for UnityEngine's physics: sphere colliders only, OnTriggerEnter sent to both objects
// when two begin to overlap, Physics.Linecast, Rigidbody's two flags and LayerMask names. No forces
// or gravity are simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 world_center => transform.position + center;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        internal static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        /// <summary>
        /// The nearest collider that the segment enters, ignoring one that holds the start point.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float length = Vector3.Distance(start, end);
            if (length == 0f)
            {
                return false;
            }
            Vector3 direction = (end - start) / length;
            bool found = false;
            foreach (SphereCollider sphere in Engine.live<SphereCollider>())
            {
                Vector3 from_center = start - sphere.world_center;
                float outside = Vector3.Dot(from_center, from_center) - sphere.radius * sphere.radius;
                if (outside <= 0f)
                {
                    continue;
                }
                float along = Vector3.Dot(from_center, direction);
                float discriminant = along * along - outside;
                if (discriminant < 0f)
                {
                    continue;
                }
                float distance = -along - (float)Math.Sqrt(discriminant);
                if (distance >= 0f && distance <= length && (!found || distance < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { collider = sphere, point = start + direction * distance, distance = distance };
                }
            }
            return found;
        }

        /// <summary>
        /// Any two sphere colliders count here, with no trigger flag or Rigidbody needed as in
        /// Unity, and no OnTriggerExit or OnTriggerStay is ever sent.
        /// </summary>
        internal static void check_triggers()
        {
            List<SphereCollider> spheres = Engine.live<SphereCollider>();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < spheres.Count; i++)
            {
                for (int j = i + 1; j < spheres.Count; j++)
                {
                    SphereCollider a = spheres[i];
                    SphereCollider b = spheres[j];
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.world_center, b.world_center) > a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    now.Add((b, a));
                    if (!touching.Contains((a, b)))
                    {
                        a.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                        b.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            touching = now;
        }
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

        /// <summary>
        /// Each layer name gets one number, user layers from 8 on.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name gets a new number here, unlike Unity, which returns -1 for it.
            if (!layers.TryGetValue(layerName, out int layer))
            {
                layer = layers.Count + 7;
                layers[layerName] = layer;
            }
            return layer;
        }
    }
}
