// Stand-in for DOTween's DG.Tweening.DOTween: creates sequences.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }
}
