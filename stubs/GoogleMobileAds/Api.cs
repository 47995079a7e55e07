// Stand-ins for the Google Mobile Ads SDK types that src/GoogleMobileAds names (an ad service,
// not rebuilt): empty, since the game calls none of their members.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
