/*
 * Starts MasterAudio playlists for the playlist MVC pair. It looks for the scene's MasterAudio
 * playlist controller at construction and searches again on demand while none has been found.
 */
using DarkTonic.MasterAudio;
using DRARITEC.MVC;
using UnityEngine;
namespace PatrolCafe.Audio
{
    public class PlaylistView : IView
    {
        private DarkTonic.MasterAudio.PlaylistController _controller;

        private DarkTonic.MasterAudio.PlaylistController Controller
        {
            // Repeats the scene search on each access until a controller is found, then keeps that
            // controller.
            get => _controller ?? (_controller = FindController());
        }

        public PlaylistView()
        {
            _controller = FindController();
        }

        public void DoUpdate()
        {
        }

        public void DoLateUpdate()
        {
        }

        public void SetPlaylist(string playlistName)
        {
            if (Controller == null)
            {
                Debug.LogError("Can't find DarkTonic.MasterAudio.PlaylistController in scene");
                return;
            }
            // A playlist that is already current and not stopped is not restarted, so repeated
            // calls with the same name leave playback running.
            if (Controller.PlaylistState != DarkTonic.MasterAudio.PlaylistController.PlaylistStates.Stopped
                && Controller.PlaylistName == playlistName)
            {
                return;
            }
            Controller.StartPlaylist(playlistName);
        }

        private DarkTonic.MasterAudio.PlaylistController FindController()
        {
            return Object.FindObjectOfType<DarkTonic.MasterAudio.PlaylistController>();
        }
    }
}
