/*
 * Room view: reports unlock clicks, type and positions, and takes the ready-to-unlock state and
 * the upgrade level; playFx defaults to false.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Cafe.Rooms
{
    public interface IRoomView : IView
    {
        bool IsUnlockButtonClicked { get; }
        RoomTypes Type { get; }
        Vector3 UnlockUnpgradeBubblePosition { get; }
        Vector3 CameraPosition { set; get; }
        Vector3 RoomPosition { get; }

        void SetIsReadyToUnlockState(bool isReadyToUnlock);
        void SetUpgradeLevel(int upgradeLevel, bool playFx = false);
    }
}
