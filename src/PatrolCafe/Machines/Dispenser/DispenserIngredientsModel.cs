using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Audio;
using DRARITEC.Generic.Extensions;
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    /// <summary>
    /// Runs the dispenser's ingredient drops. DropIngredient reuses or spawns an ingredient, places
    /// it at a free pipe and gives it a random downward velocity; the pipe enables it after
    /// DropDelay. Update and LateUpdate drive the pipes and every ingredient each frame. After the
    /// ingredients' late update, HandleDownIngredients deactivates landed ingredients, plays
    /// sounds, judges catches against TargetIngredient and rebuilds Results. Reset deactivates all
    /// ingredients and frees the pipes.
    /// </summary>
    public class DispenserIngredientsModel : IModel
    {
        private const Sound IngredientDropSound = Sound.IngredientDrop;
        private const Sound DispencerHitSound = Sound.DispenserHitCup;
        private const Sound CorrectSound = Sound.Correct;
        private const Sound ErrorSound = Sound.Error;

        private readonly DispenserIngredientSpawner _dispenserIngredientSpawner;
        private readonly DispenserIngredientRoot _dispenserIngredientRoot;
        private readonly ConfigDispenser _configDispenser;
        /// <summary>
        /// Pool of every ingredient ever spawned; entries are reused, never removed.
        /// </summary>
        private readonly List<IDispenserIngredient> _ingredients;
        private readonly List<DispenserIngredientResult> _results;

        /// <summary>
        /// Time of the last catch; the check indicator stays on for one second after it.
        /// </summary>
        private DateTime _checkerTime;

        public Ingredient TargetIngredient { get; set; }

        public Vector3 FirstDropedIngredient
        {
            get
            {
                // Returns the first ingredient still falling, or Vector3.zero when none is.
                var firstIngredient = _ingredients.FirstOrDefault(i => i.IsActive && !i.IsDown);
                return firstIngredient != null ? firstIngredient.Position : Vector3.zero;
            }
        }

        public bool IsCheckIndicatorActive { get; private set; }
        public bool IsCorrectLastIngredient { get; private set; }

        public bool HasFreePipe => _dispenserIngredientRoot.HasFreePipe;
        public float AdditionalDrag { get; set; }

        public bool IsAnyIngredientDroped => _ingredients.Any(i => i.IsActive);

        /// <summary>
        /// True while any pooled ingredient is claimed for a drop and not yet released by its pipe.
        /// </summary>
        public bool IsIngredientDropInitialized => _ingredients.Any(i => !i.IsReadyToDrop);

        public List<DispenserIngredientResult> Results => _results;

        public DispenserIngredientsModel(
            DispenserIngredientSpawner dispenserIngredientSpawner,
            DispenserIngredientRoot dispenserIngredientRoot,
            ConfigDispenser configDispenser)
        {
            _dispenserIngredientSpawner = dispenserIngredientSpawner;
            _dispenserIngredientRoot = dispenserIngredientRoot;
            _ingredients = new List<IDispenserIngredient>();
            _results = new List<DispenserIngredientResult>();
            _configDispenser = configDispenser;
        }

        public void Update()
        {
            _dispenserIngredientRoot.DoUpdate();

            foreach (var ingredient in _ingredients)
            {
                // Reapplied every frame as config drag plus AdditionalDrag, so changes to
                // AdditionalDrag take effect on falling ingredients.
                ingredient.Drag.Value = _configDispenser.Drag + AdditionalDrag;
                ingredient.Update();
            }
        }

        public void LateUpdate()
        {
            foreach (var ingredient in _ingredients)
            {
                ingredient.LateUpdate();
            }

            if (IsCheckIndicatorActive)
            {
                // With a catch at time T, the indicator turns off in the first late update at or
                // after T + 1 s.
                if (DateTime.Now.Subtract(_checkerTime).TotalSeconds >= 1)
                {
                    IsCheckIndicatorActive = false;
                }
            }

            HandleDownIngredients();
        }

        public void DropIngredient(IngredientId ingredientId)
        {
            var ingredient = GetIngredient(ingredientId);

            // GetIngredient always returns an ingredient, either pooled or newly spawned.
            if (ingredient == null) return;

            SoundExtensions.Play(IngredientDropSound);

            var notTwiningIndicator = _dispenserIngredientRoot.GetRandomNotTwiningIndicator();

            ingredient.TargetPosition.Value = Vector3.zero;
            ingredient.TargetPosition.Value = _dispenserIngredientRoot.GetStartPosition(notTwiningIndicator);
            // The ingredient stays inactive here; the chosen pipe activates it after DropDelay
            // seconds.
            _dispenserIngredientRoot.SetNewPicture(notTwiningIndicator, ingredient, _configDispenser.DropDelay);

            ingredient.IsReadyToDrop = false;
            ingredient.Drag.Value = _configDispenser.Drag;
            SetVelocity(ingredient);
        }

        public void Reset()
        {
            _dispenserIngredientRoot.DoReset();

            foreach (var ingredient in _ingredients)
            {
                ingredient.SetActive(false);
                ingredient.IsReadyToDrop = true;
                // Calling Update right away passes the deactivation on without waiting for the
                // next Update call.
                ingredient.Update();
            }
        }

        public void SetTargetIngredient(Ingredient ingredient)
        {
            TargetIngredient = ingredient;
            // TargetIngredient must be set before any catch is judged, because
            // HandleDownIngredients reads its Id.
            _dispenserIngredientRoot.SetNewCheckerPipePicture(ingredient.Id);
        }

        private void SetVelocity(IDispenserIngredient ingredient)
        {
            // A maximum of zero or less turns off the random push, so the ingredient starts with
            // zero velocity.
            if (_configDispenser.IngredientVelocityMax <= 0f)
            {
                ingredient.SetVelocity(0f);
                return;
            }

            // With a minimum of 1 and a maximum of 3, the speed falls in [1, 3] and the velocity
            // in [-3, -1] along Y.
            var velocity = UnityEngine.Random.Range(_configDispenser.IngredientVelocityMin, _configDispenser.IngredientVelocityMax);

            ingredient.SetVelocity(-velocity);
        }

        private void HandleDownIngredients()
        {
            // The query is lazy and runs again in the foreach; each item is tested before the loop
            // deactivates it.
            var downIngredients = _ingredients.Where(i => i.IsDown && i.IsActive);

            // Results hold only the current frame's landings, so callers must read them in the
            // same frame as the landing.
            _results.Clear();
            if (!downIngredients.Any())
            {
                return;
            }

            foreach (var ingredient in downIngredients)
            {
                var tmpIngredient = ingredient;

                // Every landed ingredient is hidden; only a correct catch is shown again, at the
                // checker pipe.
                tmpIngredient.SetActive(false);

                if (tmpIngredient.IsCatcher)
                {
                    // Catches flagged as the cup produce no sound, no result and no indicator.
                    if (tmpIngredient.IsCup) continue;

                    IsCorrectLastIngredient = tmpIngredient.Id == TargetIngredient.Id;

                    SoundExtensions.Play(DispencerHitSound);

                    if (IsCorrectLastIngredient)
                    {
                        tmpIngredient.TargetPosition.Value = _dispenserIngredientRoot.GetCheckerPipePosition();
                        tmpIngredient.SetActive(true);

                        SoundExtensions.Play(CorrectSound);
                    }
                    else
                    {
                        SoundExtensions.Play(ErrorSound);
                    }

                    // One result per judged catch, correct or not.
                    _results.Add(new DispenserIngredientResult(ingredient.Id, IsCorrectLastIngredient));

                    IsCheckIndicatorActive = true;
                    _checkerTime = DateTime.Now;
                }
            }
        }

        private IDispenserIngredient GetIngredient(IngredientId ingredientId)
        {
            // Reuses only an ingredient that is inactive, has the same id and was released by its
            // pipe or by Reset.
            var freeIngredient = _ingredients.FirstOrDefault(i => !i.IsActive && i.Id == ingredientId && i.IsReadyToDrop);

            if (freeIngredient != null)
            {
                freeIngredient.IsReadyToDrop = false;
                return freeIngredient;
            }

            var newIngredient = _dispenserIngredientSpawner.Create(ingredientId);

            _ingredients.Add(newIngredient);

            // Solver multipliers are applied only to new ingredients, since the view multiplies
            // its counts on every call; pooled ones keep theirs.
            newIngredient.SetPhysicSolvers(_configDispenser.SolverIterations, _configDispenser.SolverVelocityIterations);
            newIngredient.IsReadyToDrop = false;

            return newIngredient;
        }
    }
}
