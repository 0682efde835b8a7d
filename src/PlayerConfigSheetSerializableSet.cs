using UnityEngine;

/// <summary>
/// Player defaults, loaded from Resources by type name; only PlayerConfigs[0] is read.
/// </summary>
public class PlayerConfigSheetSerializableSet : ScriptableObject
{
	public PlayerConfigSheet[] PlayerConfigs;
}
