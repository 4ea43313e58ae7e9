/*
 * Turns a Google Play product holding a purchase into payment info through
 * ProductUtils.ToPaymentInfo. Param1 must be JSON receipt fields taken from the purchase, and
 * Param2 the purchase's signature.
 */
using AllaZo.Adapters.MRGS;
using DRARITEC.Purchasing;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests.Tools
{
    // The MRGS payment info of a purchased Google Play product: the purchase as receipt JSON and its signature.
    public class MrgsPaymentInfoTests
    {
        [Fact]
        public void PaymentInfoCarriesThePurchaseReceiptAndSignature()
        {
            // The empty SKU details leave the purchase as the only source of the receipt fields.
            var native = new GooglePlayProduct(new ProductInfo("full", ProductType.NonConsumable), new SkuDetails())
            {
                Purchase = new Purchase
                {
                    OrderId = "GPA.1", PackageName = "com.example", ProductId = "full", PurchaseTime = 1500000000000,
                    Token = "token", AutoRenewing = true, Signature = "signature"
                }
            };

            var info = ProductUtils.ToPaymentInfo(new CachedProduct(native));

            var receipt = JObject.Parse(info.Param1);
            Assert.Equal("GPA.1", (string)receipt["orderId"]);
            Assert.Equal("com.example", (string)receipt["packageName"]);
            Assert.Equal("full", (string)receipt["productId"]);
            Assert.Equal(1500000000000, (long)receipt["purchaseTime"]);
            // The purchase sets no state, yet the receipt carries 0.
            Assert.Equal(0, (int)receipt["purchaseState"]);
            Assert.Equal("token", (string)receipt["purchaseToken"]);
            Assert.True((bool)receipt["autoRenewing"]);
            Assert.Equal("signature", info.Param2);
        }
    }
}
