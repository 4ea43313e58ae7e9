/*
 * Prepares and carries out one room's unlock or upgrade. The constructor reads the room's settings
 * and picks the requirement entry at the room's current upgrade level. InitializeData then turns
 * that entry into ingredient and money RequirementData rows, marks each as enough or not from the
 * player's stocks, and resolves the item icon, background sprite and name key. UpgradeRoom later
 * reports statistics, opens a new-room splash for a first unlock, raises the room's level and
 * deducts the listed ingredients and money.
 */
using DRARITEC.Audio;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Statistics;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class UnlockUpgradeRoomWindowModel : BaseInitableWindowModel<UnlockUpgradeRoomWindowData>
    {
        private const Sound CoinWasteSound = Sound.WasteOfCoins;

        private readonly RoomTypes _roomType;
        private readonly IRoomsProgress _roomsProgress;
        private readonly ConfigRooms _configRooms;
        private readonly ConfigMagicItems _configMagicItems;
        private readonly MagicIngredientsProgress _magicIngredientsProgress;
        private readonly IMagicItemsProgress _magicItemsProgress;
        private readonly IMoney _money;
        private readonly RoomSettings _roomSettings;
        private readonly UpgradeRequirementsData _upgradeRequirement;
        private readonly WindowsSpawner _windowsSpawner;
        private readonly MoneySpendStatisticsEventHandler _moneySpendStatistics;
        private List<RequirementData> _magicIngredientsRequirement;
        private RequirementData _moneyRequirement;

        public UnlockUpgradeRoomWindowModel(ConfigRooms configRooms, MagicIngredientsProgress magicIngredientProgress,
                                            IMoney money, ConfigMagicItems configMagicItems, IMagicItemsProgress magicItemsProgress,
                                            UnlockUpgradeRoomWindowData levelUpWindowData, IRoomsProgress roomsProgress,
                                            MoneySpendStatisticsEventHandler moneySpendStatistics, WindowsSpawner windowsSpawner) : base(levelUpWindowData)
        {
            _windowsSpawner = windowsSpawner;
            _configRooms = configRooms;
            _magicIngredientsProgress = magicIngredientProgress;
            _money = money;
            _configMagicItems = configMagicItems;
            _magicItemsProgress = magicItemsProgress;
            _roomType = levelUpWindowData.RoomType;
            _roomsProgress = roomsProgress;
            _moneySpendStatistics = moneySpendStatistics;
            _roomSettings = _configRooms.GetRoomSettings(RoomType);
            // The entry is indexed by the current level. Level 0, a locked room, uses the first
            // entry, which holds the unlock cost; level 1 uses the second.
            _upgradeRequirement = _roomSettings.UpgradeRequirements[_roomsProgress.GetUpgradeLevelOfRoom(RoomType)];
            InitializeData();
        }

        public override bool CanBeClosedWithBack => false;
        public override bool IsClosingWithBackBlocked => true;
        public Vector3 UnlockUpgradeButtonPosition { get; private set; }
        public Vector3 ExitButtonPosition { get; private set; }
        public RoomTypes RoomType => _roomType;
        public Sprite ItemSprite { get; private set; }
        public Sprite UpgradeRoomSprite { get; private set; }
        public string LocalizationKey { get; private set; }
        public bool HasUnlockEnableRooms { get; private set; }
        public bool HasUpgradeEnableRooms { get; private set; }
        /// <summary>
        /// Level 0 means the room is still locked, so the window acts as an unlock.
        /// </summary>
        public bool IsUnlock => _roomsProgress.GetUpgradeLevelOfRoom(RoomType) == 0;
        public string UnlockLableKey => _roomSettings.RoomTitleUnlockLocKey;
        public string UpgradeLableKey => _roomSettings.RoomTitleUpgradeLocKey;
        public List<RequirementData> MagicIngredientsRequirement
        {
            // Created on first read, so InitializeData can add to it from the constructor.
            get
            {
                if (_magicIngredientsRequirement == null)
                {
                    _magicIngredientsRequirement = new List<RequirementData>();
                }

                return _magicIngredientsRequirement;
            }
        }
        /// <summary>
        /// Returns a copy of the struct, so changes a caller makes to it do not reach the model.
        /// </summary>
        public RequirementData MoneyRequirement => _moneyRequirement;

        public void SetUnlockUpgradeButtonPosition(Vector3 position)
        {
            UnlockUpgradeButtonPosition = position;
        }

        public void SetExitButtonsPosition(Vector3 position)
        {
            ExitButtonPosition = position;
        }

        public void UpgradeRoom()
        {
            var upgradeLevelOfRoom = _roomsProgress.GetUpgradeLevelOfRoom(RoomType);

            // Statistics use the level before the upgrade. Unlocking sends the unlock event, and a
            // room at level 2 sends an upgrade event with 2.
            if (upgradeLevelOfRoom == 0)
            {
                _moneySpendStatistics.SendUnlockRoomEvent(RoomType);
            }
            else
            {
                _moneySpendStatistics.SendUpgradeRoomEvent(RoomType, upgradeLevelOfRoom);
            }

            // IsUnlock reads the live level, so it must be checked before UpgradeRoom raises that
            // level; after the raise it would be false.
            if (IsUnlock)
            {
                OpenNewRoomSplashWindow();
            }

            _roomsProgress.UpgradeRoom(RoomType);
            // The cost comes from the requirement rows built at construction and is not rechecked
            // here.
            SpendResourcesForUnlockUpgradeRoom();
        }

        public void InitializeData()
        {
            foreach (var item in _upgradeRequirement.MagicIngredients)
            {
                RequirementData requirementData = new RequirementData(item.IngredientId, item.Count);
                // RequirementData is a struct, so IsEnough is set on the local copy before Add
                // copies it into the list; changing the local afterwards would not reach the list.
                // Holding exactly the required count counts as enough.
                if (_magicIngredientsProgress.GetIngredientsCount(requirementData.IngredientId) >= requirementData.RequiremntCount)
                    requirementData.IsEnough = true;

                MagicIngredientsRequirement.Add(requirementData);
            }

            // Money reuses the requirement type with IngredientId.None. For example, 500 required
            // with 500 held is enough.
            _moneyRequirement = new RequirementData(IngredientId.None, _upgradeRequirement.RequiredMoney);
            if (_money.Count >= _upgradeRequirement.RequiredMoney)
            {
                _moneyRequirement.IsEnough = true;
            }

            // A missing required item is only logged; the rest of the data below is still built.
            if (!_magicItemsProgress.HasItem(_roomSettings.RequiredItem))
            {
                Debug.LogErrorFormat("The item {0} does not set", _roomSettings.RequiredItem);
            }

            // Items.None means no item is required. A null sprite makes the view hide the
            // item icon.
            if (_roomSettings.RequiredItem == Cafe.Items.Items.None)
            {
                ItemSprite = null;
            }
            else
            {
                ItemSprite = _configMagicItems.GetMagicItemSettings(_roomSettings.RequiredItem).ItemIcon;
            }

            UpgradeRoomSprite = _upgradeRequirement.UnlockRoomSprite;
            LocalizationKey = _roomSettings.RoomNamelocalizationKey;
        }

        public void SetUnlockUpgradeAvailableRoom(bool hasUnlockEnableRoom, bool hasUpgradeEnableRoom)
        {
            HasUnlockEnableRooms = hasUnlockEnableRoom;
            HasUpgradeEnableRooms = hasUpgradeEnableRoom;
        }

        /// <summary>
        /// The full required count of each ingredient row is subtracted, then the money. The coin
        /// sound plays once.
        /// </summary>
        private void SpendResourcesForUnlockUpgradeRoom()
        {
            foreach (var item in MagicIngredientsRequirement)
            {
                _magicIngredientsProgress.SubtractIngredients(item.IngredientId, item.RequiremntCount);
            }

            _money.Substract(_upgradeRequirement.RequiredMoney);
            SoundExtensions.Play(CoinWasteSound);
        }

        private void OpenNewRoomSplashWindow()
        {
            _windowsSpawner.CreateWithData<NewRoomWindowController, NewRoomWindowData>(new NewRoomWindowData(RoomType));
        }
    }
}
