/*
 * Serializable settings for one cooking level, whose ingredient chances are created on first read
 * if serialization left them null.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Config
{
  [Serializable]
  public class CookingLevelAward
  {
    public float DurationCookingPercentage;
    public float MoneyMultiplier;
    public Sprite Icon;

    [SerializeField]
    private IngredientChancesSetting _ingredientChancesSetting;
    public IngredientChancesSetting IngredientChancesSetting
    {
      get
      {
        return _ingredientChancesSetting ?? (_ingredientChancesSetting = new IngredientChancesSetting());
      }
    }
  }
}
