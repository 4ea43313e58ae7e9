/*
 * BaseInitableWindowModel only fixes which data type a window model is built from; the data is not
 * kept here, so subclasses store what they need. BaseWindowController ties a window model to its
 * view. After each update it advances the model state from the view's opening and closing, in the
 * late pass it re-reads the view's closed flag, and after that it turns a close-button click into
 * Model.Close. It exposes the model and view as interfaces for code that manages windows
 * generically.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public abstract class BaseInitableWindowModel<TWindowData> : BaseWindowModel where TWindowData : BaseWindowData
    {
        protected BaseInitableWindowModel(TWindowData windowData)
        {
        }
    }
    
    public abstract class BaseWindowController<TWindowModel, TWindowView> : BaseControllerWithPropertyCheckers<TWindowModel, TWindowView>, IWindowController
        where TWindowModel : IWindowModel
        where TWindowView : IWindowView
    {
        protected BaseWindowController(TWindowModel model, TWindowView view) : base(model, view)
        {
        }

        public IWindowModel WindowModel => Model;
        public IWindowView WindowView => View;
        public bool IsClosed => Model.State == WindowStates.Closed;

        protected override void Updated()
        {
            base.Updated();
            HandleChanges();
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();
            HandleLateChanges();
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();
            // Close only moves the state to StartingToClose; the view starts closing in the next
            // HandleChanges.
            if (View.IsCloseButtonClicked)
            {
                Model.Close();
            }
        }

        public void BlockCloseButtons()
        {
            View.BlockCloseButtons();
        }

        /// <summary>
        /// These checks run in order in one pass, so an immediate opener or closer can take a
        /// window from StartingToOpen to Closed, and destroy it, in a single frame.
        /// </summary>
        private void HandleChanges()
        {
            if (Model.State == WindowStates.StartingToOpen)
            {
                Model.State = WindowStates.Opening;
                View.Open();
            }

            // Setting Opened on every frame the view stays open is accepted, since the State
            // setter rejects only lower values.
            if (View.IsOpened)
            {
                Model.State = WindowStates.Opened;
            }

            if (Model.State == WindowStates.StartingToClose)
            {
                Model.State = WindowStates.Closing;
                View.Close();
            }

            if (View.IsClosed)
            {
                Model.State = WindowStates.Closed;
            }
            
            if (Model.State == WindowStates.Closed)
            {
                View.Destroy();
            }
        }

        private void HandleLateChanges()
        {
            // A view that finishes closing after the update pass is marked Closed here, and the
            // next HandleChanges destroys it.
            if (View.IsClosed)
            {
                Model.State = WindowStates.Closed;
            }
        }
    }
}
