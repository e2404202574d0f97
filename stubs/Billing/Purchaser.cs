// Stand-in for the game's billing library Dordevel.Purchasing.Purchaser (Unity IAP with Google Play): there is no store
// here, so every purchase is answered unpaid (ShopController.HandleFailedPurchase), nothing is restored and no price
// is known (an empty price text). Only a test's own call may set TestPaid.
using UnityEngine;

namespace Dordevel.Purchasing
{
    public class Purchaser
    {
        // FOR TESTS ONLY: a test sets it to see the paid path (HandleSuccessPurchase). No setting, key or other code sets it.
        public static bool TestPaid;

        private static Purchaser _instance;

        public static Purchaser GetInsance()
        {
            if (_instance == null)
                _instance = new Purchaser();
            return _instance;
        }

        public void BuyProductID(string productId)
        {
            if (TestPaid)
            {
                ShopController.GetInstance().HandleSuccessPurchase(productId);
                return;
            }
            Debug.Log("BuyProductID FAIL: " + productId + " was not paid (no store)");
            ShopController.GetInstance().HandleFailedPurchase(productId);
        }

        public void RestorePurchases()
        {
            Debug.Log("RestorePurchases: nothing to restore (no store)");
        }

        public string GetProductLocalizedPriceByID(string productId)
        {
            return string.Empty;
        }
    }
}
