/*
 * None is zero, so an unset state field reads as None rather than Roam.
 */
using DRARITEC.Generic.Routines;
using DRARITEC.MVC;
using PatrolCafe.Config;
using PatrolCafe.Environment;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public enum GirlStates
    {
        None,
        Roam,
        Happy,
        Order,
        Tray,
        Plot
    }
}
