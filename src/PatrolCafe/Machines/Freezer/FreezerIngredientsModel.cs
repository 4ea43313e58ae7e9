/*
 * Model for the freezer's stream of ingredients. SpawnIngredient reuses an inactive ingredient
 * with the same id, or builds a new one through the spawner, then places it at the spawn point.
 * StartMoving and StopMoving switch movement for all of them. Each LateUpdate turns ingredients
 * marked as out into results. A claw catch is compared with TargetIngredient: it plays the correct
 * or error sound, can set LastCorrectIngredientId, and lights the check indicator for 500 ms.
 * Results and LastCorrectIngredientId are reset in every LateUpdate, so they describe only that
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Audio;
using DRARITEC.MVC;
using PatrolCafe.Config;

namespace PatrolCafe.Machines.Freezer
{
	/// <summary>
	/// Pairs an ingredient id with whether that claw grab matched the target ingredient.
	/// </summary>
	public struct FreezerIngredientsResult
	{
		private readonly IngredientId _ingredientId;
		private readonly bool _isCorrect;

		public FreezerIngredientsResult( IngredientId ingredientId, bool isCorrect )
		{
			_ingredientId = ingredientId;
			_isCorrect = isCorrect;
		}

		public IngredientId Id { get { return _ingredientId; } }
		public bool IsCorrect { get { return _isCorrect; } }
	}

	public class FreezerIngredientsModel : IModel
	{
		private const Sound CorrectSound = Sound.Correct;
		private const Sound ErrorSound = Sound.Error;
		/// <summary>
		/// Milliseconds the check indicator stays on after a claw catch, measured against
		/// DateTime.Now in LateUpdate.
		/// </summary>
		private const int ResetIndicatorTime = 500;

		private readonly FreezerIngredientsSpawner _dispenserIngredientSpawner;
		/// <summary>
		/// Pool of every ingredient created so far. Entries are deactivated rather than removed,
		/// and GetIngredient reuses them.
		/// </summary>
		private readonly List<FreezerIngredient> _ingredients;
		private readonly List<FreezerIngredientsResult> _results;

		private readonly FreezerSpawnPointHolder _spawnPointHolder;
		private DateTime _checkerTime;

		public FreezerIngredientsModel(FreezerIngredientsSpawner mixerIngredientSpawner,
			FreezerSpawnPointHolder spawnPointHolder)
		{
			_dispenserIngredientSpawner = mixerIngredientSpawner;
			_spawnPointHolder = spawnPointHolder;
			_ingredients = new List<FreezerIngredient>();
			_results = new List<FreezerIngredientsResult>();
		}

		public Ingredient TargetIngredient { get; set; }

		public FreezerIngredient FirstTargetActiveIngredient
		{
			get
			{
				// Returns null when no active ingredient has the target's id.
				return _ingredients.FirstOrDefault( i => i.IsActive && i.IngredientId == TargetIngredient.Id );
			}
		}

		public bool IsCheckIndicatorActive { get; private set; }
		public bool IsCorrectLastIngredient { get; private set; }
		public bool IsMoving { get; private set; }
		public IngredientId LastCorrectIngredientId { get; private set; }

		public List<FreezerIngredientsResult> Results { get { return _results; } }

		public void Update()
		{
			foreach( FreezerIngredient ingredient in _ingredients )
			{
				ingredient.Update();
			}
		}

		public void LateUpdate()
		{
			foreach( FreezerIngredient ingredient in _ingredients )
			{
				ingredient.LateUpdate();
			}

			if( IsCheckIndicatorActive )
			{
				// For example, after a catch at time t, a frame at t+520 ms gives 520 ≥ 500 and
				// turns the indicator off, while a frame at t+300 ms keeps it on.
				double ms = DateTime.Now.Subtract( _checkerTime ).TotalMilliseconds;
				if( ms >= ResetIndicatorTime )
				{
					IsCheckIndicatorActive = false;
				}
			}

			// Reset before HandleOutIngredients, so it only holds an id set by a correct claw
			// catch in this same frame.
			LastCorrectIngredientId = IngredientId.None;
			HandleOutIngredients();
		}

		public void SpawnIngredient( IngredientId ingredientId )
		{
			FreezerIngredient ingredient = GetIngredient( ingredientId );
			if( ingredient == null )
			{
				return;
			}

			ingredient.StartPosition = _spawnPointHolder.SpawnPoint;
			// A new spawn takes on the current movement state, so an ingredient spawned while
			// moving starts moving at once.
			ingredient.SetIsMoving( IsMoving );

			ingredient.SetActive( true );
		}

		public void Reset()
		{
			foreach( FreezerIngredient ingredient in _ingredients )
			{
				ingredient.SetActive( false );
				ingredient.Update();
			}
		}

		public void SetTargetIngredient( Ingredient ingredient )
		{
			TargetIngredient = ingredient;
		}

		public void StartMoving()
		{
			foreach( FreezerIngredient ingredient in _ingredients )
			{
				ingredient.SetIsMoving( true );
			}
			IsMoving = true;
		}

		public void StopMoving()
		{
			foreach( FreezerIngredient ingredient in _ingredients )
			{
				ingredient.SetIsMoving( false );
			}

			IsMoving = false;
		}

		private void HandleOutIngredients()
		{
			// This is a lazy query. Any evaluates it, and the foreach evaluates it again after
			// Clear. Deactivating items inside the loop does not break enumeration because the
			// list itself is not changed.
			IEnumerable<FreezerIngredient> fallenOutIngredients =
				_ingredients.Where( i => i.IsActive && i.IsOut );

			// Results hold only the grabs of the current frame.
			_results.Clear();
			if( !fallenOutIngredients.Any() )
			{
				return;
			}

			foreach( FreezerIngredient fallenOutIngredient in fallenOutIngredients )
			{
				FreezerIngredient ingredient = fallenOutIngredient;
				// Every out ingredient is deactivated, claw or not, and goes back to the pool.
				// Only claw catches are scored.
				ingredient.SetActive( false );

				if( ingredient.IsClaw )
				{
					IsCheckIndicatorActive = true;
					// For example, with target Lemon and a claw grab of Nut,
					// IsCorrectLastIngredient is false, the error sound plays, and the result
					// added is (Nut, false).
					IsCorrectLastIngredient = ingredient.IngredientId == TargetIngredient.Id;
					if( IsCorrectLastIngredient )
					{
						LastCorrectIngredientId = ingredient.IngredientId;
						CorrectSound.Play();
					}
					else
					{
						ErrorSound.Play();
					}
					_checkerTime = DateTime.Now;

					if( ingredient.IsClaw )
					{
						_results.Add( new FreezerIngredientsResult( fallenOutIngredient.IngredientId, IsCorrectLastIngredient ) );
					}
				}
			}
		}

		private FreezerIngredient GetIngredient( IngredientId ingredientId )
		{
			FreezerIngredient alreadyExisted =
				_ingredients.FirstOrDefault( i => !i.IsActive && i.IngredientId == ingredientId );

			if( alreadyExisted != null )
			{
				return alreadyExisted;
			}

			FreezerIngredient ingredient = _dispenserIngredientSpawner.Create( ingredientId );
			_ingredients.Add( ingredient );

			return ingredient;
		}
	}
}
