namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a banner ad's position on the device screen.
    /// </summary>
    /// <remarks>You can add constants to this enum to support additional
    /// positions in the future.</remarks>
    public enum AdPosition
    {
        /// <summary>
        /// Indicates that the banner should be placed at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Indicates that the banner should be placed at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Indicates that the banner should be placed at the top left of the screen.
        /// This is only supported on tablets.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Indicates that the banner should be placed at the top right of the screen.
        /// This is only supported on tablets.
        /// </summary>
        TopRight,

        /// <summary>
        /// Indicates that the banner should be placed at the bottom left of the screen.
        /// This is only supported on tablets.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Indicates that the banner should be placed at the bottom right of the screen.
        /// This is only supported on tablets.
        /// </summary>
        BottomRight
    }
}
