using UnityEngine;

/// <summary>
/// HUD marker kept over the car one place ahead of the player.
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
    private Camera cam;
    private Transform target;

    public void SetPlayer(Transform player, Camera cam)
    {
        this.cam = cam;
    }

    public void SetTarget(RCC_AICarController car)
    {
        target = car.transform;
    }

    private void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        transform.position = cam.WorldToScreenPoint(target.position);
    }
}
