/*
 * Drives one girl's view from her model's state machine (Plot, Roam, Order, Tray, Happy, None)
 * across four update phases. Updating copies the view position into the model and applies clothes,
 * pause, new waypoints and state changes; a state change chooses the starting animation and the
 * action at the path's end. Updated reacts to what the mover and animator report back (final
 * action starting and running, roam idle calls, waypoint step changes, finished animations), then
 * handles the level-up and gift bubbles when allowed. LateUpdating copies clicks and handles a
 * table lost mid-order or mid-tray and move completion. LateUpdated applies area-mask changes and
 * bubble clicks.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlController : BaseController<IGirlModel, IGirlView>
    {
        public GirlController(IConfigGirls configGirls, IGirlModel model, IGirlView view) : base(model, view)
        {
            View.Init(configGirls);
            View.SetGirl(Model.Girl);
        }

        protected override void Updating()
        {
            base.Updating();

            // The view's navigation is the source of the position; the model only stores the copy.
            Model.SetPosition(View.Position);
            UpdateSkin();
            CheckPause();
            CheckWayPointsChange();
            CheckStateChange();
            CheckRoamIdleCall();
        }

        protected override void Updated()
        {
            base.Updated();

            OnFinalActionStarted();
            OnFinalActionGoes();
            CheckRoamIdleCallIsOver();
            CheckIsCurrentStepChanged();
            CheckOtherStatesFinished();
            // When bubbles are disallowed, the level-up and gift bubbles are left as they are
            // rather than shown or hidden.
            if (!Model.AreBubblesAllowed) { return; }

            CheckNewLevel();
            CheckGift();
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();

            Model.SetClicked(View.IsClicked);
            CheckSuddenOrderExit();
            CheckSuddenTrayExit();
            OnMoveComplete();
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();

            CheckAreaMask();
            Model.SetIsLevelUpClicked(View.IsNewLevelClicked);
            Model.SetIsGiftClicked(View.IsGiftClicked);
        }

        private void UpdateSkin()
        {
            View.SetDress(Model.Dress, Model.DressSkin);
            View.SetHair(Model.Hair, Model.HairSkin);
        }

        private void CheckPause()
        {
            if (!Model.IsPaused.IsChanged) { return; }
            // Reset right after reading, so the view is paused or resumed once per change rather
            // than on every pass.
            Model.IsPaused.Reset();

            View.Pause(Model.IsPaused.Value);
        }

        private void CheckWayPointsChange()
        {
            if (Model.AreWayPointsUpdated.IsChanged == false) { return; }

            // The value goes back to false before Reset, so the next RenewTablePoint, which sets
            // it to true, starts from false again.
            Model.AreWayPointsUpdated.Value = false;
            Model.AreWayPointsUpdated.Reset();

            View.UpdateWayPoints(Model.WayPoints);
        }

        private void CheckStateChange()
        {
            if (!Model.State.IsChanged) { return; }
            Model.State.Reset();

            // Any new state, including Plot re-marked by SetWayPoints, restarts the view on the
            // model's waypoints and resyncs the model's step counter from the view.
            View.MoveTo(Model.WayPoints);
            Model.UpdateCurrentStep(View.CurrentStep.Value);
            // Pending exit triggers are cleared on entering any non-None state, so a leftover
            // OrderExit or TrayExit does not fire over the new animation.
            if (Model.State.Value != GirlStates.None)
            {
                View.ResetAnimationTrigger(GirlAnimationStates.OrderExit);
                View.ResetAnimationTrigger(GirlAnimationStates.TrayExit);
            }

            // Each active state picks its starting animation and how the path ends: Roam rotates
            // gradually at the end, Happy waits, and the rest snap to the final rotation. None
            // sets nothing here.
            switch (Model.State.Value)
            {
                case GirlStates.Plot:
                    View.SetAnimationTrigger(GirlAnimationStates.Walk);
                    View.SetEndAction(GirlWayPointActions.InstantRotate);
                    break;

                case GirlStates.Roam:
                    View.SetAnimationTrigger(GirlAnimationStates.Walk);
                    View.SetEndAction(GirlWayPointActions.Rotate);
                    break;

                case GirlStates.Order:
                    View.SetAnimationTrigger(GirlAnimationStates.OrderWalk);
                    View.SetEndAction(GirlWayPointActions.InstantRotate);
                    break;

                case GirlStates.Tray:
                    View.SetAnimationTrigger(GirlAnimationStates.TrayWalkBar);
                    View.SetEndAction(GirlWayPointActions.InstantRotate);
                    break;

                case GirlStates.Happy:
                    View.SetAnimationTrigger(GirlAnimationStates.Happy);
                    View.SetEndAction(GirlWayPointActions.Wait);
                    break;
            }
        }

        private void CheckRoamIdleCall()
        {
            // Only a roaming girl answers an idle call, and only if Idle is not already triggered;
            // in any other state the idle request is cleared.
            if (!View.IsRoamIdleCall) { return; }

            if (Model.State.Value == GirlStates.Roam)
            {
                if (View.IsAnimationNotTriggered(GirlAnimationStates.Idle)) { View.SetAnimationTrigger(GirlAnimationStates.Idle); }
            }
            else
            {
                View.ResetIdle();
            }
        }

        private void OnFinalActionStarted()
        {
            if (!View.IsFinalActionStarted) { return; }

            switch (Model.State.Value)
            {
                case GirlStates.Roam:
                    View.SetAnimationTrigger(GirlAnimationStates.Idle);
                    break;

                case GirlStates.Order:
                    // With a guest at the table she throws the pencil; with no guest she picks it
                    // up.
                    View.SetAnimationTrigger(Model.OccupiedTable.Guest != null ? GirlAnimationStates.OrderThrowPencil : GirlAnimationStates.OrderPickPencil);
                    break;

                case GirlStates.Tray:
                    View.SetAnimationTrigger(GirlAnimationStates.TrayPut);
                    break;
            }
        }

        private void OnFinalActionGoes()
        {
            if (!View.IsFinalActionGoes) { return; }

            // While the final action runs, this decides when the destination counts as reached.
            // Plot: at once, after triggering Idle. Roam: once both the idle animation and the
            // final rotation finish. Order: after the order animation. Tray: after the put-down
            // animation.
            switch (Model.State.Value)
            {
                case GirlStates.Plot:
                    View.SetAnimationTrigger(GirlAnimationStates.Idle);
                    View.ReachDestination();
                    break;

                case GirlStates.Roam:
                    if (View.IsStateFinished(GirlAnimationStates.Idle) && View.IsFinalRotationCompleted) { View.ReachDestination(); }
                    break;

                case GirlStates.Order:
                    // The order animation is triggered once, and only while a guest sits at the
                    // table.
                    if ((Model.OccupiedTable.Guest != null) && View.IsAnimationNotTriggered(GirlAnimationStates.Order)) { View.SetAnimationTrigger(GirlAnimationStates.Order); }
                    if (View.IsStateFinished(GirlAnimationStates.Order)) { View.ReachDestination(); }
                    break;

                case GirlStates.Tray:
                    if (View.IsStateFinished(GirlAnimationStates.TrayPut))
                    {
                        View.SetAnimationTrigger(GirlAnimationStates.TrayExit);
                        View.ReachDestination();
                        // After the tray is put down she turns around to leave.
                        View.Rotate180();
                    }
                    break;
            }
        }

        private void CheckRoamIdleCallIsOver()
        {
            if (!View.IsRoamIdleCallOver) { return; }

            // Leaving Roam cancels the idle call. While roaming, walking resumes only once the
            // idle animation has finished.
            if (Model.State.Value != GirlStates.Roam)
            {
                View.ResetIdle();
                return;
            }

            if (View.IsStateFinished(GirlAnimationStates.Idle))
            {
                View.ResetIdle();
                View.SetAnimationTrigger(GirlAnimationStates.Walk);
            }
        }

        private void CheckIsCurrentStepChanged()
        {
            if (!View.CurrentStep.IsChanged) { return; }
            // The model's step is synced with the view before tray animations are chosen from it.
            Model.UpdateCurrentStep(View.CurrentStep.Value);

            if (Model.State.Value == GirlStates.Tray)
            {
                // On a tray run, step 1 plays the take animation and step 2 the clean animation;
                // other steps trigger nothing.
                switch (View.CurrentStep.Value)
                {
                    case 1:
                        View.SetAnimationTrigger(GirlAnimationStates.TrayTake);
                        break;

                    case 2:
                        View.SetAnimationTrigger(GirlAnimationStates.TrayClean);
                        break;
                }
            }
        }

        private void CheckOtherStatesFinished()
        {
            // Each finished tray animation walks her on to the next waypoint step and turns her
            // around.
            if (View.IsStateFinished(GirlAnimationStates.TrayTake))
            {
                View.SetAnimationTrigger(GirlAnimationStates.TrayWalkTableIn);
                View.ReachWayPointStep();
                View.Rotate180();
            }

            if (View.IsStateFinished(GirlAnimationStates.TrayClean))
            {
                // The table is cleaned only once the clean animation has played to the end.
                Model.CleanTable();
                View.SetAnimationTrigger(GirlAnimationStates.TrayWalkTableOut);
                View.ReachWayPointStep();
                View.Rotate180();
            }

            if (View.IsStateFinished(GirlAnimationStates.Happy))
            {
                View.ReachDestination();
                // Setting None also clears her waypoints and frees her table, through
                // GirlModel.SetState.
                Model.SetState(GirlStates.None);
            }
        }

        private void CheckSuddenOrderExit()
        {
            // Checked on every late pass: if her table stops being occupied while she takes an
            // order, the move ends at once and the crayon and notepad are hidden.
            if (Model.State.Value == GirlStates.Order && Model.OccupiedTable.State.Value != TableStates.Occupied)
            {
                View.ReachDestination();
                View.SetTool(GirlTools.Crayon, false);
                View.SetTool(GirlTools.Notepad, false);
            }
        }

        private void CheckSuddenTrayExit()
        {
            if (!Model.NeedsTrayTableChange) { return; }

            // At step 0 the tray run is dropped. At step 1 the view skips to the last waypoint and
            // the model's step is resynced. Later steps carry on unchanged.
            switch (View.CurrentStep.Value)
            {
                case 0:
                    Model.SetState(GirlStates.None);
                    break;

                case 1:
                    View.SwitchToLastWayPoint();
                    Model.UpdateCurrentStep(View.CurrentStep.Value);
                    break;
            }
        }

        private void OnMoveComplete()
        {
            // Copied before the early return, so the model also sees false while she is still
            // moving.
            Model.SetIsMoveComplete(View.IsMoveComplete);
            if (!View.IsMoveComplete) { return; }

            // Roam and Tray end on arrival; Order also plays its exit animation. Plot and Happy
            // keep their state here.
            switch (Model.State.Value)
            {
                case GirlStates.Roam:
                case GirlStates.Tray:
                    Model.SetState(GirlStates.None);
                    break;

                case GirlStates.Order:
                    View.SetAnimationTrigger(GirlAnimationStates.OrderExit);
                    Model.SetState(GirlStates.None);
                    break;
            }
        }

        private void CheckNewLevel()
        {
            if (!Model.HasNewLevel.IsChanged) { return; }

            View.ShowNewLevelBubble(Model.HasNewLevel.Value);
        }

        private void CheckGift()
        {
            if (!Model.HasGift.IsChanged) { return; }

            View.ShowGiftBubble(Model.HasGift.Value);
        }

        private void CheckAreaMask()
        {
            if (!Model.AreaMask.IsChanged)
            {
                return;
            }

            // Reset before applying, so each mask change reaches the view once.
            Model.AreaMask.Reset();

            int mask = Model.AreaMask.Value;

            View.UpdateAreaMask(mask);
        }
    }
}
