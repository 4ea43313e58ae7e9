/*
 * Internal callbacks that report each purchase outcome, including a promo start, together with the
 * IProduct it concerns.
 */
using DRARITEC.Purchasing;

namespace DRARITEC.Purchasing
{
    interface IPurchaseListener
    {
        void PurchaseCancelled(IProduct product);
        
        void PurchaseFailed(IProduct product);
        
        void PurchaseSucceeded(IProduct product);
        
        void PromoPurchaseStarted(IProduct product);
    }
}
