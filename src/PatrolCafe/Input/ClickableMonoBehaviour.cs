/*
 * Unity component that raises a clicked flag when Click is called and keeps it raised until Reset
 * clears it.
 */
using UnityEngine;

namespace PatrolCafe.Input
{
    public class ClickableMonoBehaviour : MonoBehaviour, IClickable
    {
        public bool IsClicked { get; private set; }

        public virtual void Click()
        {
            IsClicked = true;
        }

        /// <summary>
        /// Unity also calls a method named Reset in the editor when the component is added or
        /// reset, which clears the flag there too.
        /// </summary>
        public void Reset()
        {
            IsClicked = false;
        }
    }
}
