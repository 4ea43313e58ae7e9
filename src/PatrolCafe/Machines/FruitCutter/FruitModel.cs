/*
 * Model for one fruit. SetIngredient stores the id and raises IngredientSet, and FruitController
 * reacts by filling Slices from the view.
 */
using System;
using DRARITEC.MVC;
using PatrolCafe.Config;

namespace PatrolCafe.Machines.FruitCutter
{
	public class FruitModel : OldBaseModel
	{
		private IngredientId _ingredient;

		public FruitModel( IOldController controller )
			: base( controller )
		{
		}

		public ISlice[] Slices { get; set; }

		public event Action<IngredientId> IngredientSet;

		public void SetIngredient( IngredientId ingredient )
		{
			_ingredient = ingredient;
			// With no subscriber, the id is only stored.
			if( IngredientSet != null )
			{
				IngredientSet( _ingredient );
			}
		}
	}
}
