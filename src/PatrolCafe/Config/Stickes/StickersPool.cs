/*
 * Pairs a progress threshold with groups of stickers, each group sharing a sound. The group list
 * starts empty for new instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Config.Stickes
{
    [Serializable]
    public class StickersPool
    {
        [SerializeField] private float _progressThreshold;
        [SerializeField] private List<SoundStickers> _stickers = new List<SoundStickers>();
        
        public List<SoundStickers> Stickers
        {
            get { return _stickers; }
        }

        public float ProgressThreshold
        {
            get => _progressThreshold;
            set => _progressThreshold = value;
        }
    }
}
