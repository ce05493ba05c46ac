// Stand-in for DOTween's easing functions: the eases the game names (Linear, InQuad, OutQuad; Unset is OutQuad); any other runs linear.
namespace DG.Tweening
{
    static class Easing
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.Unset:
                case Ease.OutQuad:
                    return 1f - (1f - t) * (1f - t);
                default:
                    return t;
            }
        }
    }
}
