/*
 * Model of one seated guest. Creating it marks its table occupied and sets out the order's food
 * there. Its State setter assigns, frees or dirties the table as the guest moves through ordering,
 * eating and standing up. Each frame it updates its order and, while eating, picks eating
 * animations and checks whether eating has run long enough. IsEatingAnimationClipCompleted is
 * cleared in LateUpdating, so anything that sets it must do so during the frame's update.
 */
using System;
using System.Linq;
using DRARITEC.Generic.Extensions;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;
using PatrolCafe.Orders;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public class Guest : OldBaseModel, IGuest
    {
        private Vector3 _positionAtTable;
        private GuestStates _state;
        /// <summary>
        /// Read from config in minutes and compared with TotalMinutes, so a value of 0.5 means 30
        /// seconds.
        /// </summary>
        private readonly float _durationOfEating;
        private readonly ITimeProvider _timeProvider;
        /// <summary>
        /// Set on StartEating and read on StandUp to choose between a dirty table and a free one.
        /// </summary>
        private bool _hasEaten;
        private DateTime _timeStartEating;
        private bool _isEatingAnimationClipCompleted;

        public Guest(
            IGuestController controller,
            ITableModel table,
            IOrder order,
            ITimeProvider timeProvider,
            ConfigGuests configGuests) : base(controller)
        {
            Table = table;
            // The table is claimed as soon as the guest object exists, before any state is set.
            table.State.Value = TableStates.Occupied;
            Order = order;

            _durationOfEating = configGuests.DurationOfEatingFoodMins;
            _timeProvider = timeProvider;
            
            table.InitFood(Order, GuestPlacements);
        }

        public bool IsFinishedEating { get; private set; }

        public ITableModel Table { get; private set; }
        public IOrder Order { get; private set; }
        public Vector3 Position { get; set; }
        public Vector3 FocusPosition { get; set; }
        public EatingAnimationTypes CurrentEatingAnimationType { get; private set; }
        public Transform GuestTransform { get; set; }
        public GuestPlacement[] GuestPlacements { get; set; }

        public bool IsEatingAnimationClipCompleted
        {
            get => _isEatingAnimationClipCompleted;
            set
            {
                _isEatingAnimationClipCompleted = value;
                // Each completed clip picks the next animation straight away. Because the pick
                // excludes the current type, back-to-back clips differ whenever more than one
                // candidate exists.
                if (_isEatingAnimationClipCompleted)
                {
                    SetCurrentRecipeType();
                }
            }
        }

        /// <summary>
        /// Example: a guest who started eating 90 s ago with a duration of 1.5 gives 1.5 &gt;= 1.5,
        /// so this returns true.
        /// </summary>
        public bool IsEatingDurationComplete => _timeProvider.Now.Subtract(_timeStartEating).TotalMinutes >= _durationOfEating;

        protected override void Updating()
        {
            base.Updating();
            Order.Update();
        }


        protected override void Updated()
        {
            base.Updated();

            // Only the Eating state runs this logic; StartEating just records the start time.
            if (_state != GuestStates.Eating)
                return;

            // On the first eating frame, choose an animation and return; completion is checked
            // from the next frame on.
            if (CurrentEatingAnimationType == EatingAnimationTypes.None)
            {
                SetCurrentRecipeType();
                return;
            }

            // The duration is tested only when a clip has just completed, so a guest never
            // finishes partway through an animation.
            if (!IsEatingAnimationClipCompleted)
                return;

            if (IsEatingDurationComplete)
            {
                IsFinishedEating = true;
            }
        }

        protected override void LateUpdating()
        {
            Order.LateUpdate();
            // Clearing the flag each frame means a completion is seen once. Setting it to false
            // does not pick a new animation.
            IsEatingAnimationClipCompleted = false;
        }

        public GuestStates State
        {
            get => _state;
            set
            {
                _state = value;

                // Standing up releases the table: it becomes dirty if the guest ate and free
                // otherwise, it is unmarked as served, and it is unassigned. The eaten flag is
                // then reset.
                if (_state == GuestStates.StandUp)
                {
                    Table.State.Value = _hasEaten ? TableStates.Dirty : TableStates.Free;
                    Table.MarkServedByGirl(false);
                    Table.AssignGuest(null);
                    _hasEaten = false;
                }

                if (_state == GuestStates.StartEating)
                {
                    _hasEaten = true;
                    _timeStartEating = _timeProvider.Now;
                }

                // The table is linked to its guest only once the guest is ready to order.
                if (_state == GuestStates.ReadyToOrder)
                {
                    Table.AssignGuest(this);
                }
            }
        }

        private void SetCurrentRecipeType()
        {
            // Candidates are the animation types of eatable recipes, other than the current one,
            // whose state name is not empty. Duplicates are kept, so a type listed twice is twice
            // as likely to be picked.
            EatingAnimationTypes[] availableEatings =
                Order.KitchenRecipes
                    .Where(kr => kr.CanBeEaten)
                    .Select(kr => kr.Recipe.EatingAnimationType)
                    .Where(eat =>
                        eat != CurrentEatingAnimationType && eat.ToEatingAnimationStateName().IsNotEmpty())
                    .ToArray();

            if (availableEatings.Length == 1)
            {
                CurrentEatingAnimationType = availableEatings[0];
            }
            else
            {
                // Splits 0–1 into equal slices. With 3 candidates and rand 0.5, part is 0.333 and
                // i = 1 matches because 0.5 <= 0.667. With no candidates the loop never runs and
                // the current type is kept.
                float rand = UnityEngine.Random.value;
                float part = 1.0f / availableEatings.Length;
                for (int i = 0; i < availableEatings.Length; i++)
                {
                    if (rand <= part * (i + 1))
                    {
                        CurrentEatingAnimationType = availableEatings[i];
                        break;
                    }
                }
            }
        }
    }
}
