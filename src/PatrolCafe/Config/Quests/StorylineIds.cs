/*
 * Storyline identifiers; None is 0 and the rest follow declaration order.
 */
namespace PatrolCafe.Config.Quests
{
    public enum StorylineIds
    {
        None,
        Main,
        Tutorial,
        FomaErema,
        Yaga,
        Leshoi,
        Koshey,
        Vasilisa
    }
}
