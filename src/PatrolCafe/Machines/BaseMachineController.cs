/*
 * Generic base that links a machine model to its view. The constructor seeds the model from the
 * view's placement and scales and gives the view the model's time provider. Each update pushes
 * position, scale, clickability, progress and active state to the view and feeds clicks and the
 * view's displayed progress back to the model. LateUpdating resets the view whenever the model
 * reports a reset.
 */
using DRARITEC.MVC;

using PatrolCafe.Kitchen;

namespace PatrolCafe.Machines
{
    public class BaseMachineController<TModel, TView> : BaseController<TModel, TView>, IMachineController where TModel : class, IMachineModel where TView : BaseMachineView
    {
        public BaseMachineController(TModel model, TView view) : base(model, view)
        {
            Model.SetPosition(View.Position);
            Model.SetScale(View.Scale);
            Model.InitScales(View.StartScale, View.ScaleAtCenter);
            View.TimeProvider = Model.TimeProvider;
        }

        public MachineTypes MachineType => Model.MachineType;

        public IMachineModel MachineModel => Model;

        protected override void Updating()
        {
            base.Updating();
            View.Position = Model.Position;
            View.Scale = Model.Scale;
            View.CanBeClicked = Model.CanBeClicked;
            Model.SetIsClicked(View.IsClicked);

            // Progress and active state are pushed only when they differ, so the view's setters do
            // not run every frame.
            if (View.Progress != Model.Progress)
            {
                View.SetProgress(Model.Progress);
            }

            if (View.IsActive != Model.IsActive)
            {
                View.SetIsActive(Model.IsActive);
            }

            if (View.Progress != Model.ActualViewingProgress)
            {
                // Keeps the model informed of the progress value the view actually shows, which
                // the model can compare with its own.
                Model.ActualViewingProgress = View.Progress;
            }
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();
            if (Model.IsReset)
            {
                View.DoReset();
            }
        }
    }
}
