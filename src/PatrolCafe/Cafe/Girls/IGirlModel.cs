/*
 * Defines the model contract for a girl character that moves along way points, wears skins, and
 * occupies, serves and cleans tables. Her state, navigation area mask, pause and level-up and gift
 * flags are exposed as ChangableProperty values. Most of them, along with the clicked flags and
 * the table links, have a matching Set or table method that a controller calls to change them. The
 * current table and the previous one are kept as separate references.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Chars;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public interface IGirlModel : IMoveableModel, ISkinModel, IModel
    {
        ChangableProperty<GirlStates> State { get; }

        ChangableProperty<int> AreaMask { get; }
        ChangableProperty<bool> IsPaused { get; }
        ChangableProperty<bool> AreWayPointsUpdated { get; }
        ChangableProperty<bool> HasNewLevel { get; }
        ChangableProperty<bool> HasGift { get; }

        Girls Girl { get; }
        GirlStates PrevState { get; }

        WayPoint[] WayPoints { get; }
        WayPoint CurrentDestination { get; }

        ITableModel PrevTable { get; }
        ITableModel OccupiedTable { get; }

        GirlGiftModel GirlGiftModel { get; }

        bool NeedsTrayTableChange { get; }

        bool IsClicked { get; }
        bool IsLevelUpClicked { get; }
        bool IsGiftClicked { get; }
        
        bool AreBubblesAllowed { get; set; }

        /// <summary>
        /// The declaration alone sets no call order for these setters or for the table methods
        /// below; callers read results back through the matching properties.
        /// </summary>
        void SetState(GirlStates state);
        void SetPosition(Vector3 position);
        void SetAreaMask(int newMask);

        void SetClicked(bool isClicked);
        void SetIsLevelUpClicked(bool isNewLevelClicked);
        void SetIsGiftClicked(bool isGiftClicked);

        void OccupyTable(ITableModel table);
        void MarkTableServed(ITableModel table);
        void CleanTable();
        void Pause(bool isPaused);
        void FreeTable();
        void RenewTablePoint(WayPoint point);
        void UpdateCurrentStep(int step);
    }
}
