using UnityEngine;

/// <summary>
/// Map rows, loaded from Resources by type name. The row index is the map id; rows are grouped by
/// episodeid from 0 up, and each episode ends with its exam row.
/// </summary>
public class MapInfoConfigSheetSerializableSet : ScriptableObject
{
	public MapInfoConfigSheet[] MapInfoConfigs;
}
