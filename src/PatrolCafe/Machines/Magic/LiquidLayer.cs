/*
 * Plain data record linking a layer sprite to an ingredient, its count and its fill values; the
 * constructor leaves both fill values at zero.
 */
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Magic
{
	public class LiquidLayer
	{
		public SpriteRenderer LayerSprite;
		public IngredientId Id;
		public float TargetFillValue;
		public float CurrentFillValue;
		public int IngredientsCount;

		public LiquidLayer(SpriteRenderer layerSprite, IngredientId id, int ingredientsCount)
		{
			LayerSprite = layerSprite;
			Id = id;
			IngredientsCount = ingredientsCount;
		}
	}
}
