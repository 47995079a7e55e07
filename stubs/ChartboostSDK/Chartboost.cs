// Stand-in for the Chartboost ad SDK (an ad service, not rebuilt): showing an ad prints that it
// was shown, and a rewarded video completes at once, raising didCompleteRewardedVideo.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        private readonly string name;

        private CBLocation(string name) { this.name = name; }

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void showInterstitial(CBLocation location) => Console.WriteLine("(ad: interstitial at " + location + ")");

        public static void showRewardedVideo(CBLocation location)
        {
            Console.WriteLine("(ad: rewarded video at " + location + ")");
            didCompleteRewardedVideo?.Invoke(location, 0);
        }
    }
}
