namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Demographic gender values.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Designates an unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Designates a male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Designates a female gender.
        /// </summary>
        Female
    }
}
