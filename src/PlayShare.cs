using UnityEngine;

/// <summary>
/// Root component of a player car prefab: the two paintable materials (CarsView tints them with
/// "_DiffuseColor") and the reflection the car shows.
/// </summary>
public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial;
    public Material spoilerMaterial;

    /// <summary>
    /// Gives both paintable materials the reflection of where the car stands (the garage or the
    /// race level). A car without a spoiler leaves spoilerMaterial empty.
    /// </summary>
    public void SetCubeMap(Cubemap cm)
    {
        if (bodyMaterial)
        {
            bodyMaterial.SetTexture("_Cube", cm);
        }
        if (spoilerMaterial)
        {
            spoilerMaterial.SetTexture("_Cube", cm);
        }
    }
}
