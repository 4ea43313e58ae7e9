/*
 * Syncs the mixer model and view each frame in three phases. Updating pushes the acting state and
 * caught-ingredient feedback from model to view. Updated copies the view's progress indicator
 * position back to the model. LateUpdating works only while the model is active: it refreshes the
 * ingredient sprites and copies the animation-end flag and bowl positions back to the model.
 */
using PatrolCafe.Config;
using DRARITEC.MVC;

namespace PatrolCafe.Machines.Mixer {
	public class MixerController : BaseMachineController<MixerModel, MixerView> {
		public MixerController(MixerModel model, MixerView view, ConfigMixer config) : base(model, view) {
			View.Init(config);
		}

		protected override void Updating() {
			base.Updating();

			HandleModelChanges();
		}

		protected override void Updated() {
			base.Updated();

			if(View.ProgressProjectilesPosition != Model.ProgressIndicatorPosition)
				Model.ProgressIndicatorPosition = View.ProgressProjectilesPosition;
		}

		protected override void LateUpdating() {
			base.LateUpdating();

			if(!Model.IsActive)
				return;

			if(Model.HasNewIngredients || Model.IsIngredientSideLeft != View.IsIngredientSideLeft)
				View.SetIngredientSprites(Model.TargetIngredient.Id, Model.IsIngredientSideLeft);
			
			if(Model.IsStartAnimationEnded != View.IsStartAnimationEnded)
				Model.IsStartAnimationEnded = View.IsStartAnimationEnded;

			if(Model.BowlPositions != View.BowlPositions)
				Model.BowlPositions = View.BowlPositions;
		}

		void HandleModelChanges() {
			if(View.IsActing != Model.IsActing) 
				View.SetIsActing(Model.IsActing);

			// Feedback is shown only when the caught ingredient's side matches the bowl side. The
			// second argument is true only for a right catch with no wrong catch in the same
			// frame.
			if(Model.IsWrongIngredient || Model.IsRightIngredient) {
				if(Model.IsIngredientSideLeft == Model.IsLeftBowl)
					View.SetCaughtIngredient(Model.IsLeftBowl, !Model.IsWrongIngredient && Model.IsRightIngredient);
			}
		}
	}
}
