/*
 * Drinks arm states as bit flags, so several can hold at once, e.g. Press | Drag is 3.
 */
using System;

namespace PatrolCafe.Machines.Drinks
{
    [Flags]
    public enum DrinksArmState : int
    {
        None = 0,
        Press = 1 << 0,
        Drag = 1 << 1,
        Stopped = 1 << 2,
        GoingBack = 1 << 3,
        Blocked = 1 << 4
    }
}
