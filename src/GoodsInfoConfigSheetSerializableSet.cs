using UnityEngine;

/// <summary>
/// Shop goods, loaded from Resources by type name. A good is looked up by row index, which must
/// equal its id.
/// </summary>
public class GoodsInfoConfigSheetSerializableSet : ScriptableObject
{
	public GoodsInfoConfigSheet[] GoodsInfoConfigs;
}
