/*
 * Each update fetches magic UI info for every girl the view shows and pushes it to the view. After
 * the late update, the girl from any clicked button goes to the model. The model ignores None.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Magic;

namespace PatrolCafe.Ui
{
    public class MagicWindowController : BaseWindowController<MagicWindowModel, MagicWindowView>
    {
        private readonly IMagicUiInfoProvider _magicUiInfoProvider;

        public MagicWindowController(MagicWindowModel model, MagicWindowView view, IMagicUiInfoProvider magicUiInfoProvider) : base(model, view)
        {
            _magicUiInfoProvider = magicUiInfoProvider;
        }

        protected override void Updating()
        {
            base.Updating();
            UpdateImageProgress();
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();
            // The view resets Girl to None in DoUpdate and sets it only from a clicked button in
            // DoLateUpdate. Each click therefore requests one cast.
            Model.StartMagic(View.Girl);
        }

        private void UpdateImageProgress()
        {
            foreach (var girl in View.GirlsToShow)
            {
                var info = _magicUiInfoProvider.GetMagicInfo(girl);
                View.SetMagicInfos(girl, info);
            }
        }
    }
}
