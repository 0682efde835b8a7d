/*
 * Selects which indicators are on: none, right, left or both.
 */
using UnityEngine;

public enum IndicatorsOn {
	Off,
	Right,
	Left,
	All
}
