namespace GoogleMobileAds.Api
{
    // Specifies the vertical position of an ad view. Used in the creation of a BannerView
    public enum AdPosition
    {
        // Positions ad at top of screen.
        Top,
        // Positions ad at bottom of screen.
        Bottom,
        // Positions ad in the top-left corner of the screen.
        TopLeft,
        // Positions ad in the top-right corner of the screen.
        TopRight,
        // Positions ad in the bottom-left corner of the screen.
        BottomLeft,
        // Positions ad in the bottom-right corner of the screen.
        BottomRight,
        // Centers ad horizontally on the screen.
        Center
    }
}
