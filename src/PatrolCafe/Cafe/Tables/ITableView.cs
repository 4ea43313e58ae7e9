/*
 * Table view: reports room type, girl and guest way points, effect and bubble positions, bubble
 * clicks, clean progress and name. It displays table contents, a sprite bubble and a progress
 * value. CameraPosition is both read and written.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public interface ITableView : IView
    {
        RoomTypes RoomType { get; }
        WayPoint GirlsTablePoint { get; }
        WayPoint GuestTargetPoint { get; }
        WayPoint[] WayPoints { get; }

        Vector3 CameraPosition { get; set; }
        Vector3 CleanFxPos { get; }
        Vector3 BubblePosition { get; }
        bool IsBubbleClicked { get; }
        float CleanProgress { get; }
        string Name { get; }

        void Init();
        void SetTableContents(TableContent[] tableContents);
        void ShowBubble(Sprite sprite);
        void HideBubble();
        void ShowProgress(bool show);
        void SetBubbleProgress(float progress);
    }
}
