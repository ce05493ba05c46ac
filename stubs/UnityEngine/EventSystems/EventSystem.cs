// Stand-in for Unity's UnityEngine.EventSystems: the EventSystem (no pointer is ever over UI), pointer data and handler interfaces.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem instance;

        // A scene holds one; created on first use since stand-in scenes are built without one.
        public static EventSystem current
        {
            get
            {
                if (instance == null)
                    instance = new GameObject("EventSystem").AddComponent<EventSystem>();
                return instance;
            }
        }

        public bool IsPointerOverGameObject() => false;
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}
