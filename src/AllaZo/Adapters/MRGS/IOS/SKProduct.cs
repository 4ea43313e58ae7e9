/*
 * Plain serializable container of product fields: description, title, numeric price, price locale
 * and identifier.
 */
using System;

namespace AllaZo.Adapters.MRGS.IOS {
    [Serializable]
    public class SKProduct {
        public string localizedDescription;
        public double price;
        public string localizedTitle;
        public string priceLocale;
        public string productIdentifier;
    }
}
