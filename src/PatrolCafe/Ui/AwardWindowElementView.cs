/*
 * Inspector settings for one award element: the object to show, the seconds to wait after the
 * previous element was picked, the type that selects its extra update, and a sound, where None
 * plays nothing.
 */
using System;
using DRARITEC.Audio;
using UnityEngine;

namespace PatrolCafe.Ui
{
    [Serializable]
    public class AwardWindowElementView
    {
        [SerializeField]
        private float _delayTime;
        [SerializeField]
        private GameObject _windowElement;
        [SerializeField]
        private AwardWindowElementViewTypes _elementType;

        [SerializeField]
        private Sound _elementSound = Sound.None;
        
        public float DelayTime => _delayTime;
        public GameObject WindowElement => _windowElement;
        public Sound ElementSound => _elementSound;
        public AwardWindowElementViewTypes ElementType => _elementType;
    }
}
