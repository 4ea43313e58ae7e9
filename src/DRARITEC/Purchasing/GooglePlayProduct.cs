namespace DRARITEC.Purchasing
{
    /// <summary>
    /// A product of the Google Play store: its listing, and the purchase that owns it when there is
    /// one.
    /// </summary>
    public class GooglePlayProduct : IProduct
    {
        private readonly ProductInfo _info;

        public GooglePlayProduct(ProductInfo info, SkuDetails skuDetails)
        {
            _info = info;
            SkuDetails = skuDetails;
        }

        public SkuDetails SkuDetails { get; }

        /// <summary>
        /// Set by the native manager when a purchase arrives, cleared when a consumable is consumed.
        /// </summary>
        public Purchase Purchase { get; internal set; }

        public string Id => _info.Id;
        public ProductType ProductType => _info.ProductType;
        public bool CanBePurchased => SkuDetails != null && Purchase == null;
        public bool IsPurchased => Purchase != null;

        public string LocalizedTitle => SkuDetails?.Title ?? string.Empty;
        public string LocalizedDescription => SkuDetails?.Description ?? string.Empty;
        public string LocalizedPrice => SkuDetails?.Price ?? string.Empty;
        public string Currency => SkuDetails?.PriceCurrencyCode ?? string.Empty;
        public float Price => SkuDetails == null ? 0f : SkuDetails.PriceAmountMicros / 1000000f;
        public string PurchaseToken => Purchase?.Token;

        public override string ToString()
        {
            return Id;
        }
    }
}
