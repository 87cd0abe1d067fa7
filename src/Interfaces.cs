/// <summary>
/// Declares three contracts: readiness checks and show attempts for rewarded and interstitial ads,
/// and a call that ends a level.
/// </summary>
public interface IRewardedVideoAd
{
    bool isVideoReady();
    bool TryShowVideo();
}

public interface IInterstitialAd
{
    bool isInterstitialReady();
    bool TryShowInterstitial();
}

public interface IEndLevel
{
    void EndLevel();
}
