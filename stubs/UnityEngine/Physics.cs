// Stand-in for UnityEngine's camera and physics: Camera (a pinhole camera), Physics (raycast and overlap events), Collider, BoxCollider, SphereCollider, Collision, Rigidbody.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal float fieldOfView = 60;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.SceneComponents())
                    if (c is Camera && ((Camera)c).enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy) return (Camera)c;
                return null;
            }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float dx = (position.x / Screen.width * 2 - 1) * TanHalf * Aspect;
            float dy = (position.y / Screen.height * 2 - 1) * TanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(dx, dy, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1) / 2 * Screen.width,
                (p.y / (p.z * TanHalf) + 1) / 2 * Screen.height, p.z);
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool freezeRotation;
    }

    /// <summary>
    /// Holds only the other collider; Unity's Collision also carries contact points and relative
    /// velocity, which are absent here.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    /// <summary>Scaled by the transform; rotation is ignored.</summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal abstract float Cast(Ray ray);
        internal abstract Vector3 Closest(Vector3 p);
        internal abstract bool Overlaps(Collider other);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal Vector3 Half
        {
            get { Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
        }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c = WorldCenter, h = Half;
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        internal override float Cast(Ray ray)
        {
            Vector3 c = WorldCenter, h = Half;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }

        internal override bool Overlaps(Collider other)
        {
            BoxCollider box = other as BoxCollider;
            if (box == null) return other.Overlaps(this);
            Vector3 a = WorldCenter, b = box.WorldCenter, ha = Half, hb = box.Half;
            return Math.Abs(a.x - b.x) <= ha.x + hb.x && Math.Abs(a.y - b.y) <= ha.y + hb.y && Math.Abs(a.z - b.z) <= ha.z + hb.z;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c = WorldCenter, d = p - c;
            return d.magnitude <= WorldRadius ? p : c + d.normalized * WorldRadius;
        }

        internal override float Cast(Ray ray)
        {
            Vector3 oc = ray.origin - WorldCenter;
            float b = Vector3.Dot(oc, ray.direction), cc = Vector3.Dot(oc, oc) - WorldRadius * WorldRadius;
            if (cc <= 0) return -1;
            float disc = b * b - cc;
            if (disc < 0) return -1;
            float t = -b - (float)Math.Sqrt(disc);
            return t >= 0 ? t : -1;
        }

        internal override bool Overlaps(Collider other)
        {
            Vector3 c = WorldCenter;
            return Vector3.Distance(other.Closest(c), c) <= WorldRadius;
        }
    }

    public static class Physics
    {
        sealed class PairComparer : IEqualityComparer<KeyValuePair<Collider, Collider>>
        {
            public bool Equals(KeyValuePair<Collider, Collider> a, KeyValuePair<Collider, Collider> b)
            {
                return ReferenceEquals(a.Key, b.Key) && ReferenceEquals(a.Value, b.Value);
            }
            public int GetHashCode(KeyValuePair<Collider, Collider> p)
            {
                return RuntimeHelpers.GetHashCode(p.Key) * 31 + RuntimeHelpers.GetHashCode(p.Value);
            }
        }

        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>(new PairComparer());

        static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (Component c in Engine.SceneComponents())
                if (c is Collider && ((Collider)c).enabled && c.gameObject.activeInHierarchy) list.Add((Collider)c);
            return list;
        }

        /// <summary>The nearest enabled collider, triggers too, but not one the ray starts inside.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Collider c in Live())
            {
                float t = c.Cast(ray);
                if (t >= 0 && t < best)
                {
                    best = t;
                    hitInfo.collider = c;
                    hitInfo.distance = t;
                    hitInfo.point = ray.origin + ray.direction * t;
                }
            }
            return hitInfo.collider != null;
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
            for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        /// <summary>Pairs that begin to overlap get OnTriggerEnter or OnCollisionEnter on both objects, once until they part.</summary>
        internal static void Step()
        {
            List<Collider> live = Live();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>(new PairComparer());
            List<KeyValuePair<Collider, Collider>> begun = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Any two overlapping colliders count here, with no Rigidbody on either,
                    // unlike Unity, where at least one of the pair needs a Rigidbody before
                    // trigger or collision messages are sent.
                    if (Related(a.transform, b.transform) || !a.Overlaps(b)) continue;
                    KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
                    now.Add(pair);
                    if (!touching.Contains(pair)) begun.Add(pair);
                }
            touching = now;
            // Only Enter messages go out here, unlike Unity, which also sends the Stay and Exit
            // messages for triggers and collisions.
            foreach (KeyValuePair<Collider, Collider> p in begun)
            {
                if (p.Key.isTrigger || p.Value.isTrigger)
                {
                    Send(p.Key, "OnTriggerEnter", p.Value);
                    Send(p.Value, "OnTriggerEnter", p.Key);
                }
                else
                {
                    Send(p.Key, "OnCollisionEnter", new Collision { collider = p.Value });
                    Send(p.Value, "OnCollisionEnter", new Collision { collider = p.Key });
                }
            }
        }

        static void Send(Collider to, string message, object arg)
        {
            if (!to.gameObject.activeInHierarchy) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) ((MonoBehaviour)c).Call(message, arg);
        }
    }
}
