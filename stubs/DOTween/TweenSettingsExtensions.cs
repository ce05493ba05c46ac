// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions: chained settings and sequence building.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Sequences here ignore it; DOTween eases a whole sequence.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) { s.Add(t); return s; }
    }
}
