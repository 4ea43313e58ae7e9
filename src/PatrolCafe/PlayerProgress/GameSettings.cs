/*
 * Stores the player's music and sound on/off choices as a progress part.
 */
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    /// <inheritdoc />
    public class GameSettings : BaseProgressPart
    {
        [SerializeField]
        private bool _isMusicOff;
        
        [SerializeField]
        private bool _areSoundsOff;

        public GameSettings()
        { }

        public bool IsMusicOff
        {
            get => _isMusicOff;
            private set => _isMusicOff = value;
        }

        public bool AreSoundsOff
        {
            get => _areSoundsOff;
            private set => _areSoundsOff = value;
        }

        /// <summary>
        /// IsChanged is raised even when the new value equals the old one, as in SetSounds.
        /// </summary>
        public void SetMusic(bool isOff)
        {
            IsMusicOff = isOff;
            IsChanged = true;
        }

        public void SetSounds(bool areOff)
        {
            AreSoundsOff = areOff;
            IsChanged = true;
        }
    }
}
