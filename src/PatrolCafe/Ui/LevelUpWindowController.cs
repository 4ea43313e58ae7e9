/*
 * Fills the level-up view once at construction from the model's precomputed values. The clothes
 * section is filled only when the model reports newly unlocked clothes. Otherwise the plate stays
 * hidden, as the view's Awake leaves it.
 */
namespace PatrolCafe.Ui
{
    public class LevelUpWindowController : BaseWindowController<LevelUpWindowModel, LevelUpWindowView>
    {
        public LevelUpWindowController(LevelUpWindowModel model, LevelUpWindowView view) : base(model, view)
        {
            View.SetGirlSprite(Model.Sprite);
            View.SetLevel(Model.Level);
            View.SetMagic(Model.MagicDuration, Model.MagicCooldown);
            View.SetMagicPrefab(Model.MagicIconPrefab);

            if (Model.IsNewClothesUnlocked)
            {
                View.SetClothes(Model.ClothesInfo.DressIcon, Model.ClothesInfo.DressLocKey);
            }
        }
    }
}
