/*
 * Value type for one cost line: which ingredient (None for money), how many are needed, and
 * whether the player has enough. Being a struct, it is copied on assignment and when read from a
 * list.
 */
using PatrolCafe.Config;
using UnityEngine;
using UnityEngine.UI;

public struct RequirementData
{
    private IngredientId _ingredientId;
    private int _requiremntCount;
    private bool _isEnough;

    public RequirementData(IngredientId id, int cost)
    {
        _requiremntCount = cost;
        _ingredientId = id;
        _isEnough = false;
    }

    public IngredientId IngredientId { get => _ingredientId; set => _ingredientId = value; }
    public int RequiremntCount { get => _requiremntCount; set => _requiremntCount = value; }
    public bool IsEnough { get => _isEnough; set => _isEnough = value; }
}
