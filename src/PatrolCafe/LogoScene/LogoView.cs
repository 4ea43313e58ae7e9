/*
 * Plays the localized logo video once IsPlaying turns true and sets IsEnd when the media player
 * reports the end. The private _isPlaying latch makes DoUpdate start playback only once, using the
 * Videos/ prefix plus the localized VIDEO_LOGO value as the file name.
 */
namespace PatrolCafe.LogoScene {
	using UnityEngine;
  using UnityUi.Localization;

  using DRARITEC.MVC;

  using ModestTree;
	
	public class LogoView : BaseViewMonoBehaviour {
		private const string VideoKey = "VIDEO_LOGO";
		private const string StreamPath = "Videos/";

		[SerializeField] 
		private MediaPlayerCtrl _mediaPlayerCtrl;

		private bool _isPlaying;
		private bool _isEnd;

		public bool IsPlaying { get; set;}
		public bool IsEnd { get; private set;}

		public void Start() {
			this._mediaPlayerCtrl.OnEnd += () => {
				this.IsEnd = true;
			};
		}

		public override void DoUpdate() {
			base.DoUpdate();

			if( this.IsPlaying && !this._isPlaying ) {
				this.StartVideo();
			}
		}

		public override void DoLateUpdate() {
			base.DoLateUpdate();
		}

		private void StartVideo() {
			this._isPlaying = true;

      var videoPath = Localization.Get( VideoKey );
      
      // An empty localized path logs an error and skips playback, but _isPlaying stays set, so
      // playback is not retried.
      if ( videoPath.IsEmpty() ) {
        Debug.LogError( $"Can't find video by key: {VideoKey}!" );
        return;
      }
      
			this._mediaPlayerCtrl.m_strFileName = StreamPath + Localization.Get( VideoKey );;
			this._mediaPlayerCtrl.Play();
		}
	}
}
