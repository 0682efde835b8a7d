/*
 * Enumerates the panel kinds, such as cars, gift and map panels.
 */
using UnityEngine;

public enum BackPanel
{
    Normal,
    Cars,
    NextCar,
    CarUP,
    Gift,
    Map
}
