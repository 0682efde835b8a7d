using System.Collections;
using UnityEngine;

/// <summary>
/// Pre-race fly-over. UIStart runs LookScene, waits timer seconds, then hides cameraTran and
/// destroys this object.
/// </summary>
public class CameraLookScene : MonoBehaviour
{
    /// <summary>
    /// Length of the fly-over in seconds.
    /// </summary>
    public float timer = 2f;
    public Transform cameraTran;

    /// <summary>
    /// Glides cameraTran forward at 10 units a second while it turns 45 degrees, for timer seconds.
    /// </summary>
    public IEnumerator LookScene()
    {
        float dt = 0;
        while (dt < timer)
        {
            dt += Time.deltaTime;
            cameraTran.Translate(Vector3.forward * 10f * Time.deltaTime);
            cameraTran.Rotate(Vector3.up, 45f / timer * Time.deltaTime);
            yield return null;
        }
    }
}
