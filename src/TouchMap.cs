/*
 * Turns short taps on a UI surface into clicks on 3D objects. Pointer down records the position
 * and starts the timer; pointer up raycasts from MainCamera when the press lasted under 0.5
 * seconds and moved under 10 pixels, then calls OnClick on any IClick found on the hit object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchMap : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler {

    public Camera MainCamera;
    private Vector2 lastPos;
    private float timer;
    private Vector2 downPos;
    private bool isDown;

    private void Update() {
        if (isDown) {
            timer += Time.deltaTime;
        }
    }


    public void OnDrag(PointerEventData eventData) {
        lastPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData) {
        isDown = false;
        Click(eventData);
    }

    public void OnPointerDown(PointerEventData eventData) {
        downPos = eventData.position;
        lastPos = eventData.position;
        isDown = true;
    }


    private void Click(PointerEventData eventData) {
        if (timer < 0.5f) {//点击
            // Squared distance is compared with 100 to avoid a square root; a move of 6 by 8
            // pixels gives exactly 100, which is not less, so it counts as no tap.
            if ((downPos - eventData.position).sqrMagnitude < 10 * 10) {//并且不超10个像素

                RaycastHit hitInfo;
                Ray ray = MainCamera.ScreenPointToRay(eventData.position);
                // The bool result is not used; hitInfo.collider stays null when nothing is hit,
                // which the check below relies on.
                Physics.Raycast(ray, out hitInfo);
              
                if (hitInfo.collider) {
                    Execute(hitInfo.collider.gameObject);
                }
            }
        }
        // The timer resets on every release, tap or not, so each press is timed from zero.
        timer = 0;
    }

    private void Execute(GameObject go) {
        IClick click = go.GetComponent<IClick>();
        if (click != null) {
            SoundManager.Instance.PlayAudio("click");
            click.OnClick();
        }
    }
}
