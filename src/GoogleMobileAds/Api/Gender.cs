namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the possible gender values of an app user.
    /// </summary>
    /// <remarks>
    /// The enum values are compatible with the numeric and string gender values used by the native
    /// Google Mobile Ads SDKs.
    /// </remarks>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, Male 1 and Female 2; compatibility with the native values depends on this
        /// order.
        /// </summary>
        Unknown,    /// Preserves the user's gender as unknown.
        Male,       /// Preserves the user's gender as male.
        Female      /// Preserves the user's gender as female.
    }
}
