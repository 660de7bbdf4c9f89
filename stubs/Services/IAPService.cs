// Stands in for the app store's billing: every purchase and restore answers unpaid. Only a test
// that sets PayNextPurchase gets its next purchase paid.
using System;

namespace EVL.Services
{
    public class IAPService
    {
        /// <summary>
        /// Set by a test alone; the next purchase is paid, then the flag clears.
        /// </summary>
        public static bool PayNextPurchase;

        /// <summary>
        /// Told when a purchase ends: the sku and whether it was paid.
        /// </summary>
        public Action<string, bool> OnPurchaseEnded;

        public void Purchase(string sku)
        {
            var paid = PayNextPurchase;
            PayNextPurchase = false;
            OnPurchaseEnded(sku, paid);
        }

        public void Restore(Action<bool> callback)
        {
            callback(false);
        }
    }
}
