/*
 * Shows which ingredient a pipe is dropping and holds that ingredient back for a delay.
 * SetIngredientTwiner stores the ingredient and starts a wall-clock timer. HandleTwiner, run from
 * DoUpdate, activates the ingredient once the delay has passed and then resets the pipe. DoReset
 * hides the picture, marks any held ingredient ready to drop and frees the pipe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserIngredientPipe : BaseViewMonoBehaviour
    {

        [SerializeField] private List<ItemIngredient> _ingredientList;
        [SerializeField] private Transform _transorm;

        private GameObject _currentImage;
        private DateTime _twinStartTime;
        private float _twinDuration;
        private IDispenserIngredient _ingredient;

        public Vector3 Position { get { return _transorm.position; } }

        public bool IsTwining { get; private set; }

        public override void DoUpdate()
        {
            base.DoUpdate();

            HandleTwiner();
        }

        public void DoReset()
        {
            if (_ingredient != null)
            {
                _ingredient.IsReadyToDrop = true;
            }

            if (_currentImage != null)
            {
                _currentImage.SetActive(false);
            }

            IsTwining = false;
            _ingredient = null;
        }

        public void HandleTwiner()
        {
            // Uses DateTime.Now rather than Unity time, so the delay runs in real seconds whatever
            // the time scale; with a duration of 0.5 the ingredient stays inactive until half a
            // second has passed.
            if (!IsTwining || ((DateTime.Now.Subtract(_twinStartTime).TotalSeconds) < _twinDuration)) return;

            _ingredient.SetActive(true);
            DoReset();
        }

        public void SetCurrentIngredient(IngredientId ingredient)
        {
            // Picks the first list entry for the id. The previous picture is hidden before the new
            // one is shown, so at most one picture is active at a time.
            var imageitem = _ingredientList.FirstOrDefault(i => i.IngredietnId == ingredient);

            if (!imageitem.Image)
            {
                Debug.LogError("Requested image is missing!");
            }

            if (_currentImage)
            { 
                _currentImage.SetActive(false);
            }

            _currentImage = imageitem.Image;
            _currentImage.SetActive(true);
        }

        /// <summary>
        /// Sets IsTwining, so the pipe no longer counts as free until HandleTwiner or DoReset
        /// clears it.
        /// </summary>
        public void SetIngredientTwiner(IDispenserIngredient ingredient, float twinDuration)
        {
            _ingredient = ingredient;
            _twinStartTime = DateTime.Now;
            _twinDuration = twinDuration;
            IsTwining = true;
        }
    }
}
