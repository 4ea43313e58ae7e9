// Stand-in for DarkTonic's PlaylistController (no audio device here): plays one of MasterAudio's named playlists, with state and mute.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaylistController : MonoBehaviour
    {
        public enum PlaylistStates { NotInScene, Stopped, Playing, Paused, Crossfading }

        private string _playlistName = "";
        private PlaylistStates _state = PlaylistStates.Stopped;
        private bool _muted;

        public string PlaylistName => _playlistName;

        public PlaylistStates PlaylistState => _state;

        public bool PlaylistIsMuted
        {
            get => _muted;
            set => _muted = value;
        }

        private void Awake()
        {
            _muted = MasterAudio.PlaylistsMuted;
        }

        public void StartPlaylist(string playlistName)
        {
            var ma = MasterAudio.Instance;
            if (ma == null || ma.musicPlaylists.Find(p => p.playlistName == playlistName) == null)
            {
                Debug.LogError("No Playlist named '" + playlistName + "' exists in MasterAudio.");
                return;
            }
            // Only the name and state change here and a line is logged, so no music plays, while
            // MasterAudio's controller starts the playlist's songs.
            _playlistName = playlistName;
            _state = PlaylistStates.Playing;
            Debug.Log("MasterAudio: playlist '" + playlistName + "' started" + (_muted ? " (muted)" : ""));
        }
    }
}
