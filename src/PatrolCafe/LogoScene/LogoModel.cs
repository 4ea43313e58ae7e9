/*
 * Holds the logo scene flags: StartVideo raises the start request, and the controller writes
 * playback end into IsVideoEnd.
 */
using DRARITEC.MVC;

namespace PatrolCafe.LogoScene {
	public class LogoModel : BaseModelWithProperties {
	    public LogoModel() {

	    }

		public bool IsVideoEnd { get; set; }
		public bool IsVideoStart { get; private set; }

		public void StartVideo() {
			this.IsVideoStart = true;
		}
	}
}
