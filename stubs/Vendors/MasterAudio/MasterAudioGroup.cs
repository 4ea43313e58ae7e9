// Stand-in for DarkTonic's MasterAudioGroup (no audio device here): a sound group object whose child objects are its variations (voices); volume, mute and fades.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudioGroup : MonoBehaviour
    {
        public string busName = "";
        public float groupMasterVolume = 1f;
        public bool isMuted;

        private float _fadeFrom, _fadeTo, _fadeTime, _fadeElapsed, _volumeBeforeFade;
        private bool _fading, _stopAfterFade, _resetVolume;
        private Action _fadeDone;

        public string GroupName => name;

        public List<SoundGroupVariation> groupVariations => new List<SoundGroupVariation>(GetComponentsInChildren<SoundGroupVariation>(true));

        public int TotalVoices => groupVariations.Count;

        public int ActiveVoices => groupVariations.FindAll(v => v.IsPlaying).Count;

        // The named variation, else the first one not playing; null when every voice is busy.
        internal SoundGroupVariation PickVariation(string variationName)
        {
            var all = groupVariations;
            if (!string.IsNullOrEmpty(variationName)) return all.Find(v => v.name == variationName);
            return all.Find(v => !v.IsPlaying);
        }

        internal void StartFade(float target, float time, Action done, bool stopAfter, bool resetVolume)
        {
            _volumeBeforeFade = _fading ? _volumeBeforeFade : groupMasterVolume;
            _fadeFrom = groupMasterVolume;
            _fadeTo = target;
            _fadeTime = time;
            _fadeElapsed = 0f;
            _fadeDone = done;
            _stopAfterFade = stopAfter;
            _resetVolume = resetVolume;
            _fading = true;
            if (time <= 0f) StepFade(0f);
        }

        private void Update()
        {
            if (_fading) StepFade(Time.unscaledDeltaTime);
        }

        private void StepFade(float dt)
        {
            _fadeElapsed += dt;
            float k = _fadeTime <= 0f ? 1f : Mathf.Clamp01(_fadeElapsed / _fadeTime);
            groupMasterVolume = Mathf.Lerp(_fadeFrom, _fadeTo, k);
            if (k < 1f) return;
            _fading = false;
            if (_stopAfterFade) foreach (var v in groupVariations) v.Stop();
            if (_resetVolume) groupMasterVolume = _volumeBeforeFade;
            _fadeDone?.Invoke();
        }
    }
}
