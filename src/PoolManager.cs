using UnityEngine;

/// <summary>
/// Race-scene object pool, reached through Instance.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Called at every race start. No code takes an object from a pool (GamePlay.prefabsGo, the
    /// box prefab, and GameControll.AddFull, its fuel pick-up, have no caller), so there is nothing
    /// to fill.
    /// </summary>
    public void InitAllPool()
    {
    }
}
