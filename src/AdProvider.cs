using UnityEngine;

/// <summary>
/// Shows interstitials every deathsPerAd deaths and the rewarded video that continues a game. It finds
/// the ad network through IInterstitialAd and IRewardedVideoAd on its own GameObject, and survives
/// scene loads.
/// </summary>
public class AdProvider : MonoBehaviour {

	public int deathsPerAd = 3;

	private IInterstitialAd interstitialAd;
	private IRewardedVideoAd rewardedVideoAd;
	private GameType gameType;

	private static AdProvider _instance;
	public static AdProvider Instance { get { return _instance; } }

	private void Awake() {
		_instance = this;
		DontDestroyOnLoad(gameObject);
		interstitialAd = GetComponent<IInterstitialAd>();
		rewardedVideoAd = GetComponent<IRewardedVideoAd>();
	}

	/// <summary>
	/// Starts a new game in the mode: its used-continue count goes back to 0.
	/// </summary>
	public void SelectGameMode(GameType type) {
		gameType = type;
		UsedContinue = 0;
	}

	private int UsedContinue {
		get {
			if (gameType == GameType.Endless) {
				return DataStore.Instance.UsedContinueEndless;
			}
			return gameType == GameType.Surival ? DataStore.Instance.UsedContinueSurvival : 0;
		}
		set {
			if (gameType == GameType.Endless) {
				DataStore.Instance.UsedContinueEndless = value;
			} else if (gameType == GameType.Surival) {
				DataStore.Instance.UsedContinueSurvival = value;
			}
		}
	}

	/// <summary>
	/// Not in Puzzle, once a game, and only while a video is ready.
	/// </summary>
	public bool CanShowRewardedAd() {
		return gameType != GameType.Puzzle && UsedContinue == 0 && rewardedVideoAd.isVideoReady();
	}

	/// <summary>
	/// Counts the death and shows an interstitial at every deathsPerAd-th one; nothing after the
	/// no-ads purchase.
	/// </summary>
	public void ShowAdIfNeeded() {
		if (DataStore.Instance.HasNoAds) {
			return;
		}
		int deaths = DataStore.Instance.DeathsAdCount + 1;
		if (deaths >= deathsPerAd && interstitialAd.isInterstitialReady() && interstitialAd.TryShowInterstitial()) {
			deaths = 0;
		}
		DataStore.Instance.DeathsAdCount = deaths;
	}

	/// <summary>
	/// After the video the game goes on: the dead dot is destroyed and a new dot stands where it would
	/// respawn, waiting for a swipe.
	/// </summary>
	public void ShowRewardedAd() {
		if (!rewardedVideoAd.TryShowVideo()) {
			return;
		}
		UsedContinue++;

		GameObject deadDot = GameObject.FindGameObjectWithTag("Player");
		EndlessRespawn respawn = deadDot.GetComponent<EndlessRespawn>();
		Vector3 position = respawn != null ? respawn.position : Vector3.zero;
		Destroy(deadDot);

		GameManager.Instance.HideLoseMenu();
		GameManager.Instance.CreateDot(position);
		GameManager.Instance.EnableSwipePanel();
	}
}
