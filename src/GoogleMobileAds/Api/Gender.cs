namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender target for personalized ads.
    /// </summary>
    /// <remarks>You can add constants to this enum to support additional values in the future.</remarks>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender
        /// </summary>
        Unknown,

        /// <summary>
        /// Male
        /// </summary>
        Male,

        /// <summary>
        /// Female
        /// </summary>
        Female
    }
}
