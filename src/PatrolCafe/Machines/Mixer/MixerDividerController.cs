/*
 * Keeps the mixer divider's model and its physics view in step: the model owns the target
 * rotation, and the view reports the rigidbody position back.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Machines.Mixer
{
    //--------------------------------------------------------------------------------------------------------------------------------------//
    public class MixerDividerController : OldBaseController<MixerDividerModel, MixerDividerView>
    {
        //___________________________________________________________________________________________________________
        public MixerDividerController(MixerDividerView view) : base(view)
        {
        }

        public override void SetModel(IModel model)
        {
            base.SetModel(model);
            // Seeds the model with the scene rotation, so the first tilt starts from the current
            // pose rather than from identity.
            Model.SetRotation(View.Rotation);
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();

            // The view applies this rotation on its next physics step; position goes the other way
            // and is copied only when it differs.
            View.Rotation = Model.Rotation;

            if (View.Position != Model.Position)
                Model.Position = View.Position;
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------//
}
