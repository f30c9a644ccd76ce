// Stand-in for Unity's Physics: the plain once-a-frame step (moves rigidbodies, sends trigger and
// collision messages; no bounce), layer-collision ignores, and ray, sphere-cast and overlap queries.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>A collider's world shape: a sphere (axes null) or an oriented box.</summary>
        internal sealed class Shape
        {
            public Collider collider;
            public Rigidbody body;
            public int layer;
            public Vector3 center;
            public float radius;
            public Vector3[] axes;
            public float[] half;
        }

        /// <summary>An unordered pair of colliders, compared by reference.</summary>
        sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) p, (Collider, Collider) q)
            {
                return ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2)
                    || ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1);
            }

            public int GetHashCode((Collider, Collider) p)
            {
                return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
            }
        }

        static readonly HashSet<int> ignored = new HashSet<int>();
        // Pairs in contact after the last step; the value tells whether the pair is a trigger pair.
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>(new PairComparer());

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore) ignored.Add(key);
            else ignored.Remove(key);
        }

        static bool Ignored(int layer1, int layer2)
        {
            return ignored.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2));
        }

        internal static void ResetState()
        {
            ignored.Clear();
            contacts.Clear();
        }

        /// <summary>
        /// One frame of physics: moves the non-kinematic rigidbodies, then sends OnTriggerEnter/Stay/Exit
        /// and OnCollisionEnter for the pairs that overlap. Paused time (dt 0) does nothing, as Unity
        /// runs no physics step then.
        /// </summary>
        internal static void Step(float dt)
        {
            if (dt <= 0f) return;
            IEnumerable<GameObject> objects = GameObject.SceneObjects; // a snapshot
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null) body.Integrate(dt);
            }

            List<Shape> shapes = Shapes(objects, ~0);
            var now = new Dictionary<(Collider, Collider), bool>(new PairComparer());
            var messages = new List<(Collider to, string method, object arg)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape a = shapes[i], b = shapes[j];
                    if (a.body == null && b.body == null || a.body != null && ReferenceEquals(a.body, b.body)) continue;
                    if (Ignored(a.layer, b.layer)) continue;
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    // As in Unity, a solid contact needs a body that is not kinematic.
                    if (!trigger && !(a.body != null && !a.body.isKinematic || b.body != null && !b.body.isKinematic)) continue;
                    if (!Overlap(a, b)) continue;

                    var pair = (a.collider, b.collider);
                    bool wasTrigger;
                    bool was = contacts.TryGetValue(pair, out wasTrigger) && wasTrigger == trigger;
                    now[pair] = trigger;
                    if (trigger)
                    {
                        string method = was ? "OnTriggerStay" : "OnTriggerEnter";
                        messages.Add((a.collider, method, b.collider));
                        messages.Add((b.collider, method, a.collider));
                    }
                    else if (!was)
                    {
                        // Solid pairs get only OnCollisionEnter, on the first step they touch.
                        // This stub never sends OnCollisionStay or OnCollisionExit, which Unity
                        // sends while two colliders keep touching and after they part.
                        messages.Add((a.collider, "OnCollisionEnter", new Collision(b.collider, b.body)));
                        messages.Add((b.collider, "OnCollisionEnter", new Collision(a.collider, a.body)));
                    }
                }
            }

            // Exits only for pairs whose colliders both still count: as in Unity, a collider that is
            // destroyed, disabled or deactivated while touching sends no OnTriggerExit.
            var live = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
            foreach (Shape s in shapes) live.Add(s.collider);
            foreach (KeyValuePair<(Collider, Collider), bool> old in contacts)
            {
                if (!old.Value || now.ContainsKey(old.Key)) continue;
                if (!live.Contains(old.Key.Item1) || !live.Contains(old.Key.Item2)) continue;
                messages.Add((old.Key.Item1, "OnTriggerExit", old.Key.Item2));
                messages.Add((old.Key.Item2, "OnTriggerExit", old.Key.Item1));
            }
            contacts = now;

            foreach (var m in messages) Send(m.to, m.method, m.arg);
        }

        /// <summary>Sends to the collider's object and, if different, to its rigidbody's object.</summary>
        static void Send(Collider to, string method, object arg)
        {
            if (to == null) return;
            GameObject go = to.gameObject;
            if (go == null) return;
            Rigidbody body = to.attachedRigidbody;
            go.SendMessageToScripts(method, arg);
            if (body != null && !ReferenceEquals(body.gameObject, go) && body.gameObject != null)
                body.gameObject.SendMessageToScripts(method, arg);
        }

        /// <summary>The world shapes of the enabled colliders of active objects on the masked layers.</summary>
        static List<Shape> Shapes(IEnumerable<GameObject> objects, int layerMask)
        {
            var shapes = new List<Shape>();
            foreach (GameObject go in objects)
            {
                if (go == null || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                    if (c != null && c.enabled) shapes.Add(c.WorldShape());
            }
            return shapes;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.axes == null && b.axes == null)
            {
                float r = a.radius + b.radius;
                return (a.center - b.center).sqrMagnitude <= r * r;
            }
            if (a.axes == null) return SphereBox(a, b);
            if (b.axes == null) return SphereBox(b, a);
            return BoxBox(a, b);
        }

        /// <summary>Whether the sphere reaches the closest point of the oriented box.</summary>
        static bool SphereBox(Shape sphere, Shape box)
        {
            Vector3 rel = sphere.center - box.center;
            float dist2 = 0f;
            for (int i = 0; i < 3; i++)
            {
                float outside = Math.Abs(Vector3.Dot(rel, box.axes[i])) - box.half[i];
                if (outside > 0f) dist2 += outside * outside;
            }
            return dist2 <= sphere.radius * sphere.radius;
        }

        /// <summary>Separating-axis test of two oriented boxes (3 + 3 face axes, 9 edge axes).</summary>
        static bool BoxBox(Shape a, Shape b)
        {
            const float eps = 1e-6f;
            var R = new float[3, 3];
            var absR = new float[3, 3];
            Vector3 d = b.center - a.center;
            var t = new float[3];
            for (int i = 0; i < 3; i++)
            {
                t[i] = Vector3.Dot(d, a.axes[i]);
                for (int j = 0; j < 3; j++)
                {
                    R[i, j] = Vector3.Dot(a.axes[i], b.axes[j]);
                    absR[i, j] = Math.Abs(R[i, j]) + eps;
                }
            }
            float[] ea = a.half, eb = b.half;
            for (int i = 0; i < 3; i++)
                if (Math.Abs(t[i]) > ea[i] + eb[0] * absR[i, 0] + eb[1] * absR[i, 1] + eb[2] * absR[i, 2]) return false;
            for (int j = 0; j < 3; j++)
            {
                float ra = ea[0] * absR[0, j] + ea[1] * absR[1, j] + ea[2] * absR[2, j];
                if (Math.Abs(t[0] * R[0, j] + t[1] * R[1, j] + t[2] * R[2, j]) > ra + eb[j]) return false;
            }
            for (int i = 0; i < 3; i++)
            {
                int i1 = (i + 1) % 3, i2 = (i + 2) % 3;
                for (int j = 0; j < 3; j++)
                {
                    int j1 = (j + 1) % 3, j2 = (j + 2) % 3;
                    float ra = ea[i1] * absR[i2, j] + ea[i2] * absR[i1, j];
                    float rb = eb[j1] * absR[i, j2] + eb[j2] * absR[i, j1];
                    if (Math.Abs(t[i2] * R[i1, j] - t[i1] * R[i2, j]) > ra + rb) return false;
                }
            }
            return true;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = ~0)
        {
            // Unity's Raycast does not detect a collider whose inside the ray starts in. Here Cast
            // reports such a collider at distance 0, so it becomes the hit.
            return SphereCast(ray.origin, 0f, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = ~0)
        {
            // Unlike Unity's RaycastAll, the result also holds any collider the ray starts inside,
            // at distance 0.
            return Cast(ray.origin, 0f, ray.direction, maxDistance, layerMask).ToArray();
        }

        /// <summary>The nearest collider a sphere of the radius meets moving along the direction.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = Mathf.Infinity, int layerMask = ~0)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            // Cast also returns colliders the sphere already overlaps at the origin, at distance
            // 0, so such a collider wins as the nearest hit. Unity's SphereCast does not detect
            // colliders the sphere starts in.
            foreach (RaycastHit hit in Cast(origin, radius, direction, maxDistance, layerMask))
            {
                if (found && hit.distance >= hitInfo.distance) continue;
                hitInfo = hit;
                found = true;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
        {
            var probe = new Shape { center = position, radius = radius };
            var found = new List<Collider>();
            foreach (Shape s in Shapes(GameObject.SceneObjects, layerMask))
                if (Overlap(probe, s)) found.Add(s.collider);
            return found.ToArray();
        }

        /// <summary>
        /// Every collider met by a sphere of the radius (0 for a ray) moving from origin along direction
        /// up to maxDistance, in no particular order. Triggers are hit, as Unity 4 does by default; a
        /// collider around the origin is hit at distance 0.
        /// </summary>
        static List<RaycastHit> Cast(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return hits;
            foreach (Shape s in Shapes(GameObject.SceneObjects, layerMask))
            {
                float t;
                Vector3 normal;
                if (!(s.axes == null ? CastSphere(s, origin, dir, radius, out t, out normal)
                                     : CastBox(s, origin, dir, radius, out t, out normal))) continue;
                if (t > maxDistance) continue;
                Vector3 point = t == 0f ? origin : origin + dir * t - normal * radius;
                hits.Add(new RaycastHit { collider = s.collider, point = point, normal = normal, distance = t });
            }
            return hits;
        }

        static bool CastSphere(Shape s, Vector3 o, Vector3 d, float radius, out float t, out Vector3 normal)
        {
            float r = s.radius + radius;
            Vector3 rel = o - s.center;
            float b = Vector3.Dot(rel, d), c = rel.sqrMagnitude - r * r;
            t = 0f;
            normal = -d;
            if (c <= 0f) return true;
            float disc = b * b - c;
            if (b > 0f || disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            normal = (rel + d * t) / r;
            return true;
        }

        /// <summary>Slab test against the box grown by the cast radius (corners not rounded).</summary>
        static bool CastBox(Shape s, Vector3 o, Vector3 d, float radius, out float t, out Vector3 normal)
        {
            Vector3 rel = o - s.center;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            t = 0f;
            normal = -d;
            for (int i = 0; i < 3; i++)
            {
                float e = s.half[i] + radius, p = Vector3.Dot(rel, s.axes[i]), q = Vector3.Dot(d, s.axes[i]);
                if (Math.Abs(q) < 1e-8f)
                {
                    if (Math.Abs(p) > e) return false;
                    continue;
                }
                float t1 = (-e - p) / q, t2 = (e - p) / q;
                if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
                if (t1 > near)
                {
                    near = t1;
                    normal = q > 0f ? -s.axes[i] : s.axes[i];
                }
                far = Math.Min(far, t2);
            }
            if (near > far || far < 0f) return false;
            if (near <= 0f) normal = -d;
            else t = near;
            return true;
        }
    }
}
