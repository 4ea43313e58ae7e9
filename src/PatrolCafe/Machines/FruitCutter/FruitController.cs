/*
 * Controller for one fruit. Once given its model, it listens for the ingredient being set, shows
 * that fruit in the view and copies the view's sorted slices into the model.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Machines.FruitCutter
{
	public class FruitController : OldBaseController<FruitModel, FruitView>
	{
		private FruitModel _model;

		public FruitController( FruitView view )
			: base( view )
		{
		}

		public override void SetModel( IModel model )
		{
			base.SetModel( model );

			_model = (FruitModel)model;
			_model.IngredientSet += OnIngredientSet;
		}

		private void OnIngredientSet( IngredientId ingredient )
		{
			View.ShowFruit( ingredient );
			// This must come after ShowFruit, which rebuilds the slice list for the fruit now
			// shown.
			_model.Slices = View.GetSlices().ToArray();
		}
	}
}
