using UnityEngine;

/// <summary>
/// Car rows, loaded from Resources by type name. Rows with the same carid are one car's upgrade
/// levels, in sheet order.
/// </summary>
public class CarInfoConfigSheetSerializableSet : ScriptableObject
{
	public CarInfoConfigSheet[] CarInfoConfigs;
}
