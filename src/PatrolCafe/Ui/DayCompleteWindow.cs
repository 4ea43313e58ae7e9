/*
 * Shows the end-of-day summary: day number and caption, money earned, a count per magic ingredient
 * and an optional magic item. Ingredient labels are prefab children matched by their serialized
 * IngredientId. A count for an id with no matching child is logged and dropped.
 */
using System.Linq;
using UnityEngine;
using ModestTree;
using PatrolCafe.Config;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    /// <summary>
    /// Plain pair of an icon and a count for one magic ingredient.
    /// </summary>
    public struct MagicIngredientViewData
    {
        public Sprite Icon;
        public int Count;

        public MagicIngredientViewData(Sprite icon, int count)
        {
            Icon = icon;
            Count = count;
        }
    }
    
    public class DayCompleteWindowView : BaseWindowView
    {
        [SerializeField] 
        private GameObject _magicItem;
        [SerializeField] 
        private Image _magicItemImage;
        [Space]
        [SerializeField] 
        private Text _dayNumberLabel;
        [SerializeField] 
        private Text _dayCaption;
        [SerializeField] 
        private Text _moneyCountLabel;
        [SerializeField] 
        private Text _magicItemLabel;
        [Space]
        [SerializeField] 
        private DayCompleteWindowMagicIngredientItemView[] _ingredientViews;
        
        public void InitMagicIngredient(MagicIngredient ingredient)
        {
            // Linear search by id; if the array holds duplicate ids, only the first match receives
            // the count.
            var ingredientView = _ingredientViews.FirstOrDefault(i => i.Id == ingredient.IngredientId);
            if (ingredientView == null)
            {
                Debug.LogError($"You are trying to assign count value {ingredient.Count} to {ingredient.IngredientId} ingredient that not exists!");
                return;
            }
            
            ingredientView.SetCount(ingredient.Count);
        }

        public void InitMagicItem(DayCompleteWindowMagicItemView item)
        {
            // The item block is only ever switched on here, so the prefab's default state decides
            // what shows on days without an item.
            _magicItem.SetActive(true);
            _magicItemImage.sprite = item.Icon;
            _magicItemLabel.text = item.Name;
        }

        public void SetMoney(int count)
        {
            _moneyCountLabel.text = count.ToString();
        }

        public void SetDay(int dayNumber)
        {
            _dayNumberLabel.text = dayNumber.ToString();
            // The label's authored text is used as the localization key, and the day fills its
            // format slot. For example, a key resolving to "Day {0}" with day 3 gives "Day 3". The
            // result replaces the label text, and an empty label stays empty.
            _dayCaption.text = _dayCaption.text.IsEmpty() ? string.Empty : string.Format(UnityUi.Localization.Localization.Get(_dayCaption.text), dayNumber);
        }
    }
}
