// Stand-in for the Appodeal ad network, an ad service that these machines cannot reach. One component
// that the game finds through its own ad interfaces: an ad is always ready, and showing one logs it.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public class AppodealAdNetwork : MonoBehaviour, IInterstitialAd, IRewardedVideoAd
    {
        public bool isInterstitialReady() { return true; }

        public bool TryShowInterstitial()
        {
            Debug.Log("Appodeal shows an interstitial ad");
            return true;
        }

        public bool isVideoReady() { return true; }

        public bool TryShowVideo()
        {
            Debug.Log("Appodeal shows a rewarded video");
            return true;
        }
    }
}
