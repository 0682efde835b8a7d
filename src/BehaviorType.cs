/*
 * Enumerates behavior presets, from simulator through drift to a custom setting.
 */
using UnityEngine;

public enum BehaviorType
{
    Simulator,
    Racing,
    SemiArcade,
    Drift,
    Fun,
    Custom
}
