/*
 * Shows the picture for one ingredient. SetCurrentIngredient finds the inspector entry for the id,
 * hides the previously shown image and shows the new one. SetIsActive toggles the whole indicator
 * object.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config;
using PatrolCafe.Machines.Dispenser;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
	public class FreezerItemIngredientIndicator : MonoBehaviour
	{
		[SerializeField]
		private List<ItemIngredient> _ingredientList;
		private GameObject _currentImage;

		public bool IsActive
		{
			get
			{
				return gameObject.activeSelf;
			}
			private set
			{
				gameObject.SetActive( value );
			}
		}

		public void SetCurrentIngredient( IngredientId ingredientId )
		{
			ItemIngredient ingredient =
				_ingredientList.FirstOrDefault( i => i.IngredietnId == ingredientId);

			// A missing image is only logged; execution carries on past this check.
			if( !ingredient.Image )
			{
				Debug.LogError( "Requested image is missing!" );
			}

			// Only one image is shown at a time, so the previous one is hidden before the switch.
			if( _currentImage )
			{
				_currentImage.SetActive( false );
			}

			_currentImage = ingredient.Image;
			_currentImage.SetActive( true );
		}

		public void SetIsActive( bool isActive )
		{
			IsActive = isActive;
		}
	}
}
