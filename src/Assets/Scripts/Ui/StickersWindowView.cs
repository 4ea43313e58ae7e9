/*
 * Shows a sticker by swapping the image sprite and firing the animator trigger. SetNewSticker only
 * queues the sprite. The next DoUpdate applies it, clears the queue and starts the animation, so
 * several calls before one update show just the last sprite.
 */
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.UI;

namespace Assets.Scripts.Ui
{
    public class StickersWindowView : BaseWindowView
    {
        private const string TriggerName    = "start";
        private const string MultiplierSpeed = "speedMultiplier";

        [SerializeField]
        private Image _stickerImage;

        [SerializeField]
        private Animator _stickerAnimator;

        private Sprite _newSticekrSprite;
        private bool   _isNeedPlaySprite;

        public override void DoUpdate()
        {
            base.DoUpdate();

            if (_isNeedPlaySprite)
            {
                SetStickerSprite();
                PlayAnimation();
            }
        }

        public void SetNewSticker(Sprite sprite)
        {
            _newSticekrSprite = sprite;
            _isNeedPlaySprite = true;
        }

        /// <summary>
        /// The value goes into the animator float parameter used as the speed multiplier; nothing
        /// is stored here.
        /// </summary>
        public void SetMultiplier(float animationTime)
        {
            _stickerAnimator.SetFloat(MultiplierSpeed, animationTime);
        }

        private void SetStickerSprite()
        {
            _stickerImage.sprite = _newSticekrSprite;
            _newSticekrSprite    = null;
            _isNeedPlaySprite    = false;
        }

        private void PlayAnimation()
        {
            _stickerAnimator.SetTrigger(TriggerName);
        }
    }
}
