/*
 * Serializable list of ingredient chances plus a count, with change tracking that rolls changes in
 * the entries up into this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Config
{
  [Serializable]
  public class IngredientChancesSetting : BaseChangable
  {
    [SerializeField]
    private List<IngredientChance> _ingredientChances;
    [SerializeField]
    private int _count;

    public List<IngredientChance> IngredientChances
    {
      get
      {
        if (_ingredientChances == null)
        {
          _ingredientChances = new List<IngredientChance>();
          SetChanged();
        }

        // Reading the list collects changes from the entries: each changed entry is reset, and
        // this setting is marked changed in its place.
        var wereChanged = _ingredientChances.Where(i => i.IsChanged);
        if (wereChanged.Any())
        {
          foreach (var ingredientChance in wereChanged)
          {
            ingredientChance.ResetChanged();
          }
          SetChanged();
        }

        return _ingredientChances;
      }
      // Assigning a new list doesn't mark a change.
      set { _ingredientChances = value; }
    }
    public int Count
    {
      get { return _count; }
      set
      {
        if (value == _count) { return; }
        _count = value;
        SetChanged();
      }
    }
  }
}
