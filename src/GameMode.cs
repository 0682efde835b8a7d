/*
 * Enumerates game modes: classic, time-limited, elimination and exam.
 */
using UnityEngine;

public enum GameMode
{
    Classics,
    LimitTime,
    WeedOut,
    Exam
}
