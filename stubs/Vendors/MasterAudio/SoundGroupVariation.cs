// Stand-in for DarkTonic's SoundGroupVariation (no audio device here): one voice of a group; a play waits its delay, then lasts clipLength seconds (or until stopped when looping).
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class SoundGroupVariation : MonoBehaviour
    {
        // Stand-in only: how long one play lasts, in unscaled seconds (audio ignores Time.timeScale).
        public float clipLength = 1f;
        [SerializeField] private bool _audioLoops;

        private float _delayLeft, _playLeft;
        private bool _requested;

        public bool AudioLoops { get => _audioLoops; set => _audioLoops = value; }

        // True from the play request (its delay included) until the clip ends or Stop.
        public bool IsPlaying => _requested;

        public Transform FollowedTransform { get; private set; }

        internal void Play(float delay, Transform follow)
        {
            _requested = true;
            _delayLeft = delay;
            _playLeft = clipLength;
            FollowedTransform = follow;
        }

        public void Stop()
        {
            _requested = false;
            FollowedTransform = null;
        }

        private void Update()
        {
            if (!_requested) return;
            float dt = Time.unscaledDeltaTime;
            if (_delayLeft > 0f) { _delayLeft -= dt; if (_delayLeft > 0f) return; dt = -_delayLeft; _delayLeft = 0f; }
            if (_audioLoops) return;
            _playLeft -= dt;
            if (_playLeft <= 0f) Stop();
        }
    }
}
