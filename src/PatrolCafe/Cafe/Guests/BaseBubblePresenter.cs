/*
 * Declares what a guest's speech bubble view must offer: show a sprite, hide, drive and toggle a
 * progress fill, face the camera and report a click. The per-frame hooks do nothing unless a
 * subclass overrides them.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public abstract class BaseBubblePresenter : MonoBehaviour, IView
    {
        public abstract void ShowBubble(Sprite sprite);
        public abstract void HideBubble();
        public abstract void SetProgress(float progress);
        public abstract void ShowProgress(bool show);

        public abstract Vector3 CameraPosition { set; }
        public abstract bool IsBubbleClicked { get; }

        protected BaseBubblePresenter()
        {
        }

        public virtual void DoUpdate()
        {
        }

        public virtual void DoLateUpdate()
        {
        }
    }
}
