/*
 * Starts in-app purchases and turns their asynchronous results into UI feedback. LaunchPurchase
 * checks readiness, connectivity and that the product exists, then opens a system fader and hands
 * the product to the IAP manager. Update polls the result queues and restore flags that Purchases
 * fills from IAP callbacks. It clears them, closes the fader and shows localized message windows
 * where needed. A parental window, when present, relaunches the remembered product once it
 * completes.
 */
using PatrolCafe.Statistics;
using PatrolCafe.Ui;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Purchasing
{
    using DRARITEC.Generic.Extensions;
    using DRARITEC.MVC;
    using DRARITEC.Purchasing;
    using UnityUi.Localization;

    public class PurchaseLauncher : IPurchaseLauncher, IModel
    {
        private const string NoInternetTitleKey         = "MESSAGE_TITLE_NO_INTERNET";
        private const string NoInternetMessageKey       = "MESSAGE_NO_INTERNET";
        private const string PurchaseFailedMessageKey   = "PURCHASE_FAILED";

        private const string RestorePurchasesTitleKey         = "RESTORE_TITLE";
        private const string RestorePurchasesFailedMessageKey = "RESTORE_INAPP_ERROR";
        private const string RestorePurchasesCompletedMessageKey = "RESTORE_INAPP_SUCCESS";

        private readonly Purchases  _purchases;
        private readonly WindowsSpawner _windowsSpawner;
        private readonly IAPStatisticksEventsHandler _iapStatisticksEvents;

        private ParentalWindowModel _parentalWindow;
        private StandardWindowModel _systemFader;
        /// <summary>
        /// Kept so that a completed parental check can relaunch the same product.
        /// </summary>
        private string              _productIdInProgress;

        public PurchaseLauncher( Purchases purchases, WindowsSpawner windowsSpawner,IAPStatisticksEventsHandler iapStatisticksEvents )
        {
            _iapStatisticksEvents = iapStatisticksEvents;
            _purchases      = purchases;
            _windowsSpawner = windowsSpawner;
        }

        private IIAPManager IapManager => IAPManager.Instance;

        /// <summary>
        /// Only the two reachable states count; NotReachable, the remaining value, yields false.
        /// </summary>
        private bool HasInternetConnection => Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
                                              Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;

        public bool CanLaunchPurchase => IapManager.Inited && !IapManager.PurchaseInProgress;

        /// <summary>
        /// Each call drains whatever results arrived since the last one. Success, cancel and
        /// failure are each checked, so several kinds can be handled in one call.
        /// </summary>
        public void Update()
        {
            CheckParentalWindow();

            CheckSucceeded();
            CheckCancelled();
            CheckFailed();

            CheckRestoringPurchases();
        }

        public void LateUpdate()
        {

        }

        public bool LaunchPurchaseFullVersion( bool fullScreenParental )
        {
            return LaunchPurchase( Purchases.ProductIdFullVersion, fullScreenParental );
        }

        /// <summary>
        /// Returns true once the product is handed to the IAP manager, not when the purchase
        /// finishes; the outcome arrives later through Update. Each false return shows a message: a
        /// generic failure when the manager is not ready or the id is unknown, and a no-internet
        /// message otherwise.
        /// </summary>
        public bool LaunchPurchase( string productId, bool fullScreenParental )
        {
            if( !CanLaunchPurchase )
            {
                OpenFailedPurchaseMessageWindow();

                return false;
            }

            if( !HasInternetConnection )
            {
                OpenNoInternetMessageWindow();

                return false;
            }

            var product = GetProduct( productId );

            if( product == null )
            {
                Debug.LogErrorFormat( "There is no product with id {0}", productId );
                OpenFailedPurchaseMessageWindow();

                return false;
            }

            _productIdInProgress = productId;
            LaunchPurchase( product );

            return true;
        }

        /// <summary>
        /// The fader opens before the request and stays open until a success, cancel, failure or
        /// restore result closes it.
        /// </summary>
        private void LaunchPurchase( IProduct product )
        {
            OpenSystemFaderWindow();
            IapManager.LaunchPurchase( product );
        }

        private IProduct GetProduct( string id )
        {
            return IapManager.GetProducts().FirstOrDefault( p => p.Id == id );
        }

        /// <summary>
        /// Sends one statistics event however many ids are queued. For example, two queued
        /// successes give one event and are both cleared.
        /// </summary>
        private void CheckSucceeded()
        {
            if( _purchases.ProductIdsSucceeded.Count == 0 )
            {
                return;
            }
            _iapStatisticksEvents.SendPurchaseEvent();
            _purchases.ProductIdsSucceeded.Clear();
            CloseSystemFader();
        }

        /// <summary>
        /// Cancellation shows no message and only closes the fader.
        /// </summary>
        private void CheckCancelled()
        {
            if( _purchases.ProductIdsCancelled.Count == 0 )
            {
                return;
            }

            _purchases.ProductIdsCancelled.Clear();
            CloseSystemFader();
        }

        private void CheckFailed()
        {
            if( _purchases.ProductIdsFailed.Count == 0 )
            {
                return;
            }

            _purchases.ProductIdsFailed.Clear();
            OpenFailedPurchaseMessageWindow();
            CloseSystemFader();
        }

        /// <summary>
        /// Success is checked first and returns, so if both flags are set, the failure is handled
        /// on the next call.
        /// </summary>
        private void CheckRestoringPurchases()
        {
            if( _purchases.RestoreSucceeded )
            {
                OpenCompletedRestorePurchasesMessageWindow();
                _purchases.RestoreSucceeded = false;
                CloseSystemFader();
                return;
            }

            if( _purchases.RestoreFailed )
            {
                OpenFailedRestorePurchasesMessageWindow();
                _purchases.RestoreFailed = false;
                CloseSystemFader();
            }
        }

        /// <summary>
        /// On Completed, launches the remembered product directly, skipping the checks in the
        /// public LaunchPurchase. A window closed without completing is simply dropped.
        /// </summary>
        private void CheckParentalWindow()
        {
            if( _parentalWindow == null )
            {
                return;
            }

            if( _parentalWindow.ParentalState == ParentalWindowStates.Completed )
            {
                LaunchPurchase( GetProduct( _productIdInProgress ) );
                _parentalWindow = null;

                return;
            }

            if( _parentalWindow.State == WindowStates.Closed )
            {
                _parentalWindow = null;
            }
        }

        /// <summary>
        /// The null check lets every result handler call this even when no fader is open.
        /// </summary>
        private void CloseSystemFader()
        {
            if( _systemFader != null )
            {
                _systemFader.Close();
                _systemFader = null;
            }

        }

        private void OpenFailedPurchaseMessageWindow()
        {
            OpenMessageWindow( string.Empty, PurchaseFailedMessageKey );
        }

        private void OpenFailedRestorePurchasesMessageWindow()
        {
            OpenMessageWindow( RestorePurchasesTitleKey, RestorePurchasesFailedMessageKey );
        }

        private void OpenCompletedRestorePurchasesMessageWindow()
        {
            OpenMessageWindow( RestorePurchasesTitleKey, RestorePurchasesCompletedMessageKey );
        }

        private void OpenNoInternetMessageWindow()
        {
            OpenMessageWindow( NoInternetTitleKey, NoInternetMessageKey );
        }

        /// <summary>
        /// An empty key skips the localization lookup and leaves that text empty, as the
        /// purchase-failure message does for its title.
        /// </summary>
        private void OpenMessageWindow( string keyTitle, string keyMessage )
        {
            var title   = keyTitle.IsNotEmpty() ? Localization.Get( keyTitle ) : string.Empty;
            var message = keyMessage.IsNotEmpty() ? Localization.Get( keyMessage ) : string.Empty;
            var data    = new MessageWindowData( title, message );

            _windowsSpawner.CreateWithData<MessageWindowController, MessageWindowData>( data, WindowRoots.Settings );
        }

        /// <summary>
        /// Stores only the model; CloseSystemFader closes the window through it.
        /// </summary>
        private void OpenSystemFaderWindow()
        {
            _systemFader = _windowsSpawner.Create<StandardWindowController>( WindowPrefabNames.SystemFader, WindowRoots.SystemFader ).Model;
        }

    }
}
