/*
 * Keeps the first instance in a static field, listens for Chartboost's rewarded-video completion
 * only while enabled, and shows ads at the default location.
 */
using ChartboostSDK;
using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// Asks the Chartboost SDK for interstitials and rewarded videos; a completed rewarded video
    /// gives the player GameManager's rewardedCoins.
    /// </summary>
    public class CharboostAdController : MonoBehaviour
    {
        public static CharboostAdController instance;

        private void Awake()
        {
            // A later instance leaves the static field pointing at the first one.
            if (instance == null)
            {
                instance = this;
            }
        }

        private void OnEnable()
        {
            Chartboost.didCompleteRewardedVideo += DidCompleteRewardedVideo;
        }

        private void OnDisable()
        {
            Chartboost.didCompleteRewardedVideo -= DidCompleteRewardedVideo;
        }

        public void ShowInterstitialAds()
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }

        public void ShowRewardedVideoAds()
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
        }

        /// <summary>
        /// The SDK's reward amount is ignored; the coins come from GameManager.
        /// </summary>
        private void DidCompleteRewardedVideo(CBLocation location, int reward)
        {
            GameManager.Instance.AddCoins(GameManager.Instance.rewardedCoins);
        }
    }
}
