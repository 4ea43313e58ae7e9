/*
 * Count label for one ingredient in the day summary. Its serialized id decides which
 * MagicIngredient's count lands in this label.
 */
using PatrolCafe.Config;
using UnityEngine;
using UnityEngine.UI;
using DRARITEC.MVC;

namespace PatrolCafe.Ui
{
    public class DayCompleteWindowMagicIngredientItemView : BaseViewMonoBehaviour
    {
        [SerializeField] 
        private Text _label;
        
        [SerializeField] 
        private IngredientId _id;

        public Text Label => _label;
        public IngredientId Id => _id;

        public void SetCount(int count)
        {
            _label.text = count.ToString();
        }
    }
}
