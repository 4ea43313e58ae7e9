/*
 * Pools mixer ingredients and drives their life cycle each frame. A drop reuses an inactive
 * ingredient of the same id or spawns one, then grows it from zero scale with physics frozen. When
 * that tween finishes, the ingredient is queued, and the next Update releases it with random
 * velocities. LateUpdate ticks every ingredient, then checks those that hit a bowl: a hit on the
 * target side is judged right or wrong by id, and every hit shrinks away and deactivates. The
 * right and wrong flags are set in LateUpdate and cleared at the end of Update, so they can be
 * read between the two.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using PatrolCafe.Config;
using DG.Tweening;
using DRARITEC.MVC;
using DRARITEC.Audio;

namespace PatrolCafe.Machines.Mixer {
	public class MixerIngredientsModel : IModel {
		const Sound IngredientDropSound = Sound.IngredientDrop;

		readonly ConfigMixer _configMixer;
		readonly MixerIngredientSpawner _mixerIngredientSpawner;
		readonly IMixerIngredientRoot _mixerIngredientRoot;

		readonly List<IMixerIngredient> _ingredients;
		readonly List<MixerIngredientResult> _results;
		readonly List<IMixerIngredient> _ingredientsToSetFalling;

		public MixerIngredientsModel(
				ConfigMixer configMixer,
				MixerIngredientSpawner mixerIngredientSpawner, 
				IMixerIngredientRoot mixerIngredientRoot) {
			_configMixer = configMixer;
			_mixerIngredientSpawner = mixerIngredientSpawner;
			_mixerIngredientRoot = mixerIngredientRoot;

			_ingredients = new List<IMixerIngredient>();
			_results = new List<MixerIngredientResult>();
			_ingredientsToSetFalling = new List<IMixerIngredient>();
		}

		public Ingredient TargetIngredient { get; set; }
		public bool IsTargetIngredientLeft { get; set; }

		public bool IsRightIngredient { get; private set; }
		public bool IsWrongIngredient { get; private set; }
		public bool IsLeftBowl { get; private set; }
		public bool IsAnyIngredientDroped => _ingredients.Any(i => i.IsActive);		

		public List<MixerIngredientResult> Results => _results;

		public void DropIngredient(IngredientId ingredientId) {
			var ingredient = GetMixerIngredient(ingredientId);

			IngredientDropSound.Play();

			// Starting at zero scale and frozen lets the ingredient grow in place at the start
			// position before it can fall.
			ingredient.Scale.Value = Vector3.zero;
			ingredient.SetCanFalling(false);

			DOTween.To(
				() => ingredient.Scale.Value,
				x => ingredient.Scale.Value = x,
				ingredient.ViewScale,
				_configMixer.IngredientDropLatency)
			.OnComplete(() => _ingredientsToSetFalling.Add(ingredient));

			ingredient.TargetPosition.Value = _mixerIngredientRoot.StartPosition;
			ingredient.SetActive(true);
		}

		public void Reset() {			
			foreach (var i in _ingredients) {
				i.SetActive(false);
				i.Update();
			}

			IsRightIngredient = false;
			IsWrongIngredient = false;
		}

		public void Update() {
			// Ingredients whose grow tween finished since the last frame get physics and random
			// velocities here, before the per-ingredient updates run.
			foreach (var i in _ingredientsToSetFalling)
				SetIngredientFalling(i);
			_ingredientsToSetFalling.Clear();

			foreach (var i in _ingredients)
				i.Update();

			IsRightIngredient = false;
			IsWrongIngredient = false;
		}

		public void LateUpdate() {
			foreach (var i in _ingredients)
				i.LateUpdate();

			HandleDownIngredients();
		}

		void HandleDownIngredients() {
			// Ingredients that are already shrinking are skipped, so each hit is counted once.
			var activeDown = _ingredients.Where(i => i.IsDown && !i.IsScaling);
			// Results hold only the catches of the current frame.
			_results.Clear();
			if(!activeDown.Any()) {
				return;
			}

			foreach (var ingredient in activeDown) {
				// Only a hit in the target's bowl is judged. A hit in the other bowl shrinks away
				// without setting either flag.
				if(ingredient.IsLeft == IsTargetIngredientLeft) {
					if(ingredient.IngredientId == TargetIngredient.Id) {
						ingredient.SetPositiveDestrEffectActive();
						IsRightIngredient = true;
					}
					else {
						ingredient.SetNegativeDestrEffectActive();
						IsWrongIngredient = true;
					}
				}

				// When several hits land in one frame, the side of the last one processed wins.
				IsLeftBowl = ingredient.IsLeft;

				ingredient.IsScaling = true;

				DOTween.To(
					getter: () => ingredient.Scale.Value,
					setter: x => ingredient.Scale.Value = x,
					endValue: Vector3.zero,
					duration: 1f)
				.OnComplete(() => ingredient.SetActive(false));

				// The flag records whether the bowl side matched the target side, not whether the
				// id matched.
				_results.Add(new MixerIngredientResult(ingredient.IngredientId, ingredient.IsLeft == IsTargetIngredientLeft));
			}
		}

		IMixerIngredient GetMixerIngredient(IngredientId ingredientId) {
			// Reuse needs both an inactive ingredient and the same id. Otherwise a new one is
			// spawned and kept in the list for later reuse.
			var inactive = _ingredients.FirstOrDefault(i => !i.IsActive && i.IngredientId == ingredientId);
			if (inactive != null)
				return inactive;

			var ingredient = _mixerIngredientSpawner.Create(ingredientId);
			_ingredients.Add(ingredient);

			return ingredient;
		}

		void SetIngredientFalling(IMixerIngredient ingredient) {
			ingredient.SetCanFalling(true);

			SetVelocity(ingredient);
			SetVelocityAngular(ingredient);
		}

		void SetVelocity(IMixerIngredient ingredient) {
			if(_configMixer.VelocityHorizontalMax <= 0f) {
				ingredient.Velocity.Value = Vector3.zero;
				return;
			}

			var x = GetRandomFloatWithRandomSign(_configMixer.VelocityHorizontalMin, _configMixer.VelocityHorizontalMax);
			ingredient.Velocity.Value = new Vector3(x, 0f, 0f);
		}

		void SetVelocityAngular(IMixerIngredient ingredient) {
			if(_configMixer.VelocityAngularMax == Vector3.zero) {
				ingredient.VelocityAngular.Value = Vector3.zero;
				return;
			}

			var x = GetRandomFloatWithRandomSign(_configMixer.VelocityAngularMin.x, _configMixer.VelocityAngularMax.x);
			var y = GetRandomFloatWithRandomSign(_configMixer.VelocityAngularMin.y, _configMixer.VelocityAngularMax.y);
			var z = GetRandomFloatWithRandomSign(_configMixer.VelocityAngularMin.z, _configMixer.VelocityAngularMax.z);
			ingredient.VelocityAngular.Value = new Vector3(x, y, z);
		}

		float GetRandomFloatWithRandomSign(float min, float max) {
			// Example: min 1 and max 3 give a magnitude in [1, 3], negated about half the time, so
			// the result lies in [-3, -1] or [1, 3].
			var value = Random.Range(min, max);
			if(Random.value < 0.5)
				value *= -1f;
			return value;
		}
	}
}
