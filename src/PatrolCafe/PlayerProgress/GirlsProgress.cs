/*
 * Persistent girl progression: an overall level and experience pool plus one GirlProgress entry
 * per girl. Every per-girl read or write goes through GetGirl, which searches the lazily built
 * array, and every successful write raises IsChanged so the part gets saved. The overall Level
 * feeds into a girl when she becomes available or when UpdateGirlLevel is called, and it can only
 * rise.
 */
using System;
using System.Linq;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class GirlsProgress : BaseProgressPart, IGirlsProgress
    {
        [SerializeField] private int _level = 1;
        [SerializeField] private int _experience;
        [SerializeField] private GirlProgress[] _girls;

        /// <summary>
        /// Built on first access when no array is present: one entry per Girls value except None,
        /// in Enum.GetValues order, each at level 1 and unavailable. A deserialized array is used
        /// as is, so a girl missing from it makes GetGirl throw.
        /// </summary>
        private GirlProgress[] Girls
        {
            get
            {
                if (_girls != null) return _girls;
                var girls = Enum.GetValues(typeof(Girls))
                    .Cast<Girls>()
                    .ToList()
                    .Where(g => g != PatrolCafe.Cafe.Girls.Girls.None).ToArray();
                _girls = new GirlProgress[girls.Length];
                for (var i = 0; i < _girls.Length; i++)
                {
                    _girls[i] = new GirlProgress(girls[i]);
                }

                return _girls;
            }
        }

        public int Experience
        {
            get => _experience;
            private set
            {
                // Assigning the same value does not mark the part changed.
                if (_experience == value) return;

                _experience = value;
                IsChanged = true;
            }
        }

        public int Level
        {
            get => _level;
            private set
            {
                // Rejects equal or lower values, so Level only grows; a rejected value leaves
                // IsChanged untouched.
                if (value <= _level)
                {
                    Debug.LogError("New level value must be greater than the old one.");
                    return;
                }

                _level = value;
                IsChanged = true;
            }
        }

        public void IncreaseExp(int amount)
        {
            if (amount <= 0)
            {
                Debug.LogError("Experience amout must be positive to be added.");
                return;
            }

            Experience += amount;
        }

        public int GetGirlLevel(Girls girl)
        {
            var progress = GetGirl(girl);
            return progress.Level;
        }

        public void IncreaseLevel()
        {
            // Raises the level by one and empties the experience pool, e.g. level 4 with 120
            // experience becomes level 5 with 0.
            Level++;
            Experience = 0;
        }

        public bool IsGirlAvailable(Girls girl)
        {
            var progress = GetGirl(girl);
            return progress.IsAvailable;
        }

        public void SetGirlAvailable(Girls girl)
        {
            var girlProgress = GetGirl(girl);

            if (girlProgress.IsAvailable)
            {
                Debug.LogWarningFormat("Can't set girl {0} as available. The girl is already available.", girl.ToString());
                return;
            }

            // The girl joins at the current overall level; because SetLevel only raises, a girl
            // already at or above Level logs an error and keeps her level, yet still becomes
            // available on the next line.
            girlProgress.SetLevel(Level);
            girlProgress.SetGirlAvailable();

            IsChanged = true;
        }

        public ClothesTypes GetGirlCloth(Girls girl)
        {
            var progress = GetGirl(girl);
            return progress.Cloth;
        }

        public void SetGirlCloth(Girls girl, ClothesTypes cloth)
        {
            var girlProgress = GetGirl(girl);
            girlProgress.SetCloth(cloth);
            IsChanged = true;
        }

        public ClothesTypes GetGirlHair(Girls girl)
        {
            var progress = GetGirl(girl);
            return progress.Hair;
        }

        public void SetGirlHair(Girls girl, ClothesTypes hair)
        {
            var girlProgress = GetGirl(girl);
            girlProgress.SetHair(hair);
            IsChanged = true;
        }

        public DateTime GetLastGiftCallTime(Girls girl)
        {
            var progress = GetGirl(girl);
            return progress.LastGiftCallTime;
        }

        public void SetLastGiftCallTime(Girls girl, DateTime dateTime)
        {
            var progress = GetGirl(girl);
            progress.SetLastGiftCallTime(dateTime);
            IsChanged = true;
        }

        public void UpdateGirlLevel(Girls girl)
        {
            var progress = GetGirl(girl);
            // Same rule as SetLevel: the girl is lifted to Level only if it is higher, while
            // IsChanged is raised either way.
            progress.SetLevel(Level);
            IsChanged = true;
        }

        private GirlProgress GetGirl(Girls girl)
        {
            var foundGirl = Girls.FirstOrDefault(p => p.GirlType == girl);
            // Linear search over all girls; an unknown girl, including None, throws instead of
            // returning null.
            if (foundGirl == null)
            {
                throw new NullReferenceException($"There is no girl progress {girl.ToString()}");
            }

            return foundGirl;
        }
    }
}
