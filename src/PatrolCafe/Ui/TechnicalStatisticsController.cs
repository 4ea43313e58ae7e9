/*
 * Copies the start delay from the view into the model once. Then each late update pushes the
 * model's FPS figures into the view, assigning only the values that changed.
 */
namespace PatrolCafe.Ui
{
    public class TechnicalStatisticsController : BaseWindowController<TechnicalStatisticsModel, TechnicalStatisticsView>
    {
        public TechnicalStatisticsController(TechnicalStatisticsModel model, TechnicalStatisticsView view) : base(model, view)
        {
            // The model's timer starts in its constructor, so the delay set here is measured from
            // when the model was created.
            Model.DeferredStartDelay = View.DeferredStartDelay;
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();

            if (Model.MinFPS != View.MinFPS)
            {
                View.MinFPS = Model.MinFPS;
            }
            
            if (Model.AvgFPS != View.AvgFPS)
            {
                View.AvgFPS = Model.AvgFPS;
            }
            
            if (Model.CurrentFPS != View.CurrentFPS)
            {
                View.CurrentFPS = Model.CurrentFPS;
            }
            
            if (Model.MaxFPS != View.MaxFPS)
            {
                View.MaxFPS = Model.MaxFPS;
            }
        }
    }
}
