/*
 * Boots the IAP demo scene and presses its buttons, checking each outcome through the debug log
 * and the buttons' state. Purchases fail, restore finishes, no delayed promo purchase is found, a
 * cancelled promo popup buys nothing, and a product marked as purchased disables its button.
 */
using System.Linq;
using DRARITEC.Purchasing;
using DRARITEC.Purchasing.Demo;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Tools
{
    // The IAP demo scene's buttons against the billing stand-in, which answers unpaid.
    public class IapDemoTests
    {
        [Fact]
        public void DemoInitsFailsAnUnpaidPurchaseRestoresAndCancelsAPromoPurchase()
        {
            GameHost.Boot(IapDemoScene.Name);
            GameHost.RunFrames(1);
            var demo = Object.FindObjectOfType<DemoMain>();
            // Finds a button by its child path under the demo object.
            Button Button(string path) => demo.transform.Find(path).GetComponent<Button>();
            // Searches every logged message, so the order of the messages is not checked.
            bool Logged(string message) => Debug.Messages.Any(m => m.message == message);

            Assert.True(Logged("IAP inited successfully"));
            var fullVersion = Button("buyNonConsumable");
            // The button's label is the product id.
            Assert.Equal("com.example.demoapp.fullversion", fullVersion.GetComponentInChildren<Text>().text);
            Assert.True(fullVersion.interactable);
            Assert.False(demo.transform.Find("promoPopup").gameObject.activeSelf);

            fullVersion.onClick.Invoke();
            Assert.True(Logged("Purchase failed: com.example.demoapp.fullversion"));
            Button("buyConsumable").onClick.Invoke();
            Assert.True(Logged("Purchase failed: com.example.demoapp.consumable"));
            // A failed purchase leaves the full-version button enabled.
            Assert.True(fullVersion.interactable);
            Button("Restore").onClick.Invoke();
            Assert.True(Logged("Restore finished"));
            Button("CheckPromo").onClick.Invoke();
            Assert.True(Logged("No delayed promo purchases found"));

            // A promo purchase shown in the popup and cancelled is not bought.
            var popup = demo.GetComponentInChildren<PromoPurchasePopup>(true);
            var subscription = IAPManager.Instance.GetProducts().Single(p => p.Id == "com.example.demoapp.subscriptionbase");
            popup.HandlePromoPurchase(subscription);
            Assert.Equal("com.example.demoapp.subscriptionbase()", popup.GetComponentInChildren<Text>().text);
            // Cancelling must log nothing, so the message count is compared before and after.
            var messages = Debug.Messages.Count;
            Button("promoPopup/Cancel").onClick.Invoke();
            Assert.False(popup.gameObject.activeSelf);
            Assert.Equal(messages, Debug.Messages.Count);

            GooglePlayIAPManager.Current.MarkPurchased("com.example.demoapp.fullversion");
            // Marking the product as purchased disables its button at once, without running a
            // frame.
            Assert.False(fullVersion.interactable);
        }
    }
}
