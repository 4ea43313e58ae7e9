/*
 * Forwards Unity's OnApplicationPause flag through ApplicationPauseCallback and keeps its
 * GameObject alive across scene loads.
 */
using DRARITEC.MVC;
using System;
using UnityEngine;

namespace PatrolCafe.Time
{
    public class PauseTimersView : BaseViewMonoBehaviour
    {
        /// <summary>
        /// The no-op default lets the event fire when nothing has subscribed.
        /// </summary>
        public event Action<bool> ApplicationPauseCallback = _ => { };

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        private void OnApplicationPause(bool isPaused)
        {
            ApplicationPauseCallback(isPaused);
        }
    }
}
