/*
 * Shows one machine type with a button per ingredient, forwards update calls to those buttons, and
 * exposes the ingredient of the first clicked button, or None when no button was clicked.
 */
using System.Linq;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using UnityEngine;
using UnityEngine.UI;
using DRARITEC.MVC;

namespace PatrolCafe.TestMachines
{
    public class MachineGroupView : BaseViewMonoBehaviour
    {
        [SerializeField] private Text _textMachine;
        [SerializeField] private IngredientButtonView _prefabIngredientButtonView;
        
        private IngredientButtonView[] _ingredientButtonViews;
        
		
        
        public IngredientId ClickedIngredient
        {
            get
            {
                // Buttons are checked in creation order, so if two report a click in one frame the
                // earlier one wins.
                var buttonView = _ingredientButtonViews.FirstOrDefault(v => v.IsClicked);
                return buttonView != null ? buttonView.IngredientId : IngredientId.None;
            }
        }
        
        
        public void SetMachineGroup(MachineTypes machineType, IngredientId[] ingredientIds)
        {
            _textMachine.text = machineType.ToString();

            // The array stays null until this runs, so SetMachineGroup must come before the first
            // DoUpdate or DoLateUpdate.
            _ingredientButtonViews = new IngredientButtonView[ingredientIds.Length];
            for (var i = 0; i < ingredientIds.Length; i++)
            {
                var ingredientId = ingredientIds[i];
                // Each button is parented to this view's transform and sits at the same index as
                // its ingredient in ingredientIds.
                var ingredientButtonView = Instantiate(_prefabIngredientButtonView, transform);
                ingredientButtonView.IngredientId = ingredientId;
                _ingredientButtonViews[i] = ingredientButtonView;
            }
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            foreach (var ingredientButtonView in _ingredientButtonViews)
            {
                ingredientButtonView.DoUpdate();
            }
        }
        
        public override void DoLateUpdate()
        {
            base.DoLateUpdate();

            foreach (var ingredientButtonView in _ingredientButtonViews)
            {
                ingredientButtonView.DoLateUpdate();
            }
        }
    }
}
