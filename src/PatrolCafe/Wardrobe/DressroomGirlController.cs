using DRARITEC.MVC;

namespace PatrolCafe.Wardrobe
{
    /// <summary>
    /// Pushes one girl's model state to her view each frame.
    /// </summary>
    public class DressroomGirlController : BaseController<IDressroomGirlModel, IDressroomGirlView>
    {
        public DressroomGirlController(IDressroomGirlModel model, IDressroomGirlView view) : base(model, view)
        {
            // Seeds the model with the rotation the view was spawned with.
            Model.SetRotation(View.Rotation);
        }

        protected override void Updating()
        {
            base.Updating();
            View.SetVisible(Model.IsVisible);
            // Called every frame; the view ignores an unchanged clothes type, so the mesh is
            // swapped and the cloth sound played only on change.
            View.SetDress(Model.Dress, Model.DressSkin);
            View.SetHair(Model.Hair, Model.HairSkin);
        }
    }
}
