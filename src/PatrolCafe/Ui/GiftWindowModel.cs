/*
 * Model for the gift window. In the constructor it resolves the girl's magic ingredient, that
 * ingredient's config entry and its gift icon, once. CanDouble depends on whether the full version
 * has been purchased, and PurchaseFullVersion sends a statistics event and opens the offer window.
 * Back closes the window without being blocked.
 */
using System.Linq;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Purchasing;
using PatrolCafe.Statistics;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class GiftWindowModel : BaseInitableWindowModel<GiftWindowData>
    {
        private readonly IPurchaseInfoProvider _purchaseInfoProvider;
        private readonly WindowsSpawner _windowsSpawner;
        private readonly IAPStatisticksEventsHandler _iapStatisticksEvents;
        private bool _isFullVersionPurchased;

        public GiftWindowModel(
            GiftWindowData giftWindowData,
            ConfigGirls configGirls,
            ConfigIngredients configIngredients,
            IPurchaseInfoProvider purchaseInfoProvider,
            WindowsSpawner windowsSpawner,
            IAPStatisticksEventsHandler iapStatisticksEvents,
            ConfigMisc configMisc)
            : base(giftWindowData)
        {
            _purchaseInfoProvider = purchaseInfoProvider;
            _windowsSpawner = windowsSpawner;
            _iapStatisticksEvents = iapStatisticksEvents;
            Girl = giftWindowData.Girl;
            // The same ingredient id drives both lookups below, so the text and the icon refer to
            // one ingredient.
            var magicIngredientId = configGirls.GetGirlMagicIngredientId(Girl);
            Ingredient = configIngredients.GetIngredientById(magicIngredientId);
            IngredientSprite = configMisc.MagicIngredientGiftIcons
                .FirstOrDefault(mi => mi.IngredientId == magicIngredientId).Icon;
        }

        public Girls Girl { get; private set; }
        public Ingredient Ingredient { get; private set; }
        public Sprite IngredientSprite { get; private set; }
        public bool IsGetGiftButtonClicked { get; private set; }
        public override bool CanBeClosedWithBack => true;
        public override bool IsClosingWithBackBlocked => false;
        public bool CanDouble
        {
            // Queries the provider on every read until it reports a purchase, returning true while
            // not purchased. From then on the cached flag short-circuits, the provider is no
            // longer queried, and the result stays false.
            get { return _isFullVersionPurchased == false && (_isFullVersionPurchased = _purchaseInfoProvider.IsFullVersionPurchased) == false; }
        }

        public void PurchaseFullVersion()
        {
            _iapStatisticksEvents.SendFromGiftEvent();
            // Only sends the statistics event and opens the offer window; this model makes no
            // purchase itself.
            _windowsSpawner.Create<OfferWindowController>();
        }

        public void SetGetGiftButtonClickState(bool state)
        {
            IsGetGiftButtonClicked = state;
        }
    }
}
