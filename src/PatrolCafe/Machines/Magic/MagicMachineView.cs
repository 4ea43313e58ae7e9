/*
 * Drives the magic machine's visuals each frame: ingredient flasks that feed a shared main flask,
 * plus a food sprite. In DoUpdate every flask updates, the per-frame change flag is cleared, and
 * then the main flask updates. In DoLateUpdate each flask that reports a change pours one unit of
 * its ingredient and colour into the main flask before the main flask's own late step, which may
 * spray. Lookups by ingredient take the first matching flask and quietly ignore unknown
 * ingredients, and deactivating the view resets the flasks and the main flask.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Generic.Extensions;
using DRARITEC.MVC;
using PatrolCafe.Config;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Machines.Magic
{
    //--------------------------------------------------------------------------------------------------------------------------------------//
    public class MagicMachineView : BaseMachineView
    {
        //___________________________________________________________________________________________________________
        [SerializeField]
        private List<MagicFlaskView> _flasks;

        [SerializeField]
        private MagicMainFlaskView _mainFlask;

        [SerializeField]
        private SpriteRenderer _foodSpriteRenderer;

        private float _step;

        /// <summary>
        /// Created lazily through PipeBtnPositions; holds each flask's button position keyed by
        /// ingredient and is refreshed only by UpdateBtnPositions.
        /// </summary>
        private Dictionary<IngredientId, Vector3> _pipeBtnPositions;

        //___________________________________________________________________________________________________________
        public List<MagicFlaskView> Flasks => _flasks;

        public Vector3 MainBtnPosition => _mainFlask.BtnPosition;

        public IngredientId SpecyfiedIngredientId { get; private set; }

        public bool IsSprayed => _mainFlask.IsSprayed;

        public bool IsSprayReady => _mainFlask.IsFull;

        /// <summary>
        /// True from the late step in which any flask poured until the next DoUpdate clears it, so
        /// readers must check it between those two calls.
        /// </summary>
        public bool IsFlasksChanged { get; private set; }

        public int IngredientsCount { get; private set; }

        public float Progress => _mainFlask.Progress;

        public bool IsFoodSpriteActive
        {
            get => _foodSpriteRenderer.gameObject.activeSelf;
            private set => _foodSpriteRenderer.gameObject.SetActive(value);
        }

        /// <summary>
        /// A click is ignored while the main flask is still draining after a reset that had liquid
        /// in it.
        /// </summary>
        public override bool IsClicked => base.IsClicked && !_mainFlask.IsReset;
        public Dictionary<IngredientId, Vector3> PipeBtnPositions => _pipeBtnPositions ??= new Dictionary<IngredientId, Vector3>();

        //___________________________________________________________________________________________________________
        public void SetFlaskButtonActive(bool isActive, IngredientId ingredientId)
        {
            // Takes the first flask for the ingredient; when none matches, the call does nothing.
            var flask = _flasks.FirstOrDefault(f => f.Ingredient == ingredientId);

            if (flask != null)
                flask.SetIsButtonActive(isActive);
        }

        public override void DoReset()
        {
            _flasks.ForEach(f => f.DoReset());
            _mainFlask.DoReset();
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            foreach (var flask in _flasks)
                flask.DoUpdate();

            // Cleared after the flasks update but before their late step, so it reflects only
            // pours made in this frame's DoLateUpdate.
            IsFlasksChanged = false;
            _mainFlask.DoUpdate();
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();

            foreach (var flask in _flasks)
            {
                flask.DoLateUpdate();

                // Each changed flask adds one unit, so two flasks changing in the same frame add
                // two units, in list order.
                if (flask.IsChanged)
                {
                    _mainFlask.AddLiquid(flask.Ingredient, flask.IngredientColor);
                    IsFlasksChanged = true;
                }
            }

            // Runs after all pours so that a spray triggered this frame includes the liquid added
            // in it.
            _mainFlask.DoLateUpdate();
        }

        public void SetIngredientsCount(int count)
        {
            IngredientsCount = count;
            // The main flask compares its unit count with this value to decide fullness and
            // progress; for example, 2 poured of 4 gives Progress 0.5.
            _mainFlask.SetMaximumIngredients(count);
        }

        public void SetFoodSprite(Sprite sprite)
        {
            _foodSpriteRenderer.sprite = sprite;
            IsFoodSpriteActive = true;
        }

        public void SetSpecyfiedIngredient(IngredientId id)
        {
            SpecyfiedIngredientId = id;
            // Enables the buttons of flasks holding this ingredient and disables every other
            // flask's button.
            Flasks.ForEach(f => f.SetIsButtonActive(f.Ingredient == id));
        }

        public void SetConcreteIngredientCount(IngredientId id, int count)
        {
            var ig = _flasks.FirstOrDefault(i => i.Ingredient == id);

            if (ig == null)
                return;

            ig.SetIngredientCount(count);
        }

        public void SetTimeProvider(ITimeProvider timeProvider)
        {
            _mainFlask.SetTimeProvider(timeProvider);
            _flasks.ForEach(f => f.SetTimeProvider(timeProvider));
        }

        public override void SetIsActive(bool isActive)
        {
            base.SetIsActive(isActive);

            if (!isActive)
                DoReset();
        }

        public void UpdateBtnPositions()
        {
            // Re-reads every flask's current button position, so it must be called again after
            // flasks move.
            _flasks.ForEach(f => PipeBtnPositions.ModifyOrAdd(f.Ingredient, f.BtnPosition));
        }

        public void SetFoodSpriteIsActive(bool isActive) => IsFoodSpriteActive = isActive;
    }
    //--------------------------------------------------------------------------------------------------------------------------------------//
}
