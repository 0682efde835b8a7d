using UnityEngine;

/// <summary>
/// AI car rows, loaded from Resources by type name. The row index is the AI id.
/// </summary>
public class AiCarInfoConfigSheetSerializableSet : ScriptableObject
{
	public AiCarInfoConfigSheet[] AiCarInfoConfigs;
}
