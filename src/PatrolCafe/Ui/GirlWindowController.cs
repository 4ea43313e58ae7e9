/*
 * Girl info window controller. The constructor fills the caption, level bar, info and magic icon,
 * and gives the model the dressroom size. Late updates push gift-bar progress and button clicks to
 * the model, and after late updates the dressroom texture is shown every frame.
 */
namespace PatrolCafe.Ui
{
    public class GirlWindowController : BaseWindowController<GirlWindowModel, GirlWindowView>
    {
        public GirlWindowController(GirlWindowModel model, GirlWindowView view) : base(model, view)
        {
            View.SetCaption(Model.GirlName);
            View.SetLevelBar(Model.LevelBar);
            View.SetInfo(Model.Info);
            View.SetMagicImage(Model.GetMagicIconPrefab());
            Model.SetDressroomWindow(View.DressroomWindowSize);
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();

            View.SetGiftBar(Model.GiftBarProgress);
            Model.SetButtonsClicked(View.IsGiftButtonClicked, View.IsWardrobeButtonClicked);
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();

            View.UpdateDressroomTexture(Model.DressroomTexture);

            // Info is re-read from the model only when it reports the wardrobe closed, not every
            // frame.
            if (Model.IsWardrobeClosed)
            {
                View.SetInfo(Model.Info);
            }
        }
    }
}
