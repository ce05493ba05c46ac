// Stand-in for Unity's UnityEngine.UI.Graphic: base of drawn UI elements; keeps its colour, draws nothing.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public virtual void SetNativeSize() { }
    }
}
