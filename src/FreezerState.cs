/*
 * Three freezer states: Default at zero, plus moving down and moving up.
 */
using System;
using DRARITEC.Generic.Routines;
using UnityEngine;
using Random = UnityEngine.Random;

public enum FreezerState
{
    Default,
    MoveDown,
    MoveUp,
}
