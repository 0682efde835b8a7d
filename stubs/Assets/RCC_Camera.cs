// Stand-in for the vehicle asset's race camera (RCC_Camera): keeps cam behind and above the
// player car (TPS) or at the driver's seat (FPS); no rendering, no smoothing.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode
    {
        TPS,
        FPS
    }

    public static RCC_Camera Instance;

    public Camera cam;
    public Transform playerCar;
    public CameraMode cameraMode = CameraMode.TPS;
    public float maximumFOV = 60f;
    public float speedf = 150f;
    public float targetMaxRotationDamping = 8f;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Puts the camera on the player car at once.
    /// </summary>
    public void GetPlayerCar()
    {
        Follow();
    }

    /// <summary>
    /// 0 is TPS, 1 is FPS.
    /// </summary>
    public void InitCameraType(int type)
    {
        cameraMode = type == 1 ? CameraMode.FPS : CameraMode.TPS;
    }

    public void PlayerChangeCamera()
    {
        cameraMode = cameraMode == CameraMode.TPS ? CameraMode.FPS : CameraMode.TPS;
    }

    /// <summary>
    /// After the race the camera goes back behind the car.
    /// </summary>
    public void AutoChange()
    {
        cameraMode = CameraMode.TPS;
    }

    void LateUpdate()
    {
        if (playerCar == null)
            return;
        Follow();
    }

    private void Follow()
    {
        if (cameraMode == CameraMode.TPS)
        {
            cam.transform.position = playerCar.position - playerCar.forward * 6f + Vector3.up * 2.5f;
            cam.transform.LookAt(playerCar.position + Vector3.up);
        }
        else
        {
            cam.transform.position = playerCar.position + Vector3.up * 1.2f;
            cam.transform.rotation = playerCar.rotation;
        }
    }
}
