/*
 * Drinks machine view; it adds no members to the base machine view.
 */
namespace PatrolCafe.Machines.Drinks
{
	public class DrinksView : BaseMachineView
	{
	}
}
