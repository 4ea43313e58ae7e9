/*
 * Per-girl serializable state kept inside GirlsProgress's array: availability flag, level, chosen
 * cloth and hair, and the last gift call time stored as ticks. Level only moves upward through
 * SetLevel, while the other setters overwrite freely.
 */
using System;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    [Serializable]
    public class GirlProgress
    {
        [SerializeField] private bool _isAvailable;
        [SerializeField] private Girls _girlType;
        [SerializeField] private int _level;
        [SerializeField] private ClothesTypes _cloth;
        [SerializeField] private ClothesTypes _hair;
        [SerializeField] private long _lastGiftCallTime;

        public GirlProgress(Girls girlType)
        {
            _girlType = girlType;
            // New entries start unavailable at level 1; cloth and hair keep their enum default
            // until set.
            _level = 1;
        }

        public Girls GirlType => _girlType;
        public int Level => _level;
        public ClothesTypes Cloth => _cloth;
        public ClothesTypes Hair => _hair;
        /// <summary>
        /// Rebuilt from the stored ticks on every read; an unset field of 0 gives
        /// DateTime.MinValue.
        /// </summary>
        public DateTime LastGiftCallTime => new DateTime(_lastGiftCallTime);

        public bool IsAvailable => _isAvailable;

        public void SetLevel(int level)
        {
            // Strictly greater only: at level 3, SetLevel(3) or SetLevel(2) logs an error and
            // leaves the level at 3.
            if (level <= _level)
            {
                Debug.LogError("New level value must be greater than the old one.");
                return;
            }

            _level = level;
        }

        public void SetGirlAvailable()
        {
            _isAvailable = true;
        }

        public void SetCloth(ClothesTypes cloth)
        {
            _cloth = cloth;
        }

        public void SetHair(ClothesTypes hair)
        {
            _hair = hair;
        }

        public void SetLastGiftCallTime(DateTime lastGiftCallTime)
        {
            _lastGiftCallTime = lastGiftCallTime.Ticks;
        }
    }
}
