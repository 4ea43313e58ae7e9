/*
 * Tutorial quest config, adding no members to the base quest.
 */
using PatrolCafe.Config.Attributes;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Квест туториала")]
    public class ConfigQuestTutorial : BaseConfigQuest
    {
    }
}
