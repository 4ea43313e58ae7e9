namespace DRARITEC.Purchasing
{
    /// <summary>
    /// What the game asks the store for: a product id and how it is sold.
    /// </summary>
    public class ProductInfo
    {
        public ProductInfo(string id, ProductType productType)
        {
            Id = id;
            ProductType = productType;
        }

        public string Id { get; }
        public ProductType ProductType { get; }
    }
}
