/*
 * Waypoint actions; JumpToNext is zero and therefore the default.
 */
using DRARITEC.Generic.Routines;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public enum GirlWayPointActions
    {
        JumpToNext,
        Rotate,
        InstantRotate,
        Wait
    }
}
