/*
 * Syncs the logo video between model and view each frame: Update pushes the model's start flag to
 * the view, and LateUpdate copies the view's end flag back into the model.
 */
namespace PatrolCafe.LogoScene {
  using DRARITEC.MVC;

	public class LogoController : BaseController<LogoModel, LogoView> {
		public LogoController( LogoModel model, LogoView view ) : base( model, view ) { }

		protected override void Updated() {
			base.Updated();

      if( this.Model.IsVideoStart != this.View.IsPlaying ) {
        this.View.IsPlaying = this.Model.IsVideoStart;
      }
		}

		protected override void LateUpdated() {
			base.LateUpdated();

			if( this.View.IsEnd != this.Model.IsVideoEnd ) {
				this.Model.IsVideoEnd = this.View.IsEnd;
			}
		}
	}
}
