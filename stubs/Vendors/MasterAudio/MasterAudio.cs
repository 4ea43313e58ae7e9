// Stand-in for DarkTonic's MasterAudio (no audio device here): holds sound groups (child objects), buses, mute states and records every sound that played.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        public const string DynamicGroupName = "[Type In]";
        public const string NoGroupName = "[None]";

        // One sound that started (stand-in only, for tests): group, bus, when, delay, volume, the transform it follows, and whether mixer/bus/group mutes left it silent.
        public sealed class PlayedSound
        {
            public string GroupName, BusName, VariationName;
            public float Time, Delay, Volume;
            public Transform Source;
            public bool Audible;
            public override string ToString() => GroupName + (Audible ? "" : " (muted)") + " at " + Time;
        }

        [Serializable]
        public class Playlist { public string playlistName = ""; }

        public List<GroupBus> groupBuses = new List<GroupBus>();
        public List<Playlist> musicPlaylists = new List<Playlist>();

        // Every sound played since the start (or the last EngineLoop.Reset); stand-in only.
        public static readonly List<PlayedSound> PlayedSounds = new List<PlayedSound>();

        private static MasterAudio _instance;
        private static bool _mixerMuted, _playlistsMuted, _warnedMissing;

        static MasterAudio()
        {
            EngineLoop.Resetting += () => { PlayedSounds.Clear(); _mixerMuted = _playlistsMuted = _warnedMissing = false; _instance = null; };
        }

        public static MasterAudio Instance
        {
            get { if (_instance == null) _instance = FindObjectOfType<MasterAudio>(); return _instance; }
            set => _instance = value;
        }

        public static MasterAudio SafeInstance => Instance;

        private void Awake()
        {
            if (_instance == null) _instance = this;
        }

        // Group names as the inspector lists them: the two placeholder entries, then each group.
        public List<string> GroupNames
        {
            get
            {
                var names = new List<string> { DynamicGroupName, NoGroupName };
                foreach (var g in GetComponentsInChildren<MasterAudioGroup>(true)) names.Add(g.GroupName);
                return names;
            }
        }

        public static bool MixerMuted
        {
            get => _mixerMuted;
            set => _mixerMuted = value;
        }

        public static bool PlaylistsMuted
        {
            get => _playlistsMuted;
            set
            {
                _playlistsMuted = value;
                foreach (var pc in FindObjectsOfType<PlaylistController>(true)) pc.PlaylistIsMuted = value;
            }
        }

        // Stand-in only: builds a group object under this one with `voices` variations, each playing for clipLength seconds.
        public MasterAudioGroup CreateGroup(string groupName, int voices = 1, float clipLength = 1f, bool loops = false, string busName = "")
        {
            var go = new GameObject(groupName);
            go.transform.SetParent(transform, false);
            var group = go.AddComponent<MasterAudioGroup>();
            group.busName = busName ?? "";
            for (int i = 0; i < Math.Max(1, voices); i++)
            {
                var v = new GameObject(groupName + (i == 0 ? "" : (i + 1).ToString()));
                v.transform.SetParent(go.transform, false);
                var variation = v.AddComponent<SoundGroupVariation>();
                variation.clipLength = clipLength;
                variation.AudioLoops = loops;
            }
            return group;
        }

        // Stand-in only: adds a bus (or returns the one of that name).
        public GroupBus CreateBus(string busName)
        {
            var bus = groupBuses.Find(b => b.busName == busName);
            if (bus == null) groupBuses.Add(bus = new GroupBus { busName = busName });
            return bus;
        }

        public static MasterAudioGroup GrabGroup(string sType, bool logIfMissing = true)
        {
            var ma = Instance;
            if (ma != null)
                foreach (var g in ma.GetComponentsInChildren<MasterAudioGroup>(true))
                    if (g.GroupName == sType) return g;
            if (logIfMissing) Debug.LogError("Could not grab Sound Group '" + sType + "' because it does not exist in this scene.");
            return null;
        }

        public static GroupBus GrabBusByName(string busName)
        {
            var ma = Instance;
            return ma == null ? null : ma.groupBuses.Find(b => b.busName == busName);
        }

        /// <summary>
        /// The pitch argument is ignored here and in the 3D call, while MasterAudio plays the
        /// variation at that pitch.
        /// </summary>
        public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null)
            => Play(sType, volumePercentage, delay, variationName, null);

        public static bool PlaySound3DFollowTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
            => Play(sType, volumePercentage, delaySoundTime, variationName, sourceTrans);

        private static bool Play(string sType, float volume, float delay, string variationName, Transform follow)
        {
            if (Instance == null)
            {
                if (!_warnedMissing) Debug.LogWarning("There is no MasterAudio prefab in this Scene. Sound '" + sType + "' not played.");
                _warnedMissing = true;
                return false;
            }
            var group = GrabGroup(sType, false);
            if (group == null)
            {
                Debug.LogWarning("Could not find Sound Group '" + sType + "' in MasterAudio: not played.");
                return false;
            }
            var variation = group.PickVariation(variationName);
            if (variation == null) return false;
            variation.Play(delay, follow);
            var bus = GrabBusByName(group.busName);
            PlayedSounds.Add(new PlayedSound
            {
                GroupName = sType, BusName = group.busName, VariationName = variation.name, Time = UnityEngine.Time.time,
                Delay = delay, Volume = volume * group.groupMasterVolume, Source = follow,
                Audible = !_mixerMuted && !group.isMuted && (bus == null || !bus.isMuted)
            });
            return true;
        }

        public static void StopAllOfSound(string sType)
        {
            var group = GrabGroup(sType, false);
            if (group == null) return;
            foreach (var v in group.groupVariations) v.Stop();
        }

        public static void StopSoundGroupOfTransform(Transform trans, string sType)
        {
            var group = GrabGroup(sType, false);
            if (group == null) return;
            foreach (var v in group.groupVariations) if (v.FollowedTransform == trans) v.Stop();
        }

        public static void SetGroupVolume(string sType, float volumeLevel)
        {
            var group = GrabGroup(sType);
            if (group != null) group.groupMasterVolume = volumeLevel;
        }

        public static void FadeSoundGroupToVolume(string sType, float newVolume, float fadeTime, Action completionCallback = null, bool stopSoundAfterFade = false, bool resetVolume = false)
        {
            var group = GrabGroup(sType);
            if (group != null) group.StartFade(newVolume, fadeTime, completionCallback, stopSoundAfterFade, resetVolume);
        }

        public static void MuteBus(string busName) => SetBusMute(busName, true);

        public static void UnmuteBus(string busName, bool shouldCheckMutedStatus = true) => SetBusMute(busName, false);

        private static void SetBusMute(string busName, bool muted)
        {
            var bus = GrabBusByName(busName);
            if (bus == null) { Debug.LogWarning("Could not find bus '" + busName + "' to " + (muted ? "mute" : "unmute") + "."); return; }
            bus.isMuted = muted;
        }
    }

    [Serializable]
    public class GroupBus
    {
        public string busName = "";
        public bool isMuted;
    }
}
