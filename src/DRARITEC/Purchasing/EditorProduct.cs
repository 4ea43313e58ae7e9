namespace DRARITEC.Purchasing
{
    /// <summary>
    /// Product simulated in the editor, where there is no store: the id stands for title and
    /// description, and there is no price.
    /// </summary>
    public class EditorProduct : IProduct
    {
        private readonly ProductInfo _info;

        public EditorProduct(ProductInfo info)
        {
            _info = info;
        }

        public string Id => _info.Id;
        public ProductType ProductType => _info.ProductType;
        public bool CanBePurchased => !IsPurchased;
        public bool IsPurchased { get; internal set; }

        public string LocalizedTitle => Id;
        public string LocalizedDescription => Id;
        public string LocalizedPrice => string.Empty;
        public string Currency => string.Empty;
        public float Price => 0f;
        public string PurchaseToken => IsPurchased ? Id : null;

        public override string ToString()
        {
            return Id;
        }
    }
}
