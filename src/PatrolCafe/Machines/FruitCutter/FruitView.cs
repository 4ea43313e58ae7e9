/*
 * View for one fruit. At Awake it maps four ingredient ids to their inspector objects and hides
 * all of them. ShowFruit activates only the matching object, then collects the Slice components
 * under the view, sorts them by x position and resets each one.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.FruitCutter
{
	public class FruitView : BaseViewMonoBehaviour
	{
		
		[SerializeField]
		private GameObject _lemon;

		[SerializeField]
		private GameObject _nut;

		[SerializeField]
		private GameObject _strawberry;

		[SerializeField]
		private GameObject _raspberry;

		private readonly Dictionary<IngredientId, GameObject> _fruits = new Dictionary<IngredientId, GameObject>();

		private List<ISlice> _slices;

		private void Awake()
		{
			// Dictionary.Add throws on a duplicate key, so each id must appear only once.
			_fruits.Add( IngredientId.Lemon, _lemon );
			_fruits.Add( IngredientId.Nut, _nut );
			_fruits.Add( IngredientId.Strawberry, _strawberry );
			_fruits.Add( IngredientId.Raspberrys, _raspberry );

			foreach( KeyValuePair<IngredientId, GameObject> fruit in _fruits )
			{
				fruit.Value.SetActive( false );
			}
		}

		public void ShowFruit( IngredientId ingredientId )
		{
			// An unsupported id logs an error and leaves the previous fruit and slice list
			// unchanged.
			if( !_fruits.ContainsKey( ingredientId ) )
			{
				Debug.LogError( "Unsupported ingredient: " + ingredientId, this );
				return;
			}

			foreach( KeyValuePair<IngredientId, GameObject> fruit in _fruits )
			{
				fruit.Value.SetActive( ingredientId == fruit.Key );
			}

			// GetComponentsInChildren skips inactive objects by default, so only the slices of the
			// fruit just activated are collected.
			_slices = GetComponentsInChildren<Slice>().Cast<ISlice>().ToList();
			// Sorts in ascending x order; slices at equal positions get no defined order.
			_slices.Sort( (a, b) => a.Position < b.Position ? -1 : 1 );

			foreach( ISlice item in _slices )
			{
				item.ResetToDefaults();
			}
		}

		public IEnumerable<ISlice> GetSlices()
		{
			// Returns null until ShowFruit has succeeded at least once.
			return _slices;
		}
	}
}
