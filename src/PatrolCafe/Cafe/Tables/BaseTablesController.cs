/*
 * Generic per-frame controller for tables, shared by any table model and view types. The
 * constructor initialises each view and copies its anchor points, waypoints and name into the
 * model. Each update passes on the cafe camera position and bubble clicks, reacts to the table
 * turning dirty, and pushes contents and cleaning progress to the view. After the pair's update,
 * it shows the dirty-dish bubble when the model asks for it.
 */
using System.Collections.Generic;
using DRARITEC.Audio;
using DRARITEC.MVC;
using PatrolCafe.Camera;

namespace PatrolCafe.Cafe.Tables
{
    public class BaseTablesController<TTableModel, TTableView> : BaseMultipleController<TTableModel, TTableView>
        where TTableModel : ITableModel 
        where TTableView : ITableView
    {
        /// <summary>
        /// Played once each time a table becomes dirty.
        /// </summary>
        private const Sound InteractionSound = Sound.Interaction;
        
        private readonly ConfigGuests _configGuests;
        private readonly CameraModel _cameraCafe;
        private bool _hasBubble;

        public BaseTablesController(IEnumerable<ModelView<TTableModel, TTableView>> modelsViews,
                                    ConfigGuests configGuests,
                                    CamerasContainer camerasContainer)
            : base(modelsViews)
        {
            _configGuests = configGuests;
            _cameraCafe = camerasContainer.GetCameraModelOfType(CameraTypes.Cafe);

            foreach (var modelView in ModelsViews)
            {
               InitModelView(modelView.Model, modelView.View);
            }
        }
        
        protected override void UpdatingModelView(TTableModel model, TTableView view)
        {
            base.UpdatingModelView(model, view);

            SetViewCameraCafePosition(view);
            
            CheckDirty(model);
            if (view.IsBubbleClicked)
            {
                model.Click();
            }
            
            view.SetTableContents(model.TableContents);
            CheckClean(model, view);
        }

        protected override void UpdatedModelView(TTableModel model, TTableView view)
        {
            base.UpdatedModelView(model, view);
            
            CheckDirtyBubble(model, view);
        }


        private void CheckDirty(TTableModel model)
        {
            if (model.State.Value != TableStates.Dirty)
            { return; }

            // IsChanged limits food removal and the sound to the frame in which the state becomes
            // Dirty, not every frame it stays dirty.
            if (model.State.IsChanged)
            {
                model.RemoveFoodFromTable();
                InteractionSound.Play();
            }
        }

        private void CheckDirtyBubble(TTableModel model, TTableView view)
        {
            // The bubble and its progress bar appear once, on the frame HasDirtyBubble changes to
            // true while the table is dirty.
            if (model.State.Value == TableStates.Dirty &&
                model.HasDirtyBubble.IsChanged &&
                model.HasDirtyBubble.Value)
            {
                view.ShowBubble(_configGuests.IconDirtyDish);
                view.ShowProgress(true);
            }
        }

        private void CheckClean(TTableModel model, TTableView view)
        {
            // Progress is pushed only when it differs from the view's, so an unchanged value
            // causes no view call.
            if (model.CleanProgress != view.CleanProgress)
            {
                view.SetBubbleProgress(model.CleanProgress);
            }

            // The bubble hides only in the frame the state turns Free.
            if (!model.State.IsChanged ||
                model.State.Value != TableStates.Free)
            {
                return;
            }

            view.HideBubble();
        }

        private void SetViewCameraCafePosition(TTableView view)
        {
            if (!_cameraCafe.IsActive) 
            { return; }
            
            view.CameraPosition = _cameraCafe.Position.Value;
        }

        private void InitModelView(TTableModel model, TTableView view)
        {
            // view.Init runs before any of the view's points are copied into the model.
            view.Init();

            model.GirlsTablePoint = view.GirlsTablePoint;
            model.GuestTargetPoint = view.GuestTargetPoint;
            model.WayPoints = view.WayPoints;
            model.CleanFxPos = view.CleanFxPos;
            model.Name = view.Name;
        }
    }
}
