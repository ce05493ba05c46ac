// Stand-in for Unity's Camera, Renderer, SpriteRenderer, LineRenderer, TrailRenderer, ParticleSystem, Sprite, Texture,
// Texture2D and ImageConversion: state holders, nothing is drawn. Renderers get OnBecameVisible/OnBecameInvisible
// against the main camera's view rectangle, and OnBecameInvisible at once when deactivated or destroyed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// Fixed from the screen size when the camera is made, while Unity's aspect follows the
        /// screen unless it is set.
        /// </summary>
        public float aspect = (float)Screen.width / Screen.height;
        public Color backgroundColor = Color.black;

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            // Unity's Camera.main gives null when no enabled camera is tagged MainCamera; the
            // fallback to any enabled camera belongs to this stub only.
            get
            {
                Camera[] all = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                p.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, p.z + position.z);
        }

        internal bool Sees(Vector3 p, Vector3 half)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) < orthographicSize * aspect + half.x && Math.Abs(p.y - c.y) < orthographicSize + half.y;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        [NonSerialized] bool visible;

        // A renderer is a unit square scaled by its transform.
        internal static void CheckVisibility()
        {
            Camera cam = Camera.main;
            foreach (GameObject g in Engine.objects.ToArray())
                foreach (Renderer r in g.components.OfType<Renderer>().ToArray())
                {
                    Vector3 s = r.transform.lossyScale;
                    bool now = cam != null && r.enabled && !g.dead && g.activeInHierarchy
                        && cam.Sees(r.transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y)) * 0.5f);
                    if (now == r.visible) continue;
                    r.visible = now;
                    Engine.SendAll(g, now ? "OnBecameVisible" : "OnBecameInvisible");
                }
        }

        // Deactivated or destroyed while visible: told even though inactive, and seen afresh when shown again.
        internal void Hide()
        {
            if (!visible) return;
            visible = false;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b) Engine.Send(b, "OnBecameInvisible");
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class LineRenderer : Renderer
    {
        public Color startColor = Color.white, endColor = Color.white;
        public float widthMultiplier = 1f;
        public List<Vector3> positions = new List<Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index) positions.Add(Vector3.zero);
            positions[index] = position;
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule();
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }

        public struct MainModule
        {
            /// <summary>
            /// Always 1 s, unlike Unity, which reports the system's configured duration.
            /// </summary>
            public float duration => 1f;
        }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public sealed class Texture2D : Texture
    {
        Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }
        public void Apply() { }
        /// <summary>
        /// Copies nothing, where Unity reads screen pixels into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public enum TextureFormat { RGB24 = 3 }

    public static class ImageConversion
    {
        /// <summary>
        /// Always an empty array, where Unity returns the encoded PNG bytes.
        /// </summary>
        public static byte[] EncodeToPNG(this Texture2D tex) => new byte[0];
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }
}
