namespace DRARITEC.Purchasing
{
    /// <summary>
    /// A Google Play purchase record; PurchaseTime is in milliseconds since the Unix epoch.
    /// </summary>
    public class Purchase
    {
        public string OrderId { get; set; }
        public string PackageName { get; set; }
        public string ProductId { get; set; }
        public long PurchaseTime { get; set; }
        public string Token { get; set; }
        public bool AutoRenewing { get; set; }
        public string Signature { get; set; }
    }
}
