/*
 * Extension methods that drive MasterAudio from a Sound value by passing the member's name as the
 * sound group name, so each member must match a group, as the enum generator arranges. Every
 * method treats Sound.None as nothing to do, returning early or false. The PlayAfterStop variants
 * use IsPlaying so they don't start a group that already has a playing variation. The Stop
 * overloads first check that a MasterAudio instance still exists.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace DRARITEC.Audio
{
    public static class SoundExtensions
    {
        public static void Play(this Sound sound)
        {
            if (sound == Sound.None)
            {
                return;
            }

            MasterAudio.PlaySoundAndForget(sound.ToString());
        }

        public static void PlayWithDelay(this Sound sound, float delay)
        {
            if (sound == Sound.None)
            {
                return;
            }

            MasterAudio.PlaySoundAndForget(sound.ToString(), delay: delay);
        }

        public static void FadeSound(this Sound sound, float startVolume, float targetVolume, float fadeTime, bool stopSoundAfterFade, bool resetVolume = true)
        {
            if (sound == Sound.None)
            {
                return;
            }
            
            // The group volume is set first, so the fade starts from startVolume instead of
            // whatever level the group had.
            MasterAudio.SetGroupVolume(sound.ToString(), startVolume);
            MasterAudio.FadeSoundGroupToVolume(sound.ToString(), targetVolume, fadeTime, stopSoundAfterFade: stopSoundAfterFade, resetVolume: resetVolume);
        }
        
        public static void Play(this Sound sound, Transform transform)
        {
            if (sound == Sound.None)
            {
                return;
            }
            
            // The sound follows the given transform's position as it moves.
            MasterAudio.PlaySound3DFollowTransformAndForget(sound.ToString(), transform);
        }

        public static void PlayAfterStop(this Sound sound)
        {
            if (sound == Sound.None)
            {
                return;
            }
            
            if (sound.IsPlaying())
            {
                return;
            }
            
            MasterAudio.PlaySoundAndForget(sound.ToString());
        }

        public static void PlayAfterStopWithDelay(this Sound sound, float delay)
        {
            if (sound == Sound.None)
            {
                return;
            }
            
            if (sound.IsPlaying())
            {
                return;
            }
            
            MasterAudio.PlaySoundAndForget(sound.ToString(), delay: delay);
        }

        public static void Stop(this Sound sound)
        {
            if (sound == Sound.None)
            {
                return;
            }
            
            // Stop can run during teardown, for example from SoundOnStart.OnDestroy; checking
            // SafeInstance avoids calling into MasterAudio when no instance exists.
            if (MasterAudio.SafeInstance == null)
            {
                return;
            }
            
            MasterAudio.StopAllOfSound(sound.ToString());
        }

        public static void Stop(this Sound sound, Transform transform)
        {
            if (sound == Sound.None)
            {
                return;
            }
            
            if (MasterAudio.SafeInstance == null)
            {
                return;
            }
            
            // Stops only this group's voices tied to the given transform, unlike StopAllOfSound.
            MasterAudio.StopSoundGroupOfTransform(transform, sound.ToString());
        }

        public static bool IsLoop(this Sound sound)
        {
            if (sound == Sound.None)
            {
                return false;
            }
            
            // True when any single variation loops, not only when all of them do.
            return MasterAudio.GrabGroup(sound.ToString(), true).groupVariations.Any((v) => v.AudioLoops);
        }

        public static bool IsPlaying(this Sound sound)
        {
            if (sound == Sound.None)
            {
                return false;
            }
            return MasterAudio.GrabGroup(sound.ToString(), true).groupVariations.Any((gv) => gv.IsPlaying);
        }


        public static bool AreAllVoicesPlaying(this Sound sound)
        {
            if (sound == Sound.None)
            {
                return false;
            }
            
            MasterAudioGroup group = MasterAudio.GrabGroup(sound.ToString(), true);
            
            // True only when every voice counted by TotalVoices is active.
            return group.TotalVoices == group.ActiveVoices;
        }
    }
}
