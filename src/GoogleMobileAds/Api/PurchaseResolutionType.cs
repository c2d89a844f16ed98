/*
 * The outcomes a custom purchase can be recorded with. Values run from 0 for Failure to 3 for
 * InvalidProduct.
 */
namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
