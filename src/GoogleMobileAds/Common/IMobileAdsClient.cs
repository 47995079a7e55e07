using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Shared surface over the per-platform Mobile Ads SDK. Initialize takes the app ID, and the
    /// volume and mute settings apply to AdMob ads app-wide.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initializes the MobileAds client.
        void Initialize(string appId);

        // Sets the volume of all applications with AdMob ads.
        void SetApplicationVolume(float volume);

        // Mutes or unmutes all applications with AdMob ads.
        void SetApplicationMuted(bool muted);

        // Pauses or resumes audio for all applications with AdMob ads.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
