using UnityEngine;

/// <summary>
/// Which reward an ad grants.
/// </summary>
public enum AdGetType
{
    Coins,
    Nos,
    NosAndLoad,
    DoubleReward,
    FreeBonus
}
