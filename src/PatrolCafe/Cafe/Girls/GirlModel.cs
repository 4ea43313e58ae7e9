/*
 * State for one girl in the cafe: her state value plus the previous non-None state, current
 * waypoints and step, the table she occupies, clothes with their skins, and flags copied in from
 * her view. State, AreaMask, IsPaused and AreWayPointsUpdated are change-tracked properties that
 * the controller reads and resets. HasNewLevel is recomputed on every Update, and gift readiness
 * comes from a GirlGiftModel updated alongside it. Entering None clears the waypoints and releases
 * the table.
 */
using System;
using System.Linq;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Chars;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlModel : BaseModelWithProperties, IGirlModel
    {
        /// <summary>
        /// Waypoint slot that holds the table point; RenewTablePoint overwrites only this entry.
        /// </summary>
        private const int TablePointIndex = 1;

        private readonly ConfigClothes _configClothes;
        private readonly ConfigGirls _configGirls;
        private readonly IGirlsProgress _girlsProgress;        

        public GirlModel(Girls girl, ConfigClothes configClothes, ConfigGirls configGirls, ITimeProvider timeProvider, IGirlsProgress girlsProgress)
        {
            _configClothes = configClothes;
            _girlsProgress = girlsProgress;
            _configGirls = configGirls;

            Girl = girl;
            State = new ChangableProperty<GirlStates>();
            AreaMask = new ChangableProperty<int>();
            IsPaused = new ChangableProperty<bool>();
            AreWayPointsUpdated = new ChangableProperty<bool>();
            GirlGiftModel = new GirlGiftModel(_configGirls, girlsProgress, timeProvider, girl);

            HasNewLevel = CreateProperty<bool>(UpdateTypes.LateUpdated);
        }

        public ChangableProperty<GirlStates> State { get; private set; }
        public ChangableProperty<int> AreaMask { get; private set; }
        public ChangableProperty<bool> IsPaused { get; private set; }
        public ChangableProperty<bool> AreWayPointsUpdated { get; private set; }
        public ChangableProperty<bool> HasNewLevel { get; private set; }
        public ChangableProperty<bool> HasGift { get { return GirlGiftModel.HasGift; } }

        public bool IsMoveComplete { get; private set; }
        public bool IsClicked { get; private set; }
        public bool IsLevelUpClicked { get; private set; }
        public bool IsGiftClicked { get; private set; }
        public bool AreBubblesAllowed { get; set; }

        public Girls Girl { get; private set; }
        public GirlStates PrevState { get; private set; }
        public Vector3 Position { get; private set; }
        public WayPoint[] WayPoints { get; private set; }
        public WayPoint CurrentDestination { get; private set; }
        public ITableModel PrevTable { get; private set; }
        public ITableModel OccupiedTable { get; private set; }        
        public GirlGiftModel GirlGiftModel { get; private set; }
        public ClothesTypes Dress { get; private set; }
        public ClothesTypes Hair { get; private set; }
        public SkinInfo DressSkin { get; private set; }
        public SkinInfo HairSkin { get; private set; }

        /// <summary>
        /// True while she carries a tray whose table is gone or no longer dirty, and she has not
        /// reached the last waypoint. With three waypoints, steps 0 and 1 qualify and step 2 does
        /// not.
        /// </summary>
        public bool NeedsTrayTableChange
        {
            get
            {
                return State.Value == GirlStates.Tray &&
                       (OccupiedTable == null || OccupiedTable.State.Value != TableStates.Dirty) &&
                       CurrentMoverStep < WayPoints.Length - 1;
            }
        }

        private int CurrentMoverStep { get; set; }

        public override void Update()
        {
            base.Update();

            // Never flagged while in Plot; otherwise flagged when the player's level is above this
            // girl's level.
            HasNewLevel.Value = State.Value != GirlStates.Plot && _girlsProgress.Level > _girlsProgress.GetGirlLevel(Girl);
            GirlGiftModel.Update();
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
            GirlGiftModel.LateUpdate();
        }

        public void SetState(GirlStates state)
        {
            // Re-setting the current state returns before assigning, so it does not re-trigger the
            // controller.
            if (State.Value == state) { return; }

            // PrevState keeps the last non-None state, so after returning to None it still names
            // what she was doing.
            if (state != GirlStates.None) { PrevState = state; }
            State.Value = state;

            if (State.Value != GirlStates.None) { return; }

            // SetWayPoints(null) is accepted here because State is already None.
            SetWayPoints(null);
            FreeTable();
        }

        public void SetAreaMask(int newMask)
        {
            AreaMask.Value = newMask;
        }

        public void SetWayPoints(WayPoint[] wayPoints)
        {
            WayPoints = wayPoints;
            // In None any array, including null, is stored without further checks.
            if (State.Value == GirlStates.None) { return; }

            if (State.Value == GirlStates.Plot)
            {
                // Plot re-marks State as changed with the same value, so the controller restarts
                // movement on the new path even though the state did not change.
                State.SetValueChanged(GirlStates.Plot);
            }

            // Every other state requires a path, and its last point becomes CurrentDestination.
            if (wayPoints == null) { throw new Exception("Girl must have waypoints on her current state"); }
            CurrentDestination = wayPoints.Last();
        }

        public void SetPosition(Vector3 position)
        {
            Position = position;
        }

        public void SetIsMoveComplete(bool isMoveComplete)
        {
            IsMoveComplete = isMoveComplete;
        }

        public void SetClicked(bool isClicked)
        {
            IsClicked = isClicked;
        }

        public void SetIsLevelUpClicked(bool isLevelUpClicked)
        {
            IsLevelUpClicked = isLevelUpClicked;
        }

        public void SetIsGiftClicked(bool isGiftClicked)
        {
            IsGiftClicked = isGiftClicked;
        }

        /// <summary>
        /// Marks the table as taken by a girl; FreeTable undoes this.
        /// </summary>
        public void OccupyTable(ITableModel table)
        {
            OccupiedTable = table;
            OccupiedTable.OccupyByGirl(true);
        }

        public void MarkTableServed(ITableModel table)
        {
            table.MarkServedByGirl(true);
        }

        public void CleanTable()
        {
            if (OccupiedTable == null) { return; }

            OccupiedTable.Clean(TableCleanTypes.None);
        }

        public void Pause(bool isPaused)
        {
            IsPaused.Value = isPaused;
        }

        public void FreeTable()
        {
            if (OccupiedTable == null) { return; }

            // The released table is kept as PrevTable before the reference is cleared.
            PrevTable = OccupiedTable;
            OccupiedTable.OccupyByGirl(false);
            OccupiedTable = null;
        }

        public void RenewTablePoint(WayPoint point)
        {
            // Needs WayPoints with at least two entries. The flag tells the controller to push the
            // edited path to the view.
            WayPoints[TablePointIndex] = point;
            AreWayPointsUpdated.Value = true;
        }

        public void UpdateCurrentStep(int step)
        {
            CurrentMoverStep = step;
        }

        public void UpdateDress(ClothesTypes dress)
        {
            // The skin lookup happens only when the dress actually changes; UpdateHair does the
            // same for hair.
            if (Dress == dress) { return; }

            Dress = dress;
            DressSkin = _configClothes.GetDressSkinInfo(Girl, dress);
        }

        public void UpdateHair(ClothesTypes hair)
        {
            if (Hair == hair) { return; }

            Hair = hair;
            HairSkin = _configClothes.GetHairSkinInfo(Girl, hair);
        }

        public void Destroy()
        {
            Debug.LogWarning("Don't use and implement this method!");
        }
    }
}
