/*
 * Internal restore callbacks: one call for each restored product, plus overall success and failure
 * notices.
 */
namespace DRARITEC.Purchasing
{
    interface IRestoreListener
    {
        void PurchaseRestored(IProduct product);

        void RestoreSucceeded();

        void RestoreFailed();
    }
}
