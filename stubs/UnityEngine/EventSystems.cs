// Stand-in for UnityEngine.EventSystems: pointer data and handler interfaces. The host sends
// pointer down, up and drag to an object's handlers through Pointer.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
    }

    public class UIBehaviour : MonoBehaviour { }

    /// <summary>Not a Unity API: what the event system does when a finger acts on an object.</summary>
    public static class Pointer
    {
        public static void Down(GameObject go, Vector2 position) { Send<IPointerDownHandler>(go, position, h => h.OnPointerDown); }
        public static void Up(GameObject go, Vector2 position) { Send<IPointerUpHandler>(go, position, h => h.OnPointerUp); }
        public static void Drag(GameObject go, Vector2 position) { Send<IDragHandler>(go, position, h => h.OnDrag); }
        static void Send<T>(GameObject go, Vector2 position, System.Func<T, System.Action<PointerEventData>> call)
        {
            PointerEventData data = new PointerEventData { position = position };
            foreach (T h in go.GetComponents<T>().ToArray())
            {
                try { call(h)(data); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }
    }
}
