// Stand-in for Unity's 2D physics: Collider2D, BoxCollider2D, CircleCollider2D, Physics2D queries, RaycastHit2D and
// LayerMask. Plain overlap of axis-aligned boxes and circles at their transforms; trigger messages each fixed step, except
// between the layer pairs that the project's settings (Resources/ProjectSettings/Physics2D.json) keep apart.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// The centre is always the transform position, whereas Unity's Collider2D also adds an
        /// offset, which this stub has no field for.
        /// </summary>
        internal Vector2 Center => transform.position;
        internal virtual Vector2 Half => Abs(transform.lossyScale) * 0.5f;
        internal virtual float Radius => 0f;
        internal static Vector2 Abs(Vector2 v) => new Vector2(Math.Abs(v.x), Math.Abs(v.y));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half
        {
            get { Vector2 s = Abs(transform.lossyScale); return new Vector2(size.x * s.x, size.y * s.y) * 0.5f; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Only collider and distance are reported, whereas Unity's RaycastHit2D also gives point,
        /// normal and fraction.
        /// </summary>
        public Collider2D collider;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // Unity's built-in layers; any other name gets the next free user layer (8 on) the first time it is asked for.
        public static int NameToLayer(string layerName)
        {
            // Unity's NameToLayer returns -1 for a name not set up in the project, whereas here
            // such a name is handed a layer.
            int i = names.IndexOf(layerName);
            if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
            if (names.Count == 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }
    }

    public static class Physics2D
    {
        internal static Dictionary<(int, int), (Collider2D, Collider2D)> contacts = new Dictionary<(int, int), (Collider2D, Collider2D)>();
        static HashSet<(int, int)> ignored;

        // The layer collision matrix as {"ignoreLayerCollisions": [["LayerA", "LayerB"], ...]}, read once; none: all collide.
        static HashSet<(int, int)> Ignored()
        {
            if (ignored != null) return ignored;
            ignored = new HashSet<(int, int)>();
            TextAsset file = Resources.Load<TextAsset>("ProjectSettings/Physics2D");
            if (file == null) return ignored;
            foreach (string[] pair in JsonConvert.DeserializeObject<Dictionary<string, string[][]>>(file.text)["ignoreLayerCollisions"])
            {
                int a = LayerMask.NameToLayer(pair[0]), b = LayerMask.NameToLayer(pair[1]);
                ignored.Add((a, b));
                ignored.Add((b, a));
            }
            return ignored;
        }

        static List<Collider2D> Colliders(int mask) => Engine.objects
            .Where(g => !g.dead && ((1 << g.layer) & mask) != 0 && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Overlap(Vector2 ca, Vector2 ha, float ra, Vector2 cb, Vector2 hb, float rb)
        {
            if (ra > 0f && rb > 0f) return (ca - cb).sqrMagnitude < (ra + rb) * (ra + rb);
            if (ra > 0f) return Overlap(cb, hb, rb, ca, ha, ra);
            if (rb > 0f)
            {
                var p = new Vector2(Mathf.Clamp(cb.x, ca.x - ha.x, ca.x + ha.x), Mathf.Clamp(cb.y, ca.y - ha.y, ca.y + ha.y));
                return (p - cb).sqrMagnitude < rb * rb;
            }
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
            => Colliders(layerMask).Where(c => Overlap(c.Center, c.Half, c.Radius, point, Vector2.zero, Math.Max(radius, 1e-6f))).ToArray();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
            => RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                float t = Cast(c, origin, d, distance);
                if (t >= 0f) hits.Add(new RaycastHit2D { collider = c, distance = t });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        // Distance along the ray to the collider, or -1.
        static float Cast(Collider2D c, Vector2 o, Vector2 d, float max)
        {
            Vector2 center = c.Center;
            float r = c.Radius;
            if (r > 0f)
            {
                Vector2 m = o - center;
                float b = Vector2.Dot(m, d), k = m.sqrMagnitude - r * r;
                if (k <= 0f) return 0f;
                float disc = b * b - k;
                if (disc < 0f) return -1f;
                float t = -b - (float)Math.Sqrt(disc);
                return t >= 0f && t <= max ? t : -1f;
            }
            Vector2 h = c.Half;
            float lo = 0f, hi = max;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, min = (i == 0 ? center.x : center.y) - (i == 0 ? h.x : h.y);
                float mx = min + 2f * (i == 0 ? h.x : h.y);
                if (Math.Abs(di) < 1e-9f)
                {
                    if (oi < min || oi > mx) return -1f;
                    continue;
                }
                float t1 = (min - oi) / di, t2 = (mx - oi) / di;
                lo = Math.Max(lo, Math.Min(t1, t2));
                hi = Math.Min(hi, Math.Max(t1, t2));
                if (lo > hi) return -1f;
            }
            return lo;
        }

        // One fixed step of trigger messages: a pair overlaps when at least one side is a trigger and their layers collide.
        internal static void Step()
        {
            // Only trigger messages are raised here, and without any Rigidbody2D, whereas Unity
            // needs a Rigidbody2D on one side of a pair, also sends OnCollision…2D messages and
            // pushes solid colliders apart.
            List<Collider2D> all = Colliders(-1);
            HashSet<(int, int)> apart = Ignored();
            var shapes = all.Select(c => (c: c.Center, h: c.Half, r: c.Radius)).ToArray();
            var now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && (object)a.go != b.go && !apart.Contains((a.go.layer, b.go.layer))
                        && Overlap(shapes[i].c, shapes[i].h, shapes[i].r, shapes[j].c, shapes[j].h, shapes[j].r))
                        now[(Math.Min(a.id, b.id), Math.Max(a.id, b.id))] = (a, b);
                }
            foreach (var p in contacts.Where(p => !now.ContainsKey(p.Key)).ToList()) Send(p.Value.Item1, p.Value.Item2, "OnTriggerExit2D");
            foreach (var p in now) Send(p.Value.Item1, p.Value.Item2, contacts.ContainsKey(p.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            contacts = now;
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            Engine.SendAll(a.gameObject, message, b);
            Engine.SendAll(b.gameObject, message, a);
        }
    }
}
