/*
 * Holds the sticker to show and a one-shot flag. SetSticker stores the sprite and raises the flag,
 * and LateUpdate lowers it, so the controller's Updated sees a new sticker only until the next
 * late update.
 */
using PatrolCafe.Config.Stickes;
using PatrolCafe.Ui;
using UnityEngine;

namespace Assets.Scripts.Ui
{
    public class StickersWindowModel : BaseWindowModel
    {
        private readonly ConfigStickers _configStickers;

        public StickersWindowModel (ConfigStickers configStickers)
        {
            _configStickers = configStickers;
        }

        public Sprite StickerSprite { get; private set; }
        
        public bool IsNeedUpdateSticker { get; private set; }

        /// <summary>
        /// Read from the sticker config on every access, not cached.
        /// </summary>
        public float AnimationMupltiplier => _configStickers.AniamtionMultiplier;

        public override bool CanBeClosedWithBack => false;

        public override bool IsClosingWithBackBlocked => false;

        public override void LateUpdate()
        {
            base.LateUpdate();
            IsNeedUpdateSticker = false;
        }

        public void SetSticker (Sprite sprite)
        {
            StickerSprite       = sprite;
            IsNeedUpdateSticker = true;
        }
    }
}
