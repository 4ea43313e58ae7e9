/*
 * Each update copies loading progress and the loaded scene name from the view to the model, then
 * advances the model's state machine, which always loads the Empty scene before the target scene.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Scenes
{
	public class ScenesController : OldBaseController<IScenesModel, IScenesView>, IScenesController
	{
		public ScenesController(IScenesView view) : base(view) { }

		protected override void Updated()
		{
			HandleViewChanges();
			HandleModelChanges();
		}

		private void HandleViewChanges()
		{
			if (View.IsLoading)
			{
				Model.LoadingProgress = View.LoadingProgress;
			}

			if (!string.IsNullOrEmpty(View.LoadedSceneName))
			{
				Model.SceneNameActive = View.LoadedSceneName;
			}
		}
		
		private void HandleModelChanges()
		{
			if (string.IsNullOrEmpty(Model.SceneNameTarget))
				return;

			switch (Model.State)
			{
				case SceneModelStates.Idle:
					View.LoadScene("Empty");
					Model.State = SceneModelStates.LoadingEmpty;
					break;
				
				// Reached once the model has seen Empty as loaded; the target load begins on that
				// update.
				case SceneModelStates.Empty:
					View.LoadScene(Model.SceneNameTarget);
					Model.State = SceneModelStates.LoadingTarget;
					break;
			}
		}
	}
}
