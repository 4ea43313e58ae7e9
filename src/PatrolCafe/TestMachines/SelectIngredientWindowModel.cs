/*
 * Window model that groups the configured ingredients by machine type and holds the selected
 * ingredient; the back action cannot close it.
 */
using System.Linq;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using PatrolCafe.Ui;

namespace PatrolCafe.TestMachines
{
	public class SelectIngredientWindowModel : BaseWindowModel
	{
		private readonly ConfigIngredients _configIngredients;
		
		
		public SelectIngredientWindowModel(ConfigIngredients configIngredients)
		{
			_configIngredients = configIngredients;

			Init();
		}

		public override bool CanBeClosedWithBack => false;
		
		public override bool IsClosingWithBackBlocked => true;
		
		public IGrouping<MachineTypes, Ingredient>[] IngredientsByMachine { get; private set; }

		public IngredientId SelectedIngredientId { get; set; }

		
		private void Init()
		{
			// Case-insensitive name order both within and across groups, e.g. ingredients b and A
			// on machine Y and c on X give X: c, then Y: A, b.
			IngredientsByMachine = _configIngredients.Ingredients
			                                         .OrderBy(i => i.Id.ToString().ToLower())
			                                         .GroupBy(i => i.MachineType)
			                                         .OrderBy(g => g.Key.ToString().ToLower())
			                                         .ToArray();
		}
	}
}
