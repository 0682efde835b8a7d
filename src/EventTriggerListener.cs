using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer down/up relay for the driving buttons. The handlers are the global VoidDelegate and get
/// the pressed GameObject, on which GameView dispatches by name.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    /// <summary>
    /// Returns the listener on go, adding one the first time.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
}
