// Stand-in for the Unity engine, written from the game's calls: 2D colliders, bodies, triggers
// and queries. Shapes are axis-aligned boxes; rotation only widens a box's bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Unity's 3D collider; no 2D collider is one.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal bool Working => !destroyed && enabled && gameObject.InScene && gameObject.activeInHierarchy;

        internal (Vector2 min, Vector2 max) Bounds
        {
            get
            {
                Vector3 scale = transform.localScale;
                for (Transform t = transform.parent; t != null; t = t.parent) scale = Vector3.Scale(scale, t.localScale);
                Vector2 centre = transform.position;
                float hx = Math.Abs(size.x * scale.x) / 2, hy = Math.Abs(size.y * scale.y) / 2;
                Vector3 right = transform.rotation * new Vector3(1, 0, 0);
                float ex = Math.Abs(right.x) * hx + Math.Abs(right.y) * hy, ey = Math.Abs(right.y) * hx + Math.Abs(right.x) * hy;
                return (new Vector2(centre.x - ex, centre.y - ey), new Vector2(centre.x + ex, centre.y + ey));
            }
        }

        internal float DistanceTo(Vector2 point)
        {
            var (min, max) = Bounds;
            float dx = Math.Max(Math.Max(min.x - point.x, 0), point.x - max.x);
            float dy = Math.Max(Math.Max(min.y - point.y, 0), point.y - max.y);
            return MathF.Sqrt(dx * dx + dy * dy);
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        const int ignoreRaycastLayer = 2;

        /// <summary>The project's layer collision matrix: pairs of layers whose colliders never meet.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }
            else { ignoredLayers.Remove((layer1, layer2)); ignoredLayers.Remove((layer2, layer1)); }
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        static List<Collider2D> Colliders() => Engine.colliders.Where(c => c.Working).ToList();

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        /// <summary>A destroyed object's colliders leave what they touch, as when they are switched off.</summary>
        internal static void EndContacts(GameObject go)
        {
            foreach (var pair in touching.Where(p => p.Item1.transform.IsChildOf(go.transform) || p.Item2.transform.IsChildOf(go.transform)).ToArray())
            {
                touching.Remove(pair);
                Tell(pair.Item1, pair.Item2, "OnTriggerExit2D");
            }
        }

        internal static void Forget(GameObject go)
        {
            ignored.RemoveWhere(p => p.Item1.gameObject == go || p.Item2.gameObject == go);
            touching.RemoveWhere(p => p.Item1.gameObject == go || p.Item2.gameObject == go);
        }

        /// <summary>Moves bodies by their velocity, then sends trigger enters and exits.</summary>
        internal static void Step()
        {
            // Bodies move by their velocity alone. There is no gravity, drag or collision
            // response, so solid colliders pass through each other. In Unity, a dynamic
            // Rigidbody2D falls under gravity and is stopped by colliders that are not triggers.
            foreach (Rigidbody2D body in Engine.bodies.ToArray())
                if (!body.destroyed && body.gameObject.InScene && body.gameObject.activeInHierarchy && body.velocity != Vector2.zero)
                    body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            // Each collider's bounds and body are read once a step, not once for every pair.
            var colliders = Colliders().Select(c => (collider: c, bounds: c.Bounds, body: c.Body != null)).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, (a0, a1), aBody) = colliders[i];
                    var (b, (b0, b1), bBody) = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (aBody || bBody)
                        && a.gameObject != b.gameObject && !ignored.Contains((a, b))
                        && !ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))
                        && a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y)
                        now.Add((a, b));
                }
            foreach (var pair in touching.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))).ToArray())
            {
                touching.Remove(pair);
                Tell(pair.Item1, pair.Item2, "OnTriggerExit2D");
            }
            // Only enter and exit are sent. Unity also sends OnTriggerStay2D on every physics step
            // while a pair keeps overlapping.
            foreach (var pair in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))).ToArray())
            {
                touching.Add(pair);
                Tell(pair.Item1, pair.Item2, "OnTriggerEnter2D");
            }
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        static void Send(GameObject go, string message, Collider2D other)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed) Engine.Send(mb, message, other);
        }

        /// <summary>Queries look at every layer but Ignore Raycast, as Unity's default mask does.</summary>
        static List<Collider2D> Queried() => Colliders().Where(c => c.gameObject.layer != ignoreRaycastLayer).ToList();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Queried().Where(c => c.DistanceTo(point) <= radius).ToArray();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            RaycastHit2D best = default;
            float bestDistance = float.PositiveInfinity;
            foreach (Collider2D c in Queried())
            {
                var (min, max) = c.Bounds;
                float enter = 0, exit = distance;
                if (direction == Vector2.zero)
                {
                    if (c.DistanceTo(origin) > 0) continue;
                }
                else if (!Slab(origin.x, direction.normalized.x, min.x, max.x, ref enter, ref exit)
                    || !Slab(origin.y, direction.normalized.y, min.y, max.y, ref enter, ref exit))
                    continue;
                // Ties go to the collider nearest the viewer, the lowest z.
                if (enter < bestDistance || enter == bestDistance && c.transform.position.z < best.transform.position.z)
                {
                    bestDistance = enter;
                    best = new RaycastHit2D { collider = c, point = origin + direction.normalized * enter };
                }
            }
            return best;
        }

        static bool Slab(float start, float step, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(step) < 1e-6f) return start >= min && start <= max;
            float t0 = (min - start) / step, t1 = (max - start) / step;
            enter = Math.Max(enter, Math.Min(t0, t1));
            exit = Math.Min(exit, Math.Max(t0, t1));
            return enter <= exit;
        }
    }
}
