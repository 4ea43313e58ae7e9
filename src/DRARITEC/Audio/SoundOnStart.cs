/*
 * Plays its serialized Sound when the object starts and stops every playing instance of that sound
 * when the object is destroyed.
 */
using UnityEngine;

namespace DRARITEC.Audio
{
    public class SoundOnStart : MonoBehaviour
    {
        [HideInInspector, SerializeField]
        private Sound _sound = Sound.None;
        
        public void Start()
        {
            _sound.Play();
        }

        public void OnDestroy()
        {
            _sound.Stop();
        }

        public Sound GetSound()
        {
            return _sound;
        }
    }
}
