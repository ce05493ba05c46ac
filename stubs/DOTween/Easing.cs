// Stand-in for DOTween's easing functions (Penner-style; the Flash eases run linear).
using System;

namespace DG.Tweening
{
    static class Easing
    {
        // Eases from Linear on come in In/Out/InOut triples per family, in the enum's order.
        public static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.Unset)
                ease = Ease.OutQuad;
            if (ease == Ease.Linear || ease >= Ease.Flash)
                return t;
            int family = ((int)ease - 2) / 3, kind = ((int)ease - 2) % 3;
            if (kind == 0)
                return In(family, t);
            if (kind == 1)
                return 1f - In(family, 1f - t);
            return t < 0.5f ? In(family, 2f * t) * 0.5f : 1f - In(family, 2f - 2f * t) * 0.5f;
        }

        static float In(int family, float t)
        {
            switch (family)
            {
                case 0: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case 1: return t * t;
                case 2: return t * t * t;
                case 3: return t * t * t * t;
                case 4: return t * t * t * t * t;
                case 5: return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case 6: return 1f - (float)Math.Sqrt(1 - t * t);
                case 7: return t == 0f || t == 1f ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
                case 8: return t * t * (2.70158f * t - 1.70158f);
                default: return 1f - BounceOut(1f - t);
            }
        }

        static float BounceOut(float t)
        {
            if (t < 1 / 2.75f)
                return 7.5625f * t * t;
            if (t < 2 / 2.75f)
                return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f)
                return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
    }
}
