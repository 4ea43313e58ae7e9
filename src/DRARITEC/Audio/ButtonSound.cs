/*
 * Plays the serialized Sound whenever the Button on the same GameObject is clicked, by subscribing
 * a handler in Awake; without a Button it logs an error and stays inert.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRARITEC.Audio
{
    public class ButtonSound : MonoBehaviour
    {
        [HideInInspector, SerializeField]
        private Sound _sound = Sound.None;

        private void Awake()
        {
            var button = GetComponent<Button>();
            if (!button)
            {
                Debug.LogErrorFormat("Component {0} requires component {1}. There is no one at object {2}",
                    GetType().Name, typeof(Button).Name, name);
                return;
            }

            button.onClick.AddListener(PlaySound);
        }

        private void PlaySound()
        {
            // An unset sound gets a warning here, unlike the silent return inside Play.
            if (_sound == Sound.None)
            {
                Debug.LogWarningFormat("Can't play sound {0}", Sound.None);
                return;
            }
            _sound.Play();
        }
    }
}
