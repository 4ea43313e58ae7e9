/*
 * Runs one guest's visit as a state machine that advances one step per update. The guest walks the
 * table's waypoints to the chair, sits, waits a configured pause and shows an order bubble. It
 * then waits for the order to be given, shows an award bubble, eats, stands up, walks back and
 * destroys its view. Updated copies the view's position and focus into the model and pushes the
 * cafe camera position to the view before stepping the state; LateUpdated then moves food between
 * table and hand while the guest eats. Most states either act once and advance, or poll the view
 * or model each update until a condition holds.
 */
using System;
using System.Linq;
using DRARITEC.Generic.Extensions;
using DRARITEC.MVC;
using PatrolCafe.Camera;
using PatrolCafe.Config;
using PatrolCafe.Time;

namespace PatrolCafe.Cafe.Guests
{
    public class GuestController : OldBaseController<IGuest, IGuestView>, IGuestController
    {
        /// <summary>
        /// Suffixes added to an eating animation state name so the Eating state also recognises a
        /// clip's entry and exit states: for a state name S it checks S, S_in and S_out.
        /// </summary>
        private const string EatinAnimationSuffixStart = "_in";
        private const string EatingAnimationSuffixFinish = "_out";

        private readonly ITimeProvider _timeProvider;
        private readonly ConfigGuests _configGuests;
        private readonly CameraModel _cameraCafe;

        /// <summary>
        /// Copied from the config once in the constructor, so a guest keeps the pause it was
        /// created with; the icons, by contrast, are read from the config each time they are shown.
        /// </summary>
        private readonly float _pauseBeforeShowOrderAppearSec;
        /// <summary>
        /// Deadline set when the guest finishes sitting down; the AtTable state shows the order
        /// bubble only after the time provider's clock passes it.
        /// </summary>
        private DateTime _timeWhenShowOrderAppear;

        public GuestController(IGuestView view, ITimeProvider timeProvider, ConfigGuests configGuests, CamerasContainer camerasContainer) : base(view)
        {
            _timeProvider = timeProvider;
            _configGuests = configGuests;
            // The cafe camera model is looked up once here and reused every frame.
            _cameraCafe = camerasContainer.GetCameraModelOfType(CameraTypes.Cafe);

            _pauseBeforeShowOrderAppearSec = configGuests.PauseBeforeShowOrderAppearSec;
        }

        public override void SetModel(IModel model)
        {
            base.SetModel(model);

            // Placements and the guest transform are copied into the model only here; position and
            // focus are refreshed every frame in Updated.
            Model.Position = View.Position;
            Model.GuestPlacements = View.GuestPlacements;
            Model.GuestTransform = View.GuestTransform;
            // Gives the view the shadow far-plane maximum and tween time that SwitchShadows uses
            // when the guest sits down.
            View.Init(_configGuests);
            SetViewCameraCafePosition();
        }

        protected override void Updated()
        {
            base.Updated();

            // Refreshed before the state step, so the states below work with this frame's view
            // position.
            Model.Position = View.Position;
            Model.FocusPosition = View.FocusPosition;
            SetViewCameraCafePosition();
            HandleChanges();
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();
            
            // Food handling runs in the late update, after this frame's state step.
            HandleFood();
        }

