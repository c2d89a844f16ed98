namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the possible positions for an ad when it is displayed in a View.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The ad is placed at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// The ad is placed at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// The ad is placed at the upper left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The ad is placed at the upper right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// The ad is placed at the lower left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The ad is placed at the lower right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// The ad is horizontally centered in the screen.
        /// </summary>
        Center
    }
}
