/*
 * Keeps the wardrobe window's state for the girl currently shown: chosen dress and hair, per-cloth
 * statuses, buy-button and unlock info, and bonus data. The constructor grants the default clothes
 * and, with the full version, the offer clothes. It then builds ClothStatuses, loads the girl's
 * saved outfit and derives the button, unlock, bonus and dressroom state. Each frame the
 * controller feeds toggles into UpdateChosenClothes and clicks into UpdateButtons. Update watches
 * for a full-version purchase, and LateUpdate acts on the stored clicks by buying the outfit or
 * rotating to another girl.
 */
using System;
using System.Collections.Generic;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using PatrolCafe.Statistics;
using PatrolCafe.Wardrobe;
using UnityEngine;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public class WardrobeWindowModel : BaseInitableWindowModel<WardrobeWindowData>
    {
        private readonly WardrobeContainer _wardrobe;
        private readonly IDressroomModel _dressroom;
        private readonly ConfigGirls _configGirls;
        private readonly ConfigClothes _configClothes;
        private readonly ConfigRooms _configRooms;
        private readonly IGirlsProgress _girlsProgress;
        private readonly IRoomsProgress _roomsProgress;
        private readonly ClothesProgress _clothesProgress;
        private readonly IMoney _money;
        private readonly IPurchaseInfoProvider _purchaseInfoProvider;
        private readonly WindowsSpawner _windowsSpawner;
        private readonly MoneySpendStatisticsEventHandler _moneySpendStatistics;
        private readonly IAPStatisticksEventsHandler _iapStatisticksEvents;
        /// <summary>
        /// _girl is reassigned on rotation, so every per-girl lookup follows the dressroom's
        /// current girl.
        /// </summary>
        private Girls _girl;
        /// <summary>
        /// These click flags are stored by UpdateButtons and acted on in LateUpdate.
        /// </summary>
        private bool _isBuyButtonClicked;
        private bool _isLeftClicked;
        private bool _isRightClicked;

        public WardrobeWindowModel(
            WardrobeWindowData windowData,
            WardrobeContainer wardrobe,
            IDressroomModel dressroom,
            ConfigGirls configGirls,
            ConfigClothes configClothes,
            ConfigRooms configRooms,
            IGirlsProgress girlsProgress,
            IRoomsProgress roomsProgress,
            ClothesProgress clothesProgress,
            IMoney money,
            IPurchaseInfoProvider purchaseInfoProvider,
            WindowsSpawner windowsSpawner,
            MoneySpendStatisticsEventHandler moneySpendStatistics,
            IAPStatisticksEventsHandler iapStatisticksEvents
        ) : base(windowData)
        {
            _girl = windowData.Girl;
            _wardrobe = wardrobe;
            _dressroom = dressroom;
            _configGirls = configGirls;
            _configClothes = configClothes;
            _configRooms = configRooms;
            _girlsProgress = girlsProgress;
            _roomsProgress = roomsProgress;
            _clothesProgress = clothesProgress;
            _money = money;
            _purchaseInfoProvider = purchaseInfoProvider;
            _windowsSpawner = windowsSpawner;
            _moneySpendStatistics = moneySpendStatistics;
            _iapStatisticksEvents = iapStatisticksEvents;
            // IsFullVersionPurchased must exist before PurchaseOfferClothes reads it below.
            var isFullVersionPurchased = purchaseInfoProvider.IsFullVersionPurchased;
            IsFullVersionPurchased = new ChangableProperty<bool>(isFullVersionPurchased);
            FullVersionPrice = purchaseInfoProvider.FullVersionPrice;

            // The order matters. Purchases come first so that UpdateClothesStatuses sees them.
            // Statuses must exist, and InitGirlInfo must set the chosen clothes, before
            // UpdateWindowInfo indexes ClothStatuses with them.
            PurchaseDefaultClothes(clothesProgress);
            PurchaseOfferClothes(clothesProgress);
            UpdateClothesStatuses();
            InitGirlInfo();
            UpdateWindowInfo();
        }

        public override bool CanBeClosedWithBack
        {
            get { return true; }
        }

        public override bool IsClosingWithBackBlocked
        {
            get { return false; }
        }

        public string GirlName { get; private set; }

        public string BonusLocKey { get; private set; }

        public int BonusValue { get; private set; }

        public Texture RenderTexture
        {
            get { return _dressroom.RenderTexture; }
        }

        public IEnumerable<ClothesIconInfo> DressIconInfos
        {
            get { return _configClothes.DressIconInfos; }
        }

        public IEnumerable<ClothesIconInfo> HairIconInfos
        {
            get { return _configClothes.HairIconInfos; }
        }

        public string FullVersionPrice { get; private set; }

        public bool IsDressroomRotated { get; private set; }

        /// <summary>
        /// Rotation arrows are offered only when the dressroom holds more than one girl.
        /// </summary>
        public bool NeedArrows
        {
            get { return _dressroom.GirlsCount > 1; }
        }

        /// <summary>
        /// Refers to the chosen dress only, and is false once the full version is bought, because
        /// UpdateUnlockInfo folds that in.
        /// </summary>
        public bool IsFullVersionRequired
        {
            get { return DressUnlockInfo.IsFullVersionRequired; }
        }

        private ChangableProperty<bool> IsFullVersionPurchased { get; set; }

        /// <summary>
        /// Every ClothesTypes value except None is a key. Statuses start Locked and are only ever
        /// set to PurchaseAvailable or Purchased, never reset.
        /// </summary>
        public Dictionary<ClothesTypes, ClothStatus> ClothStatuses { get; private set; }

        public ClothesTypes ChosenDress { get; private set; }

        public ClothesTypes ChosenHair { get; private set; }
        public WardrobeWindowButtonInfo ButtonInfo { get; private set; }

        public WardrobeWindowUnlockInfo DressUnlockInfo { get; private set; }

        /// <summary>
        /// An already purchased item costs 0, so only the unowned parts of the outfit are charged.
        /// </summary>
        private int ChosenDressCost
        {
            get
            {
                return _clothesProgress.IsClothesPurchased(ChosenDress)
                    ? 0
                    : _configClothes.GetCost(ChosenDress);
            }
        }

        private int ChosenHairCost
        {
            get
            {
                return _clothesProgress.IsClothesPurchased(ChosenHair)
                    ? 0
                    : _configClothes.GetCost(ChosenHair);
            }
        }

        /// <summary>
        /// When dress and hair are the same type, its price is counted once. For example, an
        /// unowned dress at 100 and unowned hair at 50 cost 150. If the hair is owned the total is
        /// 100, and if both are owned it is 0.
        /// </summary>
        private int TotalCost
        {
            get { return ChosenDress == ChosenHair ? ChosenDressCost : ChosenDressCost + ChosenHairCost; }
        }

        /// <summary>
        /// Logs the offer-shown event and opens the offer window. Any resulting purchase is picked
        /// up in Update by polling IsFullVersionPurchased.
        /// </summary>
        public void PurchaseFullVersion()
        {
            _iapStatisticksEvents.SendShowFromCostumesEvent();
            _windowsSpawner.Create<OfferWindowController>();
        }

        public void ShowClothesInfoWindow()
        {
            var data = new CostumeInfoWindowData(DressUnlockInfo);
            _windowsSpawner.CreateWithData<CostumeInfoWindowController, CostumeInfoWindowData>(data);
        }

        /// <summary>
        /// Called once by the controller's constructor with the view's showcase size.
        /// </summary>
        public void CheckDressroomLaunch(Vector2 showcaseSize)
        {
            _dressroom.Show(_girl, showcaseSize);
        }

        /// <summary>
        /// None means no toggle in that group is on this frame, so the previous choice is kept.
        /// </summary>
        public void UpdateChosenClothes(ClothesTypes dress, ClothesTypes hair)
        {
            if (dress != ClothesTypes.None)
            {
                ChosenDress = dress;
            }

            if (hair != ClothesTypes.None)
            {
                ChosenHair = hair;
            }

            UpdateWindowInfo();
        }

        /// <summary>
        /// Only stores the clicks; LateUpdate performs the buy or the rotation.
        /// </summary>
        public void UpdateButtons(bool isBuyClicked, bool isLeftClicked, bool isRightClicked)
        {
            _isBuyButtonClicked = isBuyClicked;
            _isLeftClicked = isLeftClicked;
            _isRightClicked = isRightClicked;
        }

        public override void Update()
        {
            base.Update();

            // Cleared every frame, so IsDressroomRotated reports only a rotation made in the
            // latest LateUpdate.
            IsDressroomRotated = false;
            if (State == WindowStates.StartingToClose)
            {
                _dressroom.Hide();
            }

            IsFullVersionPurchased.Value = _purchaseInfoProvider.IsFullVersionPurchased;
            // Reacts only to the switch to purchased: offer clothes are granted, statuses raised
            // and the button refreshed. Unlock info is refreshed on the next UpdateChosenClothes
            // call.
            if (IsFullVersionPurchased.IsChanged && IsFullVersionPurchased.Value)
            {
                PurchaseOfferClothes(_clothesProgress);
                UpdateClothesStatuses();
                UpdateButtonInfo();
            }
        }

        public override void LateUpdate()
        {
            base.LateUpdate();

            if (_isBuyButtonClicked)
            {
                PurchaseChosenClothes();
            }

            // Left and right are checked separately. If both were clicked, the second call is
            // skipped whenever the dressroom reports the first rotation as still active.
            if (_isLeftClicked)
            {
                ProceedDressroomRotation(true);
            }
            if (_isRightClicked)
            {
                ProceedDressroomRotation(false);
            }
        }

        private void ProceedDressroomRotation(bool isLeft)
        {
            // A click during an ongoing rotation is ignored, so the girl and her clothes change
            // only when a rotation actually starts.
            if (_dressroom.IsRotationActive)
            {
                return;
            }

            if (isLeft)
            {
                _dressroom.RotateLeft();
            }
            else
            {
                _dressroom.RotateRight();
            }

            IsDressroomRotated = true;
            // Reloads the caption and saved outfit for the new girl, then rebuilds the button,
            // unlock, bonus and dressroom state.
            _girl = _dressroom.CurrentGirl;
            InitGirlInfo();
            UpdateWindowInfo();
        }

#region Model init

        private void InitGirlInfo()
        {
            InitCaption();
            InitChosenClothes();
        }

        private void UpdateWindowInfo()
        {
            UpdateButtonInfo();
            UpdateUnlockInfo();
            UpdateBonusDescription();
            UpdateDressroom();
        }

        private void InitCaption()
        {
            var locKey = _configGirls.GetGirlNameLocKey(_girl);
            GirlName = Localization.Get(locKey);
        }

        /// <summary>
        /// Falls back to the default clothes type when the girl has no saved choice, which keeps
        /// None out of the ClothStatuses lookups.
        /// </summary>
        private void InitChosenClothes()
        {
            ChosenDress = _girlsProgress.GetGirlCloth(_girl);
            if (ChosenDress == ClothesTypes.None)
            {
                ChosenDress = _configClothes.DefaultClothesType;
            }

            ChosenHair = _girlsProgress.GetGirlHair(_girl);
            if (ChosenHair == ClothesTypes.None)
            {
                ChosenHair = _configClothes.DefaultClothesType;
            }
        }

        /// <summary>
        /// ButtonInfo is created once and then updated in place, so the same object serves every
        /// later call.
        /// </summary>
        private void UpdateButtonInfo()
        {
            if (ButtonInfo == null)
            {
                ButtonInfo = new WardrobeWindowButtonInfo();
            }

            // Both chosen types must be keys of ClothStatuses; None is never a key, so
            // InitChosenClothes and UpdateChosenClothes keep it out.
            var dressStatus = ClothStatuses[ChosenDress];
            var hairStatus = ClothStatuses[ChosenHair];
            // The combined status is whichever of the dress and hair statuses has the lower
            // numeric ClothStatus value.
            var totalStatus = (ClothStatus) Mathf.Min((int) dressStatus, (int) hairStatus);
            var money = _money.Count;
            // A total of 0 always counts as enough.
            var isEnough = money >= TotalCost;
            ButtonInfo.Update(totalStatus, TotalCost, isEnough);
        }

        private void UpdateUnlockInfo()
        {
            if (DressUnlockInfo == null)
            {
                DressUnlockInfo = new WardrobeWindowUnlockInfo();
            }

            // Stores the needed level only while the girl's current level is below it.
            var girlLevel = IsGirlLevelEnough(ChosenDress)
                ? 0
                : _configClothes.GetGirlLevelToUnlock(ChosenDress);
            // An active room is reported as None, which IsUnlocked treats as no room
            // requirement.
            var room = IsRoomActive(ChosenDress) ? RoomTypes.None
                : _configClothes.GetRoomTypeToUnlock(ChosenDress);
            var roomLocKey = _configRooms.GetLocalizationKey(room);
            // The dress's full-version need is dropped once the full version is bought.
            var isFullVersionRequired = IsFullVersionRequiredForCloth(ChosenDress) && !IsFullVersionPurchased.Value;
            DressUnlockInfo.Update(
                ChosenDress,
                girlLevel,
                room,
                Localization.Get(roomLocKey),
                isFullVersionRequired,
                ClothStatuses[ChosenDress]);
        }

        private void UpdateBonusDescription()
        {
            // The bonus key and value follow the chosen dress only; the hair has no effect here.
            var descriptionLocKey = _configClothes.GetBonusLocalizationKey(ChosenDress);
            BonusLocKey = descriptionLocKey;
            BonusValue = _configClothes.GetBonusValue(ChosenDress);
        }

        /// <summary>
        /// Shows the chosen outfit on the dressroom girl as a preview, before any purchase.
        /// </summary>
        private void UpdateDressroom()
        {
            _dressroom.UpdateDress(_girl, ChosenDress);
            _dressroom.UpdateHair(_girl, ChosenHair);
        }

        /// <summary>
        /// Runs on each construction, before UpdateClothesStatuses, so the default type is counted
        /// when statuses are read.
        /// </summary>
        private void PurchaseDefaultClothes(ClothesProgress clothesProgress)
        {
            var clothType = _configClothes.DefaultClothesType;
            clothesProgress.PurchaseCloth(clothType);
        }

        /// <summary>
        /// Does nothing without the full version. It is called at construction and again when
        /// Update sees the full version become purchased.
        /// </summary>
        private void PurchaseOfferClothes(ClothesProgress clothesProgress)
        {
            if (!IsFullVersionPurchased.Value)
            {
                return;
            }

            var clothTypes = _configClothes.OfferClothes;
            foreach (var clothesType in clothTypes)
            {
                clothesProgress.PurchaseCloth(clothesType);
            }
        }

        /// <summary>
        /// Buying also puts the outfit on: the girl's choice is saved and applied even when nothing
        /// is charged, and nothing is done when the money is short.
        /// </summary>
        private void PurchaseChosenClothes()
        {
            // Charges only when something is unowned; a failed Substract returns before anything
            // is saved.
            if (TotalCost > 0 && !_money.Substract(TotalCost))
            {
                return;
            }

            _girlsProgress.SetGirlCloth(_girl, ChosenDress);
            _girlsProgress.SetGirlHair(_girl, ChosenHair);
            _wardrobe.UpdateDress(_girl, ChosenDress);
            _wardrobe.UpdateHair(_girl, ChosenHair);

            // With nothing charged, ownership is unchanged, so the status refresh below is
            // skipped.
            if (TotalCost <= 0)
            {
                return;
            }

            // Dress and hair are bought one after the other, and each statistics event is sent
            // only when its PurchaseCloth call returns true.
            if (_clothesProgress.PurchaseCloth(ChosenDress)) 
            { 
                _moneySpendStatistics.SendPurhaseClothEvent(ChosenDress);
            }

            if (_clothesProgress.PurchaseCloth(ChosenHair))
            {
                _moneySpendStatistics.SendPurhaseHatEvent(ChosenHair);
            }

            // Recomputes statuses and the button, whose cost drops for the parts that became
            // owned.
            UpdateClothesStatuses();
            UpdateButtonInfo();
        }

        /// <summary>
        /// Builds the dictionary on the first call, then raises each status. An owned type becomes
        /// Purchased. Otherwise it becomes PurchaseAvailable when the level, room and full-version
        /// checks pass, and a failed check leaves the old status in place.
        /// </summary>
        private void UpdateClothesStatuses()
        {
            CreateClothStatuses();

            var allClothesTypes = Enum.GetValues(typeof(ClothesTypes));
            foreach (ClothesTypes clothType in allClothesTypes)
            {
                // Skips None, which CreateClothStatuses leaves out of the dictionary.
                if (!ClothStatuses.ContainsKey(clothType))
                {
                    continue;
                }

                var isClothesPurchased = _clothesProgress.IsClothesPurchased(clothType);
                if (isClothesPurchased)
                {
                    ClothStatuses[clothType] = ClothStatus.Purchased;
                    continue;
                }

                if (IsClothAvailableForPurchase(clothType))
                {
                    ClothStatuses[clothType] = ClothStatus.PurchaseAvailable;
                }
            }
        }

        /// <summary>
        /// Requires all three: enough girl level, an active unlock room, and either no full-version
        /// need or the full version bought.
        /// </summary>
        private bool IsClothAvailableForPurchase(ClothesTypes clothType)
        {
            if (!IsGirlLevelEnough(clothType))
            {
                return false;
            }

            if (!IsRoomActive(clothType))
            {
                return false;
            }

            return !IsFullVersionRequiredForCloth(clothType) || IsFullVersionPurchased.Value;
        }

        /// <summary>
        /// Uses the level of the girl currently shown.
        /// </summary>
        private bool IsGirlLevelEnough(ClothesTypes clothType)
        {
            var girlLevel = _girlsProgress.GetGirlLevel(_girl);
            var girlLevelNeeded = _configClothes.GetGirlLevelToUnlock(clothType);
            return girlLevel >= girlLevelNeeded;
        }

        private bool IsRoomActive(ClothesTypes clothType)
        {
            var room = _configClothes.GetRoomTypeToUnlock(clothType);
            return _roomsProgress.IsRoomActive(room);
        }

        private bool IsFullVersionRequiredForCloth(ClothesTypes clothType)
        {
            return _configClothes.GetIsFullVersionRequired(clothType);
        }

        /// <summary>
        /// Returns early once the dictionary is built, so later calls keep earlier statuses instead
        /// of resetting them to Locked.
        /// </summary>
        private void CreateClothStatuses()
        {
            if (ClothStatuses != null)
            {
                return;
            }

            ClothStatuses = new Dictionary<ClothesTypes, ClothStatus>();
            var allClothesTypes = Enum.GetValues(typeof(ClothesTypes));
            foreach (ClothesTypes clothType in allClothesTypes)
            {
                if (clothType == ClothesTypes.None)
                {
                    continue;
                }

                ClothStatuses.Add(clothType, ClothStatus.Locked);
            }
        }

#endregion
    }
}
