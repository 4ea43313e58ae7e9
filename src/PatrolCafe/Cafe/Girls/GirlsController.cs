/*
 * Owns every girl controller and updates them each frame after GirlsModel. The constructor spawns
 * a controller for each girl that progress marks available and registers her with GirlsModel,
 * which picks her actions. Plot girls are spawned on demand in Plot state and stay outside
 * GirlsModel until UnplotGirl hands them over. LateUpdate also watches the full-version purchase
 * and then unlocks and spawns the purchasable girls that are still unavailable.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using System.Linq;
using Assets.Scripts.Ui;
using PatrolCafe.Chars;
using PatrolCafe.Config;
using PatrolCafe.Purchasing;
using PatrolCafe.Quests;
using PatrolCafe.Ui;
using UnityEngine;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Cafe.Girls
{
	public class GirlsController : IController, IPlotCharacterSpawner
	{
		private readonly GirlsSpawner _spawner;
		private readonly GirlsModel _model;
		private readonly List<GirlController> _girls = new List<GirlController>();
		private readonly IGirlsProgress _progress;
		/// <summary>
		/// Receives the writes when offer girls are unlocked, while availability checks in
		/// SpawnGirls and CheckPurchase read _progress.
		/// </summary>
		private readonly GirlsProgress _constGirlsProgress;
		private readonly IQuestsProgress _questsProgress;
		private readonly IPurchaseInfoProvider _purchaseProvider;
		private readonly ConfigPurchase _configPurchase;
		private readonly ITimeProvider _timeProvider;
		private readonly IDressroomModel _dressroom;
		private readonly QuestsModel _questsModel;

		public GirlsController(
			GirlsSpawner spawner, 
			GirlsModel model,
			IGirlsProgress progress,
			GirlsProgress constGirlsProgress,
			IQuestsProgress questsProgress,
			IPurchaseInfoProvider purchaseProvider,
			ConfigPurchase configPurchase,
			ITimeProvider timeProvider, 
			IDressroomModel dressroom,
			QuestsModel questsModel)
		{
			_spawner = spawner;
			_model = model;
			_progress = progress;
			_constGirlsProgress = constGirlsProgress;
			_questsProgress = questsProgress;
			_purchaseProvider = purchaseProvider;
			_configPurchase = configPurchase;
			_timeProvider = timeProvider;
			_dressroom = dressroom;
			_questsModel = questsModel;

			IsFullVersionPurchased = new ChangableProperty<bool>();
			
			// Girls are spawned inside the constructor, so the spawner, progress and GirlsModel
			// must be usable before this controller exists.
			SpawnGirls();
		}

		private ChangableProperty<bool> IsFullVersionPurchased { get; set; }
		
		public void Update()
		{
			_model.Update();
			
			foreach (var girl in _girls)
				girl.Update();
		}

		public void LateUpdate()
		{
			_model.LateUpdate();

			foreach (var girl in _girls)
				girl.LateUpdate();
			
			CheckPurchase();
		}

		public bool CanSpawnPlotCharacter(Characters character)
		{
			return character.GetGirlFromCharacters() != Girls.None;
		}

		public void UnplotGirl(Girls girl)
		{
			// Prefers the controller of that girl in Plot state, falling back to the first
			// controller for that girl if none is in Plot state.
			var girlController = _girls.FirstOrDefault(x => x.Model.Girl == girl && x.Model.State.Value == GirlStates.Plot)
				?? _girls.FirstOrDefault(x => x.Model.Girl == girl);

			if (girlController == null)
			{
				Debug.LogError($"There is no {girl.ToString()} in scene. Nobody to unplot");
				return;
			}

			var model = girlController.Model;

			if (model.State.Value != GirlStates.Plot)
			{
				Debug.LogWarning($"{girl.ToString()} is not in Plot state. Skip.");
				return;
			}
			
			// Returning the state to None and clearing way points lets GirlsModel pick a new
			// action for her on its next Update.
			model.SetState(GirlStates.None);
			model.SetWayPoints(null);
			_model.AddGirl(model);
		}

		public void SpawnPlotCharacter(Characters character, WayPoint initPoint)
		{
			var girl = character.GetGirlFromCharacters();
			
			// The controller joins _girls but not GirlsModel, so no automatic action is picked for
			// her, and it is not checked against existing controllers for the same girl.
			var controller = _spawner.MakeNewGirlController(girl, initPoint);
			controller.Model.SetState(GirlStates.Plot);
			_girls.Add(controller);
		}

		public IMoveableModel GetPlotCharacter(Characters character)
		{
			var girl = character.GetGirlFromCharacters();
			var controller = _girls.FirstOrDefault(x => x.Model.Girl == girl && x.Model.State.Value == GirlStates.Plot);
			
			// Throws when no controller for that girl is in Plot state, so SpawnPlotCharacter must
			// run first.
			if (controller == null)
				throw new System.NullReferenceException($"There is no girl {girl} in Plot state or she is not in Plot state");

			if (!_progress.IsGirlAvailable(girl))
				_progress.UpdateGirlLevel(girl);
			
			return controller.Model;
		}

		public void DenyStates(IEnumerable<GirlStates> states)
		{
			_model.DenyStates(states);
		}

		private void SpawnGirls()
		{
			foreach (Girls girl in System.Enum.GetValues(typeof(Girls)))
			{
				if (girl == Girls.None)
					continue;

				if (!_progress.IsGirlAvailable(girl))
					continue;
				
				SpawnGirl(girl);
			}
		}

		private void SpawnGirl(Girls girl)
		{
			// Any existing controller for the girl, including a plot one, stops a second spawn.
			if (_girls.Exists(x => x.Model.Girl == girl))
				return;

			var controller = _spawner.MakeNewGirlController(girl);
			_girls.Add(controller);
			_model.AddGirl(controller.Model);
		}

		private void CheckPurchase()
		{
			IsFullVersionPurchased.Value = _purchaseProvider.IsFullVersionPurchased;

			// The remaining steps run only when the purchase flag changed this frame and is now
			// true, the offer quest is completed, a quest is current, and at least one unlockable
			// girl is still unavailable.
			if (!IsFullVersionPurchased.IsChanged)
				return;

			if (!IsFullVersionPurchased.Value)
				return;

			if (!_questsProgress.IsQuestCompleted(_configPurchase.OfferQuestId))
				return;

			if (_questsModel.CurrentQuestId == Config.Quests.QuestIds.None)
				return;

			if (ArePurchasableGirlsAvailable())
				return;

			SpawnOfferGirls();
			// Reset is reached only after offer girls are spawned; every earlier return leaves the
			// flag as it is.
			IsFullVersionPurchased.Reset();
		}

		private bool ArePurchasableGirlsAvailable()
		{
			// For an empty UnlockableGirls list All is true, so nothing is spawned.
			return _configPurchase.UnlockableGirls.All(g => _progress.IsGirlAvailable(g));
		}

		private void SpawnOfferGirls()
		{
			foreach (var g in _configPurchase.UnlockableGirls)
			{
				if (_constGirlsProgress.IsGirlAvailable(g))
					continue;

				// Each newly unlocked girl is marked available, levelled, given the current gift
				// call time, spawned and shown in the dressroom.
				_constGirlsProgress.SetGirlAvailable(g);
				_constGirlsProgress.UpdateGirlLevel(g);
				_constGirlsProgress.SetLastGiftCallTime(g, _timeProvider.Now);
				
				SpawnGirl(g);
				
				_dressroom.SetVisible(g, true);
			}
		}
	}
}
