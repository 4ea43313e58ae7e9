/*
 * Plain serializable container for a payment: product identifier, request data, quantity and
 * application user name.
 */
using System;

namespace AllaZo.Adapters.MRGS.IOS {
    [Serializable]
    public class SKTransactionPayment {
        public string productIdentifier;

        public string requestData;

        public int quantity;

        public string applicationUsername;
    }
}
