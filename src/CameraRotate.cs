using UnityEngine;

/// <summary>
/// Garage auto-orbit. It sits on the pivot at the car that the garage camera hangs from, and turns
/// it 10 degrees a second while enabled (CarsView enables it in ShowPanel, disables it in
/// HidePanel).
/// </summary>
public class CameraRotate : MonoBehaviour
{
    private void Update()
    {
        transform.Rotate(Vector3.up, 10f * Time.deltaTime);
    }
}
