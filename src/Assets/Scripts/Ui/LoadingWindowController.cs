/*
 * Drives the loading window's progress bar from scene loading. SubscribeProgressBar must be called
 * for the bar to move: after it, each progress report from the scenes model is written into the
 * view. Each update copies the view's value back into the model. The late update that sees the
 * model closing removes the handler.
 */
using PatrolCafe.Scenes;
using PatrolCafe.Ui;

namespace Assets.Scripts.Ui
{
    public class LoadingWindowController : BaseWindowController<LoadingWindowModel, LoadingWindowView>
    {
        private readonly IScenesModel _scenesModel;

        public LoadingWindowController(LoadingWindowModel model, LoadingWindowView view, IScenesModel scenesModel)
            : base(model, view)
        {
            _scenesModel = scenesModel;
        }

        protected override void Updated()
        {
            base.Updated();
            
            // The view's fill amount is the source of truth here. Mirroring it into the model lets
            // the model's auto-close in LateUpdate see the same value the bar shows.
            if (Model.LoadingProgress != View.LoadingProgress)
            {
                Model.LoadingProgress = View.LoadingProgress;
            }
        }

        protected override void LateUpdated()
        {
            // Unsubscribing while closing stops progress reports from reaching a view that is
            // going away.
            if (Model.State == WindowStates.Closing)
            {
                UnsubscribeProgressBar();
            }
        }

        public void SubscribeProgressBar()
        {
            _scenesModel.OnProgressChanged += UpdateLoadingProrogress;
        }

        private void UnsubscribeProgressBar()
        {
            _scenesModel.OnProgressChanged -= UpdateLoadingProrogress;
        }

        private void UpdateLoadingProrogress(float progress)
        {
            View.LoadingProgress = progress;
        }
    }
}
