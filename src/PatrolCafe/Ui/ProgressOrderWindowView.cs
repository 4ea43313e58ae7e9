/*
 * Drives the kitchen order panel from a list of ProgressRecipe data, with list index i shown in
 * view slot i. Init shows the slots and records their positions, and later updates refresh only
 * the magic state and progress. Clicks are exposed as polled state: a recipe click sets
 * RecipeClickedIndex, the magic button sets a flag, and DoUpdate puts both back to their idle
 * values.
 */
using System;
using DG.Tweening;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Config;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Random = UnityEngine.Random;

namespace PatrolCafe.Ui
{
    public class ProgressOrderWindowView : BaseWindowView
    {
        private const string AnimationTriggerName = "StartAnim";
        [SerializeField] private RectTransform _recipesLayout;
        [SerializeField] private RecipeReadyView[] _recipesViewAtKitchen;
        [SerializeField] private Animator _animator;
        [SerializeField] private Button _magicButton;

        public bool IsActive
        {
            set => gameObject.SetActive(value);
        }

        public bool IsMagicButtonClicked { get; private set; }

        public ChangableProperty<int> RecipeClickedIndex { get; private set; }

        public Vector3[] RecipeButtonPositions { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            for (int i = 0; i < _recipesViewAtKitchen.Length; i++)
            {
                // Copy of the loop counter for the closure. All iterations of a C# for-loop share
                // one variable, so capturing i directly would give every button the final value.
                int index = i;
                _recipesViewAtKitchen[i]
                    .SetOnClick(delegate
                    {
                        OnRecipeReadyViewClick(index);
                    });
            }

            // -1 means no recipe was clicked, and DoUpdate restores it.
            RecipeClickedIndex = new ChangableProperty<int>(-1);
            _magicButton.onClick.AddListener(OnMagicButtonClick);
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            IsMagicButtonClicked = false;
            RecipeClickedIndex.Value = -1;
            RecipeClickedIndex.Reset();
        }

        public void ShowCompleted()
        {
            _animator.SetBool(AnimationTriggerName, true);
        }

        public void InitCurrentProggressOfOrder(List<ProgressRecipe> recipeForViewFromModel)
        {
            // Hiding every slot first lets a shorter list leave the remaining slots inactive.
            HideAllRecipeViews();

            // The list must not be longer than the view array, or the indexing throws.
            for (int i = 0; i < recipeForViewFromModel.Count; i++)
            {
                _recipesViewAtKitchen[i].SetActive(true);
                // IsMagic is set before FillProgress because FillProgress reads it to decide
                // whether to turn on the cooked effects.
                _recipesViewAtKitchen[i].IsMagic = recipeForViewFromModel[i].IsMagic;
                _recipesViewAtKitchen[i].SetSpriteToImage(recipeForViewFromModel[i].Icon);
                _recipesViewAtKitchen[i].FillProgress(recipeForViewFromModel[i].Progress);
            }

            // Forces the layout to settle now, so the positions read below reflect the slots just
            // shown or hidden.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_recipesLayout);

            // Positions are taken for every slot, hidden ones included, so their indices match the
            // view array.
            RecipeButtonPositions = _recipesViewAtKitchen
                .Select(v => v.transform.position)
                .ToArray();
        }

        public void UpdateCurrentProggressOfOrder(List<ProgressRecipe> recipeForViewFromModel)
        {
            // Only the magic state and progress change here; icons and visibility stay as Init set
            // them.
            for (int i = 0; i < recipeForViewFromModel.Count; i++)
            {
                _recipesViewAtKitchen[i].IsMagic = recipeForViewFromModel[i].IsMagic;
                _recipesViewAtKitchen[i].FillProgress(recipeForViewFromModel[i].Progress);
            }
        }

        private void HideAllRecipeViews()
        {
            foreach (RecipeReadyView recipesViewAtKitchen in _recipesViewAtKitchen)
            {
                recipesViewAtKitchen.SetActive(false);
            }
        }

        private void OnRecipeReadyViewClick(int index)
        {
            RecipeClickedIndex.Value = index;
        }

        private void OnMagicButtonClick()
        {
            IsMagicButtonClicked = true;
        }
    }

    /// <summary>
    /// Per-recipe display data. The icon is fixed at construction, while Progress and IsMagic can
    /// change between updates.
    /// </summary>
    public class ProgressRecipe
    {
        public ProgressRecipe(Sprite iconOfIngredient)
        {
            Icon = iconOfIngredient;
        }

        public float Progress { get; set; }

        public bool IsMagic { get; set; }

        public Sprite Icon { get; private set; }
    }
}
