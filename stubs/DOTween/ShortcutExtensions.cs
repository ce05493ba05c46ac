// Stand-in for DOTween's DG.Tweening.ShortcutExtensions: DO* tweens on transforms and graphics, and DOKill.
using System;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Eased interpolation that lands exactly on the end value.
        static float L(float a, float b, float t) => t == 1f ? b : a + (b - a) * t;
        static Vector3 L(Vector3 a, Vector3 b, float t) => t == 1f ? b : Vector3.LerpUnclamped(a, b, t);

        /// <summary>
        /// Snapping is ignored in these tweens, whereas DOTween rounds the values to whole numbers
        /// when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => new Tweener(target, duration, () => { Vector3 s = target.position; return t => target.position = L(s, endValue, t); });

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => new Tweener(target, duration, () =>
            {
                float s = target.position.x;
                return t => { Vector3 p = target.position; p.x = L(s, endValue, t); target.position = p; };
            });

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => new Tweener(target, duration, () => { Vector3 s = target.localPosition; return t => target.localPosition = L(s, endValue, t); });

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => new Tweener(target, duration, () =>
            {
                float s = target.localPosition.y;
                return t => { Vector3 p = target.localPosition; p.y = L(s, endValue, t); target.localPosition = p; };
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => new Tweener(target, duration, () => { Vector3 s = target.localScale; return t => target.localScale = L(s, endValue, t); });

        // RotateMode.Fast: each Euler angle turns the short way round.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => new Tweener(target, duration, () =>
            {
                // The mode argument is ignored, so every call turns the short way, whereas
                // DOTween's FastBeyond360 can turn past 360 degrees.
                Vector3 s = target.eulerAngles, d = endValue - s;
                d = new Vector3(Short(d.x), Short(d.y), Short(d.z));
                return t => target.eulerAngles = t == 1f ? endValue : s + d * t;
            });

        static float Short(float a)
        {
            a %= 360f;
            return a > 180f ? a - 360f : a < -180f ? a + 360f : a;
        }

        // The path runs from the current position through each point, at constant speed; CatmullRom is run as straight lines.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => new Tweener(target, duration, () => Along(target.position, path, p => target.position = p));

        /// <summary>
        /// In both path tweens, pathMode, resolution and gizmoColor are ignored; DOTween uses
        /// resolution to sample curved paths.
        /// </summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
            => new Tweener(target, duration, () => Along(target.localPosition, path, p => target.localPosition = p));

        static Action<float> Along(Vector3 start, Vector3[] path, Action<Vector3> set)
        {
            Vector3[] pts = new[] { start }.Concat(path).ToArray();
            float[] at = new float[pts.Length];
            for (int i = 1; i < pts.Length; i++)
                at[i] = at[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
            float total = at[pts.Length - 1];
            return t =>
            {
                float d = t * total;
                int i = 1;
                while (i < pts.Length - 1 && at[i] < d)
                    i++;
                float seg = at[i] - at[i - 1];
                set(t >= 1f ? pts[pts.Length - 1] : seg <= 0f ? pts[i] : Vector3.LerpUnclamped(pts[i - 1], pts[i], (d - at[i - 1]) / seg));
            };
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => new Tweener(target, duration, () => { Vector3 s = target.sizeDelta; return t => target.sizeDelta = L(s, endValue, t); });

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => new Tweener(target, duration, () =>
            {
                float s = target.color.a;
                return t => { Color c = target.color; c.a = L(s, endValue, t); target.color = c; };
            });

        // Kills the tweens whose target is this component or its transform; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            Tween[] hits = DOTweenComponent.tweens.Where(t => t.active && (ReferenceEquals(t.target, target) || ReferenceEquals(t.target, target.transform))).ToArray();
            foreach (Tween t in hits)
                t.Kill(complete);
            return hits.Length;
        }
    }
}