        private void HandleChanges()
        {
            switch (Model.State)
            {
                case GuestStates.Idle:
                    // Copies the table's waypoints into a new list, so appending the chair target
                    // (and MoveToChair's rewrite of the last element of the array it receives)
                    // leaves the table's own array untouched. A table without waypoints yields a
                    // route of just the target point.
                    var ways = Model.Table.WayPoints != null ? Model.Table.WayPoints.ToList() : new System.Collections.Generic.List<Tables.WayPoint>(); 
                    ways.Add(Model.Table.GuestTargetPoint);
                    View.MoveToChair(ways.ToArray());
                    Model.State = GuestStates.MovingToTable;
                    break;
                case GuestStates.MovingToTable:
                    if (View.IsMovingFinished)
                    {
                        Model.State = GuestStates.StartSittingDown;
                    }
                    break;
                case GuestStates.StartSittingDown:
                    View.PlayAnimationSitDown(true);
                    View.SwitchShadows(false);
                    Model.State = GuestStates.SittingDown;
                    break;
                case GuestStates.SittingDown:
                    if (View.IsSatDownComplete())
                    {
                        // Example: with a 2 s pause and sitting down completing at 12.0 s on the
                        // provider's clock, the bubble appears on the first update after 14.0 s,
                        // because the comparison below is strict.
                        _timeWhenShowOrderAppear = _timeProvider.Now.AddSeconds(_pauseBeforeShowOrderAppearSec);
                        Model.State = GuestStates.AtTable;
                    }
                    break;
                case GuestStates.AtTable:
                    if (_timeProvider.Now > _timeWhenShowOrderAppear)
                    {
                        View.ShowBubble(_configGuests.IconOrder);
                        Model.State = GuestStates.ReadyToOrder;
                    }
                    break;
                case GuestStates.ReadyToOrder:
                    if (View.IsBubbleClicked)
                    {
                        Model.State = GuestStates.OrderBubbleClicked;
                    }
                    break;
                // OrderBubbleClicked and ShowingOrder only wait; this controller never moves a
                // guest out of them, so Model.State has to be changed from outside for the visit
                // to go on.
                case GuestStates.OrderBubbleClicked:
                    break;
                case GuestStates.ShowingOrder:
                    break;
                case GuestStates.ShowingBackToKitchen:
                    View.ShowBubble(_configGuests.IconBackToKitchen);
                    if (View.IsBubbleClicked)
                    {
                        Model.State = GuestStates.BackToKitchenBubbleClicked;
                    }
                    break;
                // The bubble is hidden on every update while in this state, and the controller
                // itself never leaves it.
                case GuestStates.SittingWithNoOrder:
                    View.HideBubble();
                    break;
                case GuestStates.HidingOrder:
                    View.HideBubble();
                    Model.State = GuestStates.WaitingForOrder;
                    break;
                case GuestStates.WaitingForOrder:
                    // Polls the order's own progress rather than the view, each update, until the
                    // order reaches GivenToGuest.
                    if (Model.Order.State == Orders.OrderProgressState.GivenToGuest)
                    {
                        View.ShowBubble(_configGuests.IconAward);
                        Model.State = GuestStates.ShowingAwardBubble;
                    }
                    break;
                case GuestStates.ShowingAwardBubble:
                    if (View.IsBubbleClicked)
                    {
                        Model.State = GuestStates.AwardBubbleClicked;
                    }
                    break;
                // AwardBubbleClicked and ShowingAward, like the order-click states, only wait for
                // Model.State to be changed from outside.
                case GuestStates.AwardBubbleClicked:
                    break;
                case GuestStates.ShowingAward:
                    break;
                case GuestStates.HidingAwardBubble:
                    View.HideBubble();
                    Model.State = GuestStates.StartEating;
                    break;
                case GuestStates.StartEating:
                    View.PlayAnimationEating(true);
                    // Food is spawned as the eating mode starts; HandleFood then moves items
                    // between table and hand as eating clips start and finish.
                    Model.Table.SpawnFoodOnTable();
                    Model.State = GuestStates.Eating;
                    break;
                case GuestStates.Eating:
                    var eatingType = Model.CurrentEatingAnimationType;
                    if (eatingType == EatingAnimationTypes.None)
                    {
                        // With no eating type selected, the guest stays in Eating without checking
                        // any animation.
                        break;
                    }
                    var eatingState = eatingType.ToEatingAnimationStateName();
                    // Waits while the eating state, or its _in or _out state, is still current;
                    // once none of them is current, the clip counts as completed.
                    if (
                        View.IsAnimationStateName(eatingState) || 
                        View.IsAnimationStateName(eatingState + EatinAnimationSuffixStart) || 
                        View.IsAnimationStateName(eatingState + EatingAnimationSuffixFinish)
                    )
                    {
                        break;
                    }

                    Model.IsEatingAnimationClipCompleted = true;

                    // Once the model reports eating finished, the guest moves on. Otherwise the
                    // trigger for the model's current eating type is fired, so another clip plays.
                    if (Model.IsFinishedEating)
                    {
                        Model.State = GuestStates.FinishedEating;
                    }
                    else
                    {
                        View.SetEatingAnimationTrigger(Model.CurrentEatingAnimationType.ToEatingAnimationTrigger());
                    }
                    break;
                case GuestStates.FinishedEating:
                    // Sitting and eating modes are both turned off in the same update, and the
                    // table is told to return everything before the guest stands.
                    View.PlayAnimationSitDown(false);
                    View.PlayAnimationEating(false);
                    Model.Table.ReturnToTableAll();
                    Model.State = GuestStates.StandUp;
                    break;
                case GuestStates.StandUp:
                    View.HideBubble();
                    // The bubble is hidden on every update until the stand-up animation completes;
                    // only then does the walk back start and the shadow widen again.
                    if (View.IsStandUpComplete())
                    {
                        // Passes the table's waypoints; the view walks them in reverse and ends at
                        // the spawn position it recorded.
                        View.MoveToStart(Model.Table.WayPoints);
                        View.SwitchShadows(true);
                        Model.State = GuestStates.MovingOut;
                    }
                    break;
                case GuestStates.MovingOut:
                    if (View.IsMovingFinished)
                    {
                        Model.State = GuestStates.Outside;
                    }
                    break;
                case GuestStates.Outside:
                    // Destroys the view's game object. Destroyed is terminal and does nothing
                    // further.
                    View.Destroy();
                    Model.State = GuestStates.Destroyed;
                    break;
                case GuestStates.Destroyed:
                    break;
                default:
                    // Any state value not handled above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Runs only while eating or just finished, and only with an eating type set. A finished
        /// clip returns the item to the table. Otherwise, a clip that has just started takes the
        /// item into the hand picked by the view's eating settings, which is null if the view has
        /// no setting for that type. Finished is checked first, so a frame that reports both only
        /// returns the item.
        /// </summary>
        private void HandleFood()
        {
            var eatingType = Model.CurrentEatingAnimationType;
            if (eatingType == EatingAnimationTypes.None)
            {
                return;
            }
        
            if (Model.State != GuestStates.Eating && Model.State != GuestStates.FinishedEating)
            {
                return;
            }

            var eatingAnimationStateName = eatingType.ToEatingAnimationStateName();
            if (View.IsEatingAnimationFinished(eatingAnimationStateName))
            {
                Model.Table.ReturnToTable(eatingType);
            }
            else if (View.IsEatingAnimationStarted(eatingAnimationStateName))
            {
                Model.Table.TakeFromTable(eatingType, View.GetHandForRecipe(eatingType));
            }
        }
    
        private void SetViewCameraCafePosition()
        {
            // Skipped while the cafe camera is inactive, so the view keeps the last position it
            // was given.
            if (!_cameraCafe.IsActive)
            {
                return;
            }
            View.CameraPosition = _cameraCafe.Position.Value;
        }
    }
}
