/*
 * Picks and assigns actions for the girls registered through AddGirl and shows the windows they
 * open. Update retunes their navigation area mask and plays a happy reaction when an award was
 * given. For each girl in state None it draws a weighted random next state: roaming to a free idle
 * point, clearing a dirty table, or serving an occupied one. LateUpdate first releases closed
 * windows, paying out gift ingredients, then reacts to each girl's tray and click flags.
 */
using DRARITEC.MVC.Properties;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Generic.Extensions;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Time;
using PatrolCafe.Ui;
using UnityEngine;
using Random = System.Random;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Cafe.Girls
{
	public class GirlsModel : IWardrobeModel
	{
		private readonly List<IGirlModel> _girls = new List<IGirlModel>();

		private readonly PatrolCafe.PlayerProgress.MagicIngredientsProgress _magicIngredientsProgress;
		private readonly IPurchaseInfoProvider _purchaseInfoProvider;

		private readonly WindowsSpawner _windowsSpawner;
		private readonly WindowsContainer _windowsContainer;
		private readonly GirlsNavigationModel _navigation;
		private readonly ConfigGirls _configGirls;
		private readonly AwardHandler _awardHandler;
		private readonly ITableProvider _tableProvider;
		private readonly IGirlsProgress _girlsProgress;
		private readonly Random _random;
		private readonly ITimeProvider _timeProvider;

		private GirlWindowController _girlWindow;
		private LevelUpWindowController _levelUpWindow;
		private GiftWindowController _giftWindow;

		/// <summary>
		/// Null means no state is filtered; DenyStates replaces the whole set.
		/// </summary>
		private IEnumerable<GirlStates> _deniedStates;

		public GirlsModel(GirlsNavigationModel navigation, ConfigGirls configGirls, ConfigClothes configClothes, 
			AwardHandler awardHandler, ITableProvider tableProvider, 
			WindowsSpawner windowsSpawner, WindowsContainer windowsContainer, 
			ITimeProvider timeProvider, IGirlsProgress girlsProgress,
			IQuestsProgress questsProgress, IPurchaseInfoProvider purchaseInfoProvider, MagicIngredientsProgress magicIngredientsProgress)
		{
			_navigation = navigation;
			_configGirls = configGirls;
			_timeProvider = timeProvider;
			_awardHandler = awardHandler;
			_tableProvider = tableProvider;
			_windowsSpawner = windowsSpawner;
			_windowsContainer = windowsContainer;
			_girlsProgress = girlsProgress;
			_purchaseInfoProvider = purchaseInfoProvider;
			_magicIngredientsProgress = magicIngredientsProgress;

			_random = new Random();

			var questId = configClothes.OpenQuestId;
			
			// Both flags are read once here and have no other setter, so completing the quest
			// later does not open windows or bubbles for this model.
			AreWindowsAllowed = questsProgress.IsQuestCompleted(questId);
			AreBubblesAllowed = questsProgress.IsQuestCompleted(questId);
		}

		private bool IsGirlWindowClosed => _girlWindow != null && _girlWindow.IsClosed;
		private bool IsLevelUpWindowClosed => _levelUpWindow != null && _levelUpWindow.IsClosed;
		private bool IsGiftClosed => _giftWindow != null && _giftWindow.IsClosed;
		private bool AreWindowsAllowed { get; set; }
		private bool AreBubblesAllowed { get; set; }

		public void AddGirl(IGirlModel girl)
		{
			_girls.Add(girl);
			// Each girl takes the bubble flag at the moment she is added.
			girl.AreBubblesAllowed = AreBubblesAllowed;
		}

		public void Update()
		{
			CheckNavigationMask();
			
			foreach (var girl in _girls)
			{
				// The award flag is checked for every girl and reset only after the loop, so all
				// girls react to the same award.
				if (_awardHandler.IsAwardGiven.IsChanged)
					DoHappyAction(girl);

				// Only idle girls get a new action; DoHappyAction above may have just set a girl
				// to Happy, so she is skipped.
				if (girl.State.Value != GirlStates.None)
					continue;
				
				PeekNextAction(girl);
			}

			_awardHandler.ResetIsAwardGiven();
		}

		public void LateUpdate()
		{
			// Closed windows are released before click flags are handled, so a window closed this
			// frame can be reopened in the same LateUpdate.
			CheckGirlWindow();
			CheckLevelUpWindow();
			CheckGiftWindow();
			
			foreach (var girl in _girls)
			{
				if (girl.NeedsTrayTableChange)
					RenewTrayTable(girl);

				if (girl.IsClicked)
					ShowGirlWindow(girl.GirlGiftModel, girl.Girl);

				if (girl.IsLevelUpClicked)
					ShowNewLevelWindow(girl.Girl);

				if (girl.IsGiftClicked)
					ShowGiftWindow(girl.Girl);
			}
		}

		public void PauseGirl(Girls girl, bool isPaused)
		{
			var g = _girls.FirstOrDefault(x => x.Girl == girl);

			if (g == null)
				return;
			
			g.Pause(isPaused);
		}

		public void UpdateDress(Girls girl, ClothesTypes dress)
		{
			var g = GetGirl(girl);

			if (g == null)
				return;
			
			g.UpdateDress(dress);
		}

		public void UpdateHair(Girls girl, ClothesTypes hair)
		{
			var g = GetGirl(girl);

			if (g == null)
				return;
			
			g.UpdateHair(hair);
		}

		public void DenyStates(IEnumerable<GirlStates> states)
		{
			_deniedStates = states;
		}
		
		private static void DoHappyAction(IGirlModel girl)
		{
			var state = girl.State.Value;

			// Girls busy with a tray or an order, already happy, or paused are left alone.
			if (state == GirlStates.Tray ||
				state == GirlStates.Order ||
				state == GirlStates.Happy ||
				girl.IsPaused.Value)
				return;
			
			girl.SetState(GirlStates.Happy);
			// The happy state keeps her current destination as the only way point.
			girl.SetWayPoints(new[] {girl.CurrentDestination});
		}

		private void PeekNextAction(IGirlModel girl)
		{			
			IEnumerable<GirlStateWeight> states = _configGirls.StateWeights;
			
			// A girl just back from a tray run cannot draw Tray again; First requires StateWeights
			// to hold a Tray entry.
			if (girl.PrevState == GirlStates.Tray)
			{
				var trayState = states.First(x => x.State == GirlStates.Tray);
				states = states.Except(new[] {trayState});
			}

			if (_deniedStates != null)
			{
				var except = states.Where(x => _deniedStates.Contains(x.State));
				states = states.Except(except);
			}

			// Example: weights Roam 5, Tray 3, Order 2 with PrevState Tray and Order denied leave
			// only Roam; if every entry is removed, stateKind stays None, no case matches and the
			// girl is tried again next Update.
			var stateKind = GirlStates.None;

			if (states.Any())
			{
				var stateKindWeight = _random.Element(states, x => x.Weight);
				
				if(stateKindWeight != null)
					stateKind = stateKindWeight.State;
			}

			switch (stateKind)
			{
				case GirlStates.Roam:
				{
					SetRoamState(girl);
					break;
				}
				case GirlStates.Tray:
				{
					if (SetTrayState(girl))
						return;
					
					// If there is no dirty tables - go roaming
					SetRoamState(girl);
					break;
				}
				case GirlStates.Order:
				{
					if (SetOrderState(girl))
						return;
					
					// If there is no occupied tables - go roaming
					SetRoamState(girl);
					break;
				}
			}
		}

		private void SetRoamState(IGirlModel girl)
		{
			if (girl.State.Value == GirlStates.Roam)
				return;
			
			var wayPoint = GetFreeWayPoint(_girls, _navigation.IdleWayPoints);

			// With no free idle point the girl keeps her state and is tried again on a later
			// Update.
			if (wayPoint == null)
				return;
			
			girl.SetState(GirlStates.Roam);
			girl.SetWayPoints(new []{wayPoint});
		}

		private bool SetOrderState(IGirlModel girl)
		{
			if (girl.State.Value == GirlStates.Order)
				return true;
			
			// Tables already claimed or served by a girl are skipped, and a girl coming from an
			// order does not take the same table twice in a row.
			var tables = _tableProvider.GetAllTablesByState(TableStates.Occupied)
				.Where(x => !x.IsOccupiedByGirl && !x.IsServedByGirl);
			
			if (girl.PrevState == GirlStates.Order)
				tables = tables.Except(new[] { girl.PrevTable });

			var table = tables.RandomElement();

			if (table == null)
				return false;

			var wayPoint = table.GirlsTablePoint;
			
			girl.SetState(GirlStates.Order);
			girl.SetWayPoints(new[] {wayPoint});
			// Occupying and marking the table served keeps other girls from picking it in this
			// filter.
			girl.OccupyTable(table);
			girl.MarkTableServed(table);
			
			return true;
		}

		private bool SetTrayState(IGirlModel girl)
		{
			if (girl.State.Value == GirlStates.Tray)
				return true;
			
			var table = _tableProvider.GetAllTablesByState(TableStates.Dirty)
				.Where(x => !x.IsOccupiedByGirl)
				.RandomElement();
			
			if (table == null)
				return false;
			
			var tablePoint = table.GirlsTablePoint;
			
			girl.SetState(GirlStates.Tray);
			// The route goes bar counter, table, bar counter; the table is occupied so no other
			// girl takes the same tray.
			girl.SetWayPoints(new[] {_navigation.BarCounterPoint, tablePoint, _navigation.BarCounterPoint});
			girl.OccupyTable(table);

			return true;
		}

		private void RenewTrayTable(IGirlModel girl)
		{
			// Her current table is freed before the search, so it can be picked again if it is
			// still dirty and unclaimed; with no candidate she keeps her route and holds no table.
			girl.FreeTable();
			
			var table = _tableProvider.GetAllTablesByState(TableStates.Dirty)
				.Where(x => !x.IsOccupiedByGirl)
				.RandomElement();
			
			if (table == null)
				return;
			
			var point = table.GirlsTablePoint;
			
			girl.OccupyTable(table);
			girl.RenewTablePoint(point);
		}

		private void CheckGirlWindow()
		{
			if (!IsGirlWindowClosed)
				return;

			_girlWindow = null;
		}

		private void CheckLevelUpWindow()
		{
			if (!IsLevelUpWindowClosed)
				return;

			_levelUpWindow = null;
		}

		private void CheckGiftWindow()
		{
			if (!IsGiftClosed)
				return;

			// A gift window closed without its get button pays nothing.
			if (!_giftWindow.Model.IsGetGiftButtonClicked)
			{
				_giftWindow = null;
				
				return;
			}

			var ingredientId = _giftWindow.Model.Ingredient.Id;
			// The ingredient count depends on whether the full version is bought; the girl's last
			// gift call time is then set to now.
			var count = _purchaseInfoProvider.IsFullVersionPurchased 
				? _configGirls.GiftIngredientsCountFullVersion 
				: _configGirls.GiftIngredientsCount;
			_magicIngredientsProgress.AddIngredients(ingredientId, count);
			
			_girlsProgress.SetLastGiftCallTime(_giftWindow.Model.Girl, _timeProvider.Now);

			_giftWindow = null;
		}

		private void ShowGirlWindow(GirlGiftModel girlGiftModel, Girls girl)
		{
			// Every window kind is blocked while windows are disallowed, while a tutorial fader
			// window exists, or while one of the same kind is still tracked.
			if (!AreWindowsAllowed)
				return;
			
			var fader = _windowsContainer.GetWindow<TutorialFaderWindowController>();

			if (fader != null)
				return;
			
			if (_girlWindow != null)
				return;
			
			var windowData = new GirlWindowData(girl, girlGiftModel);
			_girlWindow = _windowsSpawner.CreateWithData<GirlWindowController, GirlWindowData>(windowData);
		}

		private void ShowNewLevelWindow(Girls girl)
		{
			if (!AreWindowsAllowed)
				return;
			
			var fader = _windowsContainer.GetWindow<TutorialFaderWindowController>();

			if (fader != null)
				return;
			
			if (_levelUpWindow != null)
				return;
			
			var levelUpWindowData = new LevelUpWindowData(_girlsProgress.Level, girl);
			_levelUpWindow = _windowsSpawner.CreateWithData<LevelUpWindowController, LevelUpWindowData>(levelUpWindowData);
		}
		
		private void ShowGiftWindow(Girls girl)
		{
			if (!AreWindowsAllowed)
				return;

			var fader = _windowsContainer.GetWindow<TutorialFaderWindowController>();

			if (fader != null)
				return;
			
			if (_giftWindow != null)
				return;
			
			var giftWindowData = new GiftWindowData(girl);
			_giftWindow = _windowsSpawner.CreateWithData<GiftWindowController, GiftWindowData>(giftWindowData);
		}

		private static WayPoint GetFreeWayPoint(IEnumerable<IGirlModel> girls, IEnumerable<WayPoint> idleWayPoints)
		{
			// Destinations of all registered girls count as taken, the asking girl's included, so
			// this method does not send two registered girls to the same idle point.
			var occupiedPoints = girls
				.Where(x => x.CurrentDestination != null)
				.Select(x => x.CurrentDestination);
			
			var availablePoints = idleWayPoints.Except(occupiedPoints);
			
			return availablePoints.RandomElement();
		}

		private IGirlModel GetGirl(Girls girl)
		{
			return _girls.FirstOrDefault(g => g.Girl == girl);
		}
		
		private void CheckNavigationMask()
		{
			// The mask is pushed to girls only on frames where the navigation model reports a
			// change.
			if (!_navigation.CurrentAreaMask.IsChanged)
				return;

			var mask = _navigation.CurrentAreaMask.Value;
			
			foreach (var girl in _girls)
				girl.SetAreaMask(mask);
		}
	}
}
