/*
 * Room upgrade tutorial steps from UpgradeBegin to UpgradeComplete; it has no None member, so an
 * unset value is UpgradeBegin (0).
 */
namespace PatrolCafe.Quests
{
    public enum TutotorialUpgradeRoomStates : int
    {
        UpgradeBegin,
        UpgradeRequirementDialog,
        UpgradeIconClickRequest,
        UpgradeIconFade,
        UpgradeWindowClickRequest,
        UpgradeWindowFade,
        UpgradeCloseButtonFade,
        UpgradeButtonClickRequest,
        UpgradeButtonFade,
        UpgradeRoomAdvantages,
        UpgradeComplete
    }
}
