// Stand-in for Unity's UnityEngine.UI.Image: holds its sprite, fill amount and aspect flag.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
        float fill = 1f;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
}
