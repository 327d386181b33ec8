namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the possible positions of an ad in a Unity app.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Members take the values 0 to 5 in declared order, so reordering changes any stored or
        /// passed numbers.
        /// </summary>
        Top,            /// Positions an ad at the top of the screen.
        Bottom,         /// Positions an ad at the bottom of the screen.
        TopLeft,        /// Positions an ad at the top left of the screen.
        TopRight,       /// Positions an ad at the top right of the screen.
        BottomLeft,     /// Positions an ad at the bottom left of the screen.
        BottomRight     /// Positions an ad at the bottom right of the screen.
    }
}
