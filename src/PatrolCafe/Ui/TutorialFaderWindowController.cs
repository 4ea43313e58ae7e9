/*
 * Hooks the model's focus viewport position, world position and scale to the matching view setters
 * at the Updating stage. It also pushes the finger visibility to the view on every Updating call,
 * whether or not it changed.
 */
namespace PatrolCafe.Ui
{
    public class TutorialFaderWindowController : BaseWindowController<TutorialFaderWindowModel, TutorialFaderWindowView>
    {
        public TutorialFaderWindowController(TutorialFaderWindowModel model, TutorialFaderWindowView view) : base(model, view)
        {
            CreatePropertyChecker(Model.FocusViewportPosition, View.SetFocusPositionAtViewportPoint,
                DRARITEC.MVC.UpdateTypes.Updating);
            CreatePropertyChecker(Model.FocusWorldPosition, View.SetFocusPosition,
                DRARITEC.MVC.UpdateTypes.Updating);
            CreatePropertyChecker(Model.FocusScale, View.SetFocusScale,
                DRARITEC.MVC.UpdateTypes.Updating);
        }

        protected override void Updating()
        {
            base.Updating();
            
            View.ShowFinger(Model.ShowFinger);
        }
    }
}
