/*
 * One ingredient's chance value that raises its change flag whenever the value actually changes.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Config
{
  [Serializable]
  public class IngredientChance : BaseChangable
  {
    [SerializeField]
    private IngredientId _ingredientId;
    [SerializeField]
    private int _chance;

    /// <summary>
    /// Для десериализации
    /// </summary>
    public IngredientChance(IngredientId ingredientId)
    {
      _ingredientId = ingredientId;
      // Marked as changed at construction, so the parent setting picks up a new entry on its next
      // read.
      SetChanged();
    }

    public IngredientId IngredientId
    {
      get { return _ingredientId; }
    }

    public int Chance
    {
      get { return _chance; }
      set
      {
        if (value == _chance) { return; }
        _chance = value;
        SetChanged();
      }
    }
  }
}
