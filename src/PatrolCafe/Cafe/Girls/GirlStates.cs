using DRARITEC.Generic.Collections;
using DRARITEC.Generic.Collections.Extensions;
using DRARITEC.Generic.Config.Templates;
using DRARITEC.Generic.Routines;
using DRARITEC.Generic.Routines.Extensions;
using DRARITEC.MVC;
using DRARITEC.Utilities.Extensions;
using PatrolCafe.Cafe.Locs;
using PatrolCafe.Cafe.Props;
using PatrolCafe.Config;
using PatrolCafe.Environment;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public enum GirlStates
    {
        /// <summary>
        /// None is zero and names no activity; Roam through Plot are 1 to 5.
        /// </summary>
        None,
        Roam,
        Happy,
        Order,
        Tray,
        Plot
    }
}
