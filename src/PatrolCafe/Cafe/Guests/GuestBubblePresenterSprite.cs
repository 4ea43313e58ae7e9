/*
 * Sprite-based guest bubble that starts hidden and shows a given sprite on request. It forwards
 * progress to its filler and records clicks from the input side. A click remains visible through
 * IsBubbleClicked until DoLateUpdate clears it, so it can be read for the rest of that frame.
 */
using PatrolCafe.Input;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public class GuestBubblePresenterSprite : BaseBubblePresenter, IClickable
    {
        [SerializeField]
        private SpriteRenderer _spriteRenderer;

        [SerializeField]
        private BubbleFillerPresenterSprite _bubbleFillerPresenterSprite;

        private bool _isOrderClicked;

        public GuestBubblePresenterSprite()
        {
        }

        public override bool IsBubbleClicked => _isOrderClicked;
        public override Vector3 CameraPosition
        {
            // Turns the bubble so its forward axis points at the given camera position.
            set { transform.LookAt(value); }
        }

        private void Awake()
        {
            // Deactivating on Awake keeps the bubble hidden until ShowBubble is called.
            gameObject.SetActive(false);
        }

        public override void ShowBubble(Sprite sprite)
        {
            _spriteRenderer.sprite = sprite;
            gameObject.SetActive(true);
        }

        public override void HideBubble()
        {
            gameObject.SetActive(false);
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            _isOrderClicked = false;
        }

        public override void ShowProgress(bool show)
        {
            _bubbleFillerPresenterSprite.ShowProgress(show);
            _bubbleFillerPresenterSprite.SetProgress(0f);
        }

        public override void SetProgress(float progress)
        {
            _bubbleFillerPresenterSprite.SetProgress(progress);
        }

        public void Click()
        {
            _isOrderClicked = true;
        }
    }
}
