/*
 * Gathers the game state the cafe HUD shows and opens the windows its buttons ask for. Money, the
 * ingredient counts of the magic machine, room availability, the story day, the charm state and
 * purchase visibility are read live from the injected services. The magic and wardrobe button
 * states and the full version price are read once in the constructor. Windows open through
 * WindowsSpawner. Settings open in two steps: TryOpenSettingsWindow creates a parental window, and
 * Update polls it through CheckParentalWindow and opens settings once it reports completion.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Magic;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using PatrolCafe.Statistics;

#endregion

namespace PatrolCafe.Ui
{
    public class CafeHudWindowModel : BaseWindowModel
    {
        #region Fields

        private readonly IMoney _money;
        private readonly MagicIngredientsProgress _magicIngredientsProgress;
        private readonly IngredientId[] _ingredients;
        private readonly CafeHudPurchaseModel _cafeHudPurchaseModel;
        private readonly WindowsSpawner _windowsSpawner;
        private readonly IAPStatisticksEventsHandler _iapStatisticksEvents;
        private readonly CharmMultiplier _charm;
        private readonly RoomsController _roomsController;
        private readonly IRoomsProgress _roomsProgress;
        private readonly IQuestsProgress _questProgress;

        private ParentalWindowModel _parentalWindow;

        #endregion

        #region Constructors

        public CafeHudWindowModel(IMoney money, MagicIngredientsProgress magicIngredientsProgress, ConfigIngredients configIngredients,
            RoomsController roomsController, CafeHudPurchaseModel cafeHudPurchaseModel, WindowsSpawner windowsSpawner,
            IQuestsProgress questsProgress, IRoomsProgress roomsProgress,
            ConfigMagic configMagic, ConfigClothes configClothes,
            IPurchaseInfoProvider purchaseInfoProvider, IAPStatisticksEventsHandler iapStatisticksEvents, CharmMultiplier charm)
        {
            _iapStatisticksEvents = iapStatisticksEvents;
            _charm = charm;
            _magicIngredientsProgress = magicIngredientsProgress;
            _money = money;
            _roomsController = roomsController;
            _questProgress = questsProgress;
            _roomsProgress = roomsProgress;
            _cafeHudPurchaseModel = cafeHudPurchaseModel;
            _windowsSpawner = windowsSpawner;
            // Keeps only the ids of the magic machine's ingredients; their order is the order of
            // GetMagicIngredientCounts.
            _ingredients = configIngredients.IngredientsOfMachine(Kitchen.MachineTypes.Machine7_Magic).Select(i => i.Id).ToArray();

            QuestIds questIdMagic = configMagic.OpenQuestId;
            // The button is active only if its opening quest was done when the HUD was built; the
            // value is not re-read later.
            IsMagicsButtonActive = questsProgress.IsQuestCompleted(questIdMagic);

            QuestIds questIdWardrobe = configClothes.OpenQuestId;
            IsWardrobeButtonActive = questsProgress.IsQuestCompleted(questIdWardrobe);

            FullVersionPrice = purchaseInfoProvider.FullVersionPrice;
		}

		#endregion

		#region Properties Unity

		/// <summary>
		/// The HUD cannot be closed with the back action.
		/// </summary>
		public override bool CanBeClosedWithBack { get { return false; } }

		public override bool IsClosingWithBackBlocked { get { return false; } }

		#endregion

		#region Properties

		public string FullVersionPrice { get; private set; }

        public bool IsMagicsButtonActive { get; private set; }

        public bool IsWardrobeButtonActive { get; private set; }

        public bool IsProgressChanged { get { return _magicIngredientsProgress.IsChanged; } }

        public int Money { get { return _money.Count; } }

        /// <summary>
        /// Shown day is one-based: a DayCounter of 0 shows day 1, and the view hides the story
        /// button for day 1.
        /// </summary>
        public int StoryDay { get { return _questProgress.DayCounter + 1; } } 

        public bool HasAvailableUnlockRoom { get { return _roomsController.HasUnlockEnableRoom; } }

        public bool HasAvailableUpgradeRoom { get { return _roomsController.HasUpgradeEnableRoom; } }

        public bool ShowPurchaseView { get { return _cafeHudPurchaseModel.ShowPurchaseView; } }

        public bool IsCharmActive { get { return _charm.IsActive; } }

        #endregion

        #region Methods Unity

        public override void Update()
        {
            base.Update();
            // The purchase model is stepped before the parental window is polled.
            _cafeHudPurchaseModel.Update();
            CheckParentalWindow();
        }

		public override void LateUpdate()
		{
            base.LateUpdate();
            _cafeHudPurchaseModel.LateUpdate();
		}

		#endregion

		#region Methods

		public List<MagicIngredient> GetMagicIngredientCounts()
        {
            // Builds a new list on each call, pairing each magic ingredient id with its current
            // count.
            return _ingredients
                .Select(id => new MagicIngredient(id, _magicIngredientsProgress.GetIngredientsCount(id)))
                .ToList();
        }

        public void OpenMagicMenu()
        {
            _windowsSpawner.Create<MagicWindowController>();
        }

        public void OpenUnlockWindowRoom()
        {
		    RoomTypes[] allRoomTypes = (RoomTypes[])System.Enum.GetValues(typeof(RoomTypes));
            // Enum.GetValues lists values in ascending order, so the first room ready to unlock is
            // chosen. When none is ready, FirstOrDefault returns default(RoomTypes) and no window
            // opens.
            RoomTypes roomType = allRoomTypes.FirstOrDefault(x => _roomsProgress.IsReadyToUnlock(x));
            if (roomType == default(RoomTypes))
                return;

            UnlockUpgradeRoomWindowData data = new UnlockUpgradeRoomWindowData(roomType);
            _windowsSpawner.CreateWithData<UnlockUpgradeRoomWindowController, UnlockUpgradeRoomWindowData>(data);
		}

		public void OpenUpgradeWindowRoom()
        {
            _windowsSpawner.Create<EnableRoomsUpgradeWindowController>();
        }

        public void OpenStoryBookWindow()
        {
            _windowsSpawner.Create<StoryBookWindowController>();
        }
		
		public void LaunchPurchase()
		{
			_cafeHudPurchaseModel.LauchPurchase();
		}
		
		public void ShowOfferFullVersionWindow()
		{
			// The statistics event is sent before the offer window is created.
			_iapStatisticksEvents.SendShowFromOfferEvent();
			_windowsSpawner.Create<OfferWindowController>();
		}

		public void TryOpenSettingsWindow()
		{
            // A new parental window is created only when none is tracked or the tracked one has
            // closed, so repeated clicks do not stack windows.
            if (_parentalWindow == null || _parentalWindow.State == WindowStates.Closed)
            {
                _parentalWindow = _windowsSpawner.Create<ParentalWindowController>().Model;
            }
		}

        public void OpenWardrobeWindow()
        {
            // The wardrobe always opens for Girls.Aloynka.
            WardrobeWindowData data = new WardrobeWindowData(Girls.Aloynka);
            _windowsSpawner.CreateWithData<WardrobeWindowController, WardrobeWindowData>(data);
        }

        private void CheckParentalWindow()
        {
            if (_parentalWindow == null)
            {
                return;
            }

            // On completion, settings open once and the reference is dropped. A parental window
            // closed without completing is dropped with nothing opened. Otherwise polling goes on
            // next frame.
            if (_parentalWindow.ParentalState == ParentalWindowStates.Completed)
            {
                _windowsSpawner.Create<SettingsWindowController>();
                _parentalWindow = null;
            }
            else if (_parentalWindow.State == WindowStates.Closed)
            {
                _parentalWindow = null;
            }
        }

        #endregion
    }
}
