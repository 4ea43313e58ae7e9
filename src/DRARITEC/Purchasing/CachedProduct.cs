namespace DRARITEC.Purchasing
{
    /// <summary>
    /// The product IAPManager hands out: one object per id for the whole session, reading through
    /// to the latest product the native manager reported for that id.
    /// </summary>
    public class CachedProduct : IProduct
    {
        public CachedProduct(IProduct nativeProduct)
        {
            NativeProduct = nativeProduct;
        }

        public IProduct NativeProduct { get; internal set; }

        public string Id => NativeProduct.Id;
        public ProductType ProductType => NativeProduct.ProductType;
        public bool CanBePurchased => NativeProduct.CanBePurchased;
        public bool IsPurchased => NativeProduct.IsPurchased;

        public string LocalizedTitle => NativeProduct.LocalizedTitle;
        public string LocalizedDescription => NativeProduct.LocalizedDescription;
        public string LocalizedPrice => NativeProduct.LocalizedPrice;
        public string Currency => NativeProduct.Currency;
        public float Price => NativeProduct.Price;
        public string PurchaseToken => NativeProduct.PurchaseToken;

        public override string ToString()
        {
            return Id;
        }
    }
}
