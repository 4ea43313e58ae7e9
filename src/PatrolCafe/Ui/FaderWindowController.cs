/*
 * Fader window controller that adds no behavior to the base controller over a standard model and
 * view.
 */
namespace PatrolCafe.Ui
{
    public class FaderWindowController : BaseWindowController<StandardWindowModel, StandardWindowView>
    {
        public FaderWindowController(StandardWindowModel model, StandardWindowView view) : base(model, view)
        {
        }
    }
}
