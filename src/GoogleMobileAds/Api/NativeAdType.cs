/*
 * Kinds of native ad. CustomTemplate is the only one, with value 0.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the characteristics for displaying a native ad.
    /// </summary>
    public enum NativeAdType
    {
        CustomTemplate,
    }
}
