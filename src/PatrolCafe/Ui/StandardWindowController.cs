/*
 * Pairs the standard model and view; all behaviour comes from the generic base controller.
 */
namespace PatrolCafe.Ui
{
    public sealed class StandardWindowController
        : BaseWindowController<StandardWindowModel, StandardWindowView>
    {
        public StandardWindowController(StandardWindowModel model,
                                        StandardWindowView  view)
            : base(model, view)
        {
        }
    }
}
