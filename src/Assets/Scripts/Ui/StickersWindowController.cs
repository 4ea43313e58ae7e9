/*
 * Connects the sticker model to its view. The constructor pushes the animation speed multiplier
 * once, and each update forwards a newly set sticker sprite to the view.
 */
using PatrolCafe.Ui;

namespace Assets.Scripts.Ui
{
    public class StickersWindowController : BaseWindowController<StickersWindowModel, StickersWindowView>
    {
        public StickersWindowController (StickersWindowModel model, StickersWindowView view)
            : base(model, view)
        {
            View.SetMultiplier(Model.AnimationMupltiplier);
        }

        protected override void Updated()
        {
            base.Updated();

            if (Model.IsNeedUpdateSticker)
            {
                View.SetNewSticker(Model.StickerSprite);
            }
        }
    }
}
