/*
 * Implemented to say whether a sku is a valid purchase, to handle a completed purchase result, and
 * to supply the Android public key.
 */
namespace GoogleMobileAds.Api
{
    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);

        string AndroidPublicKey { get; }

    }
}
