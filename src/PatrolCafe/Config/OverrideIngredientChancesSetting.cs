/*
 * Extends IngredientChancesSetting with an override switch, which is off by default, and a minimum
 * award level, which defaults to 3. Both setters call SetChanged only when the value actually
 * changes.
 */
using UnityEngine;

namespace PatrolCafe.Config
{
    [System.Serializable]
    public class OverrideIngredientChancesSetting : IngredientChancesSetting
    {
        [SerializeField]
        private bool _isOverriden = false;

        [SerializeField]
        private int _minAwardLevel = 3;

        #region public

        public bool IsOverriden
        {
            get { return _isOverriden; }
            set
            {
                // An equal value returns early, so the changed flag keeps its current state.
                if (value == _isOverriden)
                {
                    return;
                }

                _isOverriden = value;
                SetChanged();
            }
        }

        public int MinAwardLevel
        {
            get { return _minAwardLevel; }
            set 
            {
                // The same early return applies here, so reassigning the current level never marks
                // the setting changed.
                if (value == _minAwardLevel)
                {
                    return;
                }

                _minAwardLevel = value;
                SetChanged();
            }
        }

        #endregion
    }
}
