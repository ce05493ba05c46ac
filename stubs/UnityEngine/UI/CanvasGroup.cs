// Stand-in for Unity's UnityEngine.CanvasGroup: holds the group's alpha.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
