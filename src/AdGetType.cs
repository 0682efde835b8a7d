/*
 * Enumerates the ad request kinds, including coin, bonus and video variants.
 */
using UnityEngine;

public enum AdGetType
{
    Coins,
    Nos,
    NosAndLoad,
    DoubleReward,
    FreeBonus,
    video_FREE_COINS_Show,
    video_FREE_NOS_Show
}
