using System.Collections.Generic;
using DRARITEC.Purchasing;
using Newtonsoft.Json;

namespace AllaZo.Adapters.MRGS {
    public static class ProductUtils {
        internal static MRGSPaymentInfo ToPaymentInfo(CachedProduct product) {
            var nativeProduct = product.NativeProduct;

            #if UNITY_EDITOR
            return ToPaymentInfo((EditorProduct)nativeProduct);
            #else
            return ToPaymentInfo((GooglePlayProduct)nativeProduct);
            #endif
        }

        private static MRGSPaymentInfo ToPaymentInfo(EditorProduct product) {
            return new MRGSPaymentInfo {
                    Param1 = "EditorParam1",
                    Param2 = "EditorParam2"
            };
        }

        private static MRGSPaymentInfo ToPaymentInfo(GooglePlayProduct product) {
            var purchase = product.Purchase;

            var param1 = new Dictionary<string, object> {
                    {"orderId", purchase.OrderId},
                    {"packageName", purchase.PackageName},
                    {"productId", purchase.ProductId},
                    {"purchaseTime", purchase.PurchaseTime},
                    {"purchaseState", 0},
                    {"purchaseToken", purchase.Token},
                    {"autoRenewing", purchase.AutoRenewing}
            };

            return new MRGSPaymentInfo {
                    Param1 = JsonConvert.SerializeObject(param1),
                    Param2 = purchase.Signature
            };
        }
    }
}
