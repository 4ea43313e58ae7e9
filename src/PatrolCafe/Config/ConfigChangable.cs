/*
 * Applies the same changed-flag pattern as BaseChangable, but to a ScriptableObject, so config
 * assets such as ConfigNamed can report edits through IsChanged.
 */
using UnityEngine;

namespace PatrolCafe.Config
{
    public abstract class ConfigChangable : ScriptableObject
    {
        #region public

        public bool IsChanged { get; private set; }

        public void SetChanged()
        {
            IsChanged = true;
        }

        public void ResetChanged()
        {
            IsChanged = false;
        }

        #endregion
    }
}
