// Stand-in for Unity's UnityEngine.UI.Selectable: base of interactive UI controls.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }
}
