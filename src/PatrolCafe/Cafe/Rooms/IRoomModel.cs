/*
 * Room model: type, unlock and upgrade readiness, upgrade level, and the unlock or upgrade mark
 * position that SetMarkPosition sets.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe.Rooms
{
    public interface IRoomModel : IModel
    {
        RoomTypes Type { get; }
        bool IsReadyToUnlock { get; }
        bool IsReadyToUpgrade { get; }
        Vector3 UnlockUpgradeMarkPosition { get; }
        int UpgradeLevel { get; }

        void SetMarkPosition(Vector3 position);
        void ShowUnlockWindow();
    }
}
