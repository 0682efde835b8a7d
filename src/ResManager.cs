using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads from Resources and keeps each result, so a path is read only once.
/// </summary>
public class ResManager
{
    public static ResManager Instance;

    private Dictionary<string, Object> cache = new Dictionary<string, Object>();

    public ResManager()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns null for a path with nothing behind it.
    /// </summary>
    public Object LoadPrefab(string path)
    {
        Object obj;
        if (!cache.TryGetValue(path, out obj))
        {
            obj = Resources.Load(path);
            cache.Add(path, obj);
        }
        return obj;
    }
}
