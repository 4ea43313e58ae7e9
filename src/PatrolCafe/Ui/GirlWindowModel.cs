/*
 * Model of a girl's detail window. The constructor computes the caption, level bar and info once.
 * Update hides the dressroom when closing starts and copies gift progress every frame. LateUpdate
 * first handles child windows that have closed: a gift window grants ingredients and records the
 * call time, and a wardrobe window restores the dressroom and refreshes info. It then opens child
 * windows for the clicks passed in through SetButtonsClicked. A child window reference stays set
 * until its close is handled, so at most one gift and one wardrobe window are open from here at a
 * time.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Magic;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Purchasing;
using PatrolCafe.Time;
using PatrolCafe.Wardrobe;
using UnityEngine;
using UnityUi.Localization;

using PatrolCafeGirls = PatrolCafe.Cafe.Girls.Girls;

namespace PatrolCafe.Ui
{
    public class GirlWindowModel : BaseInitableWindowModel<GirlWindowData>
    {
        private readonly ITimeProvider _timeProvider;
        private readonly WindowsSpawner _windowsSpawner;
        private readonly IDressroomModel _dressroom;
        private readonly IWardrobeBonus _magicBonus;
        private readonly ConfigGirls _configGirls;
        private readonly ConfigClothes _configClothes;
        private readonly ConfigMagic _configMagic;
        private readonly GirlGiftModel _girlGiftModel;
        private readonly MagicIngredientsProgress _magicIngredientsProgress;
        private readonly IPurchaseInfoProvider _purchaseInfoProvider;
        private readonly IGirlsProgress _girlsProgress;
        private readonly PatrolCafeGirls _girl;

        /// <summary>
        /// These child window references are non-null from the moment the window is opened until
        /// its close is handled in LateUpdate. That is what blocks a second instance from opening.
        /// </summary>
        private GiftWindowController _giftWindow;
        private WardrobeWindowController _wardrobeWindow;
        /// <summary>
        /// These hold the latest values given to SetButtonsClicked. Nothing here resets them, so
        /// they stay set until the next call.
        /// </summary>
        private bool _isGiftButtonClicked;
        private bool _isWardrobeButtonClicked;

        public GirlWindowModel(
            GirlWindowData girlWindowData,
            ITimeProvider timeProvider,
            IDressroomModel dressroom,
            WardrobeBonusContainer bonusContainer,
            WindowsSpawner windowsSpawner,
            ConfigGirls configGirls,
            ConfigGirlsLevels configGirlsLevels,
            ConfigMagic configMagic,
            ConfigClothes configClothes,
            IGirlsProgress girlsProgress,
            MagicIngredientsProgress magicIngredientsProgress,
            IPurchaseInfoProvider purchaseInfoProvider)
            : base(girlWindowData)
        {
            _girl = girlWindowData.Girl;
            _girlGiftModel = girlWindowData.GirlGiftModel;
            _timeProvider = timeProvider;
            // Only the magic cooldown bonus is fetched. UpdateInfo subtracts its Value from the
            // cooldown each time it runs.
            _magicBonus = bonusContainer.GetBonus(ClothesBonusTypes.MagicCooldown);
            _dressroom = dressroom;
            _windowsSpawner = windowsSpawner;
            _configGirls = configGirls;
            _configClothes = configClothes;
            _configMagic = configMagic;
            _girlsProgress = girlsProgress;
            _magicIngredientsProgress = magicIngredientsProgress;
            _purchaseInfoProvider = purchaseInfoProvider;
            // UpdateInfo reads the fields assigned above, so it must stay after them.
            SetCaption(_girl, configGirls);
            SetLevelBar(_girl, configGirlsLevels, girlsProgress);
            UpdateInfo();
        }

        public GirlWindowLevelBar LevelBar { get; private set; }
        public GirlWindowInfo Info { get; private set; }
        public Texture DressroomTexture => _dressroom.RenderTexture;
        public string GirlName { get; private set; }
        public float GiftBarProgress { get; private set; }
        /// <summary>
        /// True only while a wardrobe window exists and reports closed. It turns false again once
        /// CheckWardrobeWindow clears the reference.
        /// </summary>
        public bool IsWardrobeClosed => _wardrobeWindow != null && _wardrobeWindow.IsClosed;
        private bool IsGiftWindowClosed => _giftWindow != null && _giftWindow.IsClosed;

        public override bool CanBeClosedWithBack => true;
        public override bool IsClosingWithBackBlocked => false;

        public override void Update()
        {
            base.Update();

            if (State == WindowStates.StartingToClose)
            {
                // The dressroom render is hidden as soon as closing begins.
                _dressroom.Hide();
            }

            UpdateProgressBar();
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
            // Closed windows are handled before the open requests. A window that closed this frame
            // is therefore cleared first, and a click in the same frame can open a fresh one.
            CheckGiftWindow();
            CheckWardrobeWindow();

            if (_isGiftButtonClicked)
            {
                OpenGiftWindow();
            }

            if (_isWardrobeButtonClicked)
            {
                OpenWardrobeWindow();
            }
        }

        public void SetButtonsClicked(bool isGiftButtonClicked, bool isWardrobeButtonClicked)
        {
            _isGiftButtonClicked = isGiftButtonClicked;
            _isWardrobeButtonClicked = isWardrobeButtonClicked;
        }

        public void SetDressroomWindow(Vector2 dressroomWindowSize)
        {
            _dressroom.Show(_girl, dressroomWindowSize);
        }

        public GameObject GetMagicIconPrefab()
        {
            // Looks up the girl's icon entry in the magic config and returns the icon prefab it
            // holds.
            var magicIcon = _configMagic.GetMagicIconPrefab(_girl);

            if (magicIcon == null)
            {
                Debug.LogError($"Can't resolve magic icon prefab for {_girl}");
            }

            return magicIcon.Icon;
        }

        private void CheckGiftWindow()
        {
            if (!IsGiftWindowClosed)
            {
                return;
            }

            // Any close of the gift window grants the girl's magic ingredient. For example, with
            // full version bought the grant is GiftIngredientsCountFullVersion, otherwise
            // GiftIngredientsCount. The current time is also stored as the last gift call.
            var magicIngredientId = _configGirls.GetGirlMagicIngredientId(_girl);

            var count = _purchaseInfoProvider.IsFullVersionPurchased
                ? _configGirls.GiftIngredientsCountFullVersion
                : _configGirls.GiftIngredientsCount;

            _magicIngredientsProgress.AddIngredients(magicIngredientId, count);
            _girlsProgress.SetLastGiftCallTime(_girl, _timeProvider.Now);
            // Clearing the reference stops the grant from repeating on later frames and lets a new
            // gift window open.
            _giftWindow = null;
        }

        private void CheckWardrobeWindow()
        {
            if (!IsWardrobeClosed)
            {
                return;
            }

            // Switches the dressroom back to the girl herself after the wardrobe has been showing
            // other clothes.
            _dressroom.FallbackToGirl(_girl);
            _wardrobeWindow = null;
            UpdateInfo(); //To update clothes after possible changes in wardrobe
        }

        private void OpenGiftWindow()
        {
            // An open gift window is reused rather than spawning a second one, so repeated clicks
            // do nothing until it closes and is handled.
            if (_giftWindow != null)
            {
                return;
            }

            var data = new GiftWindowData(_girl);
            _giftWindow = _windowsSpawner.CreateWithData<GiftWindowController, GiftWindowData>(data);
        }

        private void OpenWardrobeWindow()
        {
            if (_wardrobeWindow != null)
            {
                return;
            }

            var data = new WardrobeWindowData(_girl);
            _wardrobeWindow = _windowsSpawner.CreateWithData<WardrobeWindowController, WardrobeWindowData>(data);
        }

        /// <summary>
        /// Resolves the girl's name through her localization key from the girls config.
        /// </summary>
        private void SetCaption(PatrolCafeGirls girl, ConfigGirls configGirls)
        {
            var textKey = configGirls.GetGirlNameLocKey(girl);
            GirlName = Localization.Get(textKey);
        }

        private void SetLevelBar(PatrolCafeGirls girl, ConfigGirlsLevels configGirlsLevels, IGirlsProgress girlsProgress)
        {
            // The player level caps the girl level. The bar is full when the girl lags behind it,
            // or when she is at it and it is the last level.
            var playerLevel = girlsProgress.Level;
            var girlLevel = girlsProgress.GetGirlLevel(girl);
            var isLastLevel = configGirlsLevels.IsLastLevel(playerLevel);
            var isMaxedOut = girlLevel == playerLevel && isLastLevel;
            var progress = 0f;

            // Example: girl level 2 with player level 4 gives progress 1 and next level
            // max(3,4)=4. Girl level 3 with player level 3 (not last), experience 150 and 300
            // required gives 150/300 = 0.5 and next level 4.
            if (girlLevel < playerLevel || isMaxedOut)
            {
                progress = 1;
            }
            else
            {
                var exp = girlsProgress.Experience;
                var requiredExp = configGirlsLevels.GetRequiredExp(girlLevel);
                // The float cast makes the division fractional.
                progress = (float)exp / requiredExp;
            }

            LevelBar = new GirlWindowLevelBar(girlLevel, Mathf.Max(girlLevel + 1, playerLevel), isMaxedOut, progress);
        }

        /// <summary>
        /// Builds the info panel data from the girl's level-dependent magic spans, her current
        /// clothes, and the cooldown bonus. It runs at construction and again after the wardrobe
        /// closes.
        /// </summary>
        private void UpdateInfo()
        {
            var girlLevel = _girlsProgress.GetGirlLevel(_girl);

            var descriptionTextKey = _configGirls.GetGirlDescriptionLocKey(_girl);
            var girlDescription = Localization.Get(descriptionTextKey);

            var magicTextKey = _configMagic.GetMagicNameLocKey(_girl);
            var magicName = Localization.Get(magicTextKey);

            var magicBonusValue = _magicBonus.Value;

            // The action time is truncated to whole seconds.
            var actionTime = (int)_configMagic.GetTotalSpan(_girl, MagicRecord.Action, girlLevel).TotalSeconds;

            // The cooldown is truncated to whole seconds, then the bonus is subtracted rounded up.
            // Example: 90.0 s with a bonus of 2.3 gives 90 − 3 = 87.
            var cooldown = (int)_configMagic.GetTotalSpan(_girl, MagicRecord.CoolDown, girlLevel).TotalSeconds -
                           Mathf.CeilToInt(magicBonusValue);

            var girlCloth = _girlsProgress.GetGirlCloth(_girl);

            var currentClothesTextKey = _configClothes.GetDressLocKey(girlCloth);
            var currentClothes = Localization.Get(currentClothesTextKey);

            var clothesBonusTextKey = _configClothes.GetBonusLocalizationKey(girlCloth);
            var clothesBonusValue = _configClothes.GetBonusValue(girlCloth);

            Info = new GirlWindowInfo(girlDescription,
                magicName,
                actionTime,
                cooldown,
                currentClothes,
                clothesBonusTextKey,
                clothesBonusValue);
        }

        /// <summary>
        /// Copied every Update so the view can read current gift progress from the model.
        /// </summary>
        private void UpdateProgressBar()
        {
            GiftBarProgress = _girlGiftModel.GiftProgress;
        }
    }
}
