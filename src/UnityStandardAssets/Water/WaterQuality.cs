/*
 * Orders water quality by value, Low 0, Medium 1, High 2, despite reverse declaration.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
	public enum WaterQuality {
        High = 2,
        Medium = 1,
        Low = 0
    }
}
