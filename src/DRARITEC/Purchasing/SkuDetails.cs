namespace DRARITEC.Purchasing
{
    /// <summary>
    /// Google Play listing of a product. Price is the formatted text, PriceAmountMicros the amount
    /// in millionths of the currency unit.
    /// </summary>
    public class SkuDetails
    {
        public string ProductId { get; set; }
        public SkuType Type { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }
        public long PriceAmountMicros { get; set; }
        public string PriceCurrencyCode { get; set; }
    }
}
