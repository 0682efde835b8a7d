using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag surface behind the garage buttons. Dragging it, when CanWander allows, enters free-camera
/// mode (CarsView hides its overlay and brings this surface to the front) and turns the camera
/// pivot around the car. OutCameraWander leaves the mode.
/// </summary>
public class DragCamera : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    [HideInInspector]
    public bool CanWander;
    [HideInInspector]
    public bool wander;

    private Vector2 lastPos;

    public void OnPointerDown(PointerEventData eventData)
    {
        lastPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!CanWander)
        {
            return;
        }
        if (!wander)
        {
            wander = true;
            CarsView.Instance.EnterCameraWander();
        }
        // A horizontal drag of one pixel turns the pivot by 0.2 degrees.
        CarsView.Instance.ccr.transform.Rotate(Vector3.up, (eventData.position.x - lastPos.x) * 0.2f);
        lastPos = eventData.position;
    }

    public void OutCameraWander()
    {
        if (!wander)
        {
            return;
        }
        wander = false;
        CarsView.Instance.ExitCameraWander();
    }
}
