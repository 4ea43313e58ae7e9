/*
 * Plain serializable container for a transaction: its payment record, identifier, numeric date and
 * receipt string.
 */
using System;

namespace AllaZo.Adapters.MRGS.IOS {
    [Serializable]
    public class SKTransaction {
        public SKTransactionPayment payment;
        public string transactionIdentifier;
        public double transactionDate;
        public string transactionReceipt;
    }
}
