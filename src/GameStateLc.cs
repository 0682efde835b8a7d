/*
 * Enumerates overall game states, with NONE as the default zero value.
 */
using UnityEngine;

public enum GameStateLc
{
    NONE,
    MENU,
    EXIT,
    PAUSE,
    GAMEPLAY,
    GAMEOVER,
    MORE
}
