/*
 * Keeps the music and sound mute flags in the game settings and mirrors each change onto
 * MasterAudio. Getters read straight from the settings. SetMusic and SetSounds go through private
 * setters, which mute the playlists or the mixer when a MasterAudio instance exists and then store
 * the flag in the settings.
 */
using DarkTonic.MasterAudio;
using PatrolCafe.PlayerProgress;
namespace DRARITEC.Audio
{
    public class AudioManager
    {
        private readonly GameSettings _settings;

        public AudioManager(GameSettings settings)
        {
            _settings = settings;
            // Re-applying the stored flags pushes them onto MasterAudio at construction; with no
            // MasterAudio instance yet, only the settings are written.
            IsMusicOff = settings.IsMusicOff;
            AreSoundsOff = settings.AreSoundsOff;
        }

        public bool IsMusicOff
        {
            get => _settings.IsMusicOff;
            private set
            {
                if (MasterAudio.Instance != null)
                    MasterAudio.PlaylistsMuted = value;
                _settings.SetMusic(value);
            }
        }

        public bool AreSoundsOff
        {
            get => _settings.AreSoundsOff;
            private set
            {
                if (MasterAudio.Instance != null)
                    MasterAudio.MixerMuted = value;
                _settings.SetSounds(value);
            }
        }

        public void SetMusic(bool isOff)
        {
            IsMusicOff = isOff;
        }

        public void SetSounds(bool isOff)
        {
            AreSoundsOff = isOff;
        }
    }
}
