/*
 * Animation states carry fixed explicit values, so stored or compared integers stay stable if
 * members are reordered. Every number from 0 to 17 is taken, so a new state needs a value above
 * 17.
 */
namespace PatrolCafe.Cafe.Girls
{
    public enum GirlAnimationStates
    {
        /// <summary>
        /// Values are explicit and grouped: 1-3 basic, 4-7 order, 8-15 tray, 16-17 order pencil.
        /// </summary>
        None = 0,
        Idle = 1,
        Walk = 2,
        Happy = 3,
        
        OrderWalk = 4,
        Order = 5,
        OrderIdle = 6,
        OrderExit = 7,
        
        TrayWalkBar = 8,
        TrayWalkTable = 9,
        TrayTake = 10,
        TrayWalkTableIn = 11,
        TrayClean = 12,
        TrayWalkTableOut = 13,
        TrayPut = 14,
        TrayExit = 15,

        OrderThrowPencil = 16,
        OrderPickPencil = 17
    }
}
