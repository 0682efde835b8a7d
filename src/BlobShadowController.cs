using UnityEngine;

/// <summary>
/// Blob shadow controller.
/// 
/// Scripted shadow, which is a decal of a white sphere placed at a fixed height
/// above the parent object and facing down.
/// </summary>
public class BlobShadowController : MonoBehaviour
{
    void Update()
    {
        // set y ground level
        transform.position = transform.parent.position + Vector3.up * 8.246965f;

        // Points the decal straight down while its up axis follows the parent's forward, so the
        // shadow turns with the parent.
        transform.rotation = Quaternion.LookRotation(-Vector3.up, transform.parent.forward);
    }
}
