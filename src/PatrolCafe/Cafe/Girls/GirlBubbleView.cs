/*
 * Clickable bubble shown over a girl that keeps wanted visibility (IsActive) apart from the
 * GameObject's real active state. IsNeedTurnOn and IsNeedTurnOff report a mismatch, and Toggle
 * applies IsActive.
 */
using DRARITEC.MVC;
using PatrolCafe.Input;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlBubbleView : ClickableMonoBehaviour, IView
    {
        public GirlBubbleView()
        {
        }

        public bool IsActive { get; set; }
        public bool IsShowing { get { return gameObject.activeSelf; } }
        public bool IsNeedTurnOn { get { return IsActive && !gameObject.activeSelf; } }
        public bool IsNeedTurnOff { get { return !IsActive && gameObject.activeSelf; } }
        public GirlBubbleTypes BubbleType { get; set; }

        public virtual void DoUpdate()
        {
        }

        public virtual void DoLateUpdate()
        {
        }

        public void Toggle()
        {
            gameObject.SetActive(IsActive);
        }

        /// <summary>
        /// Sets visibility directly without touching IsActive, so a later Toggle can undo it.
        /// </summary>
        public void SetShow(bool show)
        {
            gameObject.SetActive(show);
        }
    }
}
