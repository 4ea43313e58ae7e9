/*
 * Holds an override of ingredient chances that stays null until SetChancesSetting is called.
 */
using PatrolCafe.Config;

namespace PatrolCafe.Quests
{
	public class QuestIngredientChances
	{
		public OverrideIngredientChancesSetting ChancesSetting { get; private set; }


		public void SetChancesSetting(OverrideIngredientChancesSetting chancesSetting)
		{
			ChancesSetting = chancesSetting;
		}
	}
}
