using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Loading results arrive only through these events, not from LoadAd itself, so handlers must
    /// be registered before LoadAd is called.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Register an event handler for when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Register an event handler for when a custom native ad loads.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Load an AdRequest.
        void LoadAd(AdRequest request);
    }
}
