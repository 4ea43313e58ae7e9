/*
 * Plays a Sound given by name, matched case-insensitively; unknown names log an error, and a sound
 * that is already playing is not started again.
 */
using System;
using UnityEngine;

namespace DRARITEC.Audio
{
    public class SoundPlayer : MonoBehaviour
    {
        public void PlaySound(string soundName)
        {
            Sound sound = Sound.None;
            try
            {
                sound = (Sound)Enum.Parse(typeof(Sound), soundName, true);
            }
            catch (Exception)
            {
                Debug.LogErrorFormat("Can't parse {0} to Sound value", soundName);
                return;
            }
            if (sound.IsPlaying())
            {
                return;
            }
            sound.Play();
        }
    }
}
