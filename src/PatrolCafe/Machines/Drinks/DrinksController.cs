/*
 * Binds the drinks machine model to its view through the base machine controller.
 */
namespace PatrolCafe.Machines.Drinks
{
	public class DrinksController : BaseMachineController<DrinksModel, DrinksView>
	{
		public DrinksController(DrinksModel model, DrinksView view) : base(model, view)
		{
			
		}
	}
}
