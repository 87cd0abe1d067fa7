/// <summary>
/// Keeps each mode's best score, reports a new best to the mode's leaderboard and unlocks the mode's
/// achievements as the best passes their thresholds. Access goes through the lazily created Instance.
/// </summary>
public class AchievementManager {

	/// <summary>
	/// One mode's best score and achievements: threshold i unlocks achievement level i + 1.
	/// </summary>
	public class Tracker {
		GameType gameType;
		string leaderboardId;
		int[] thresholds;
		string[] achievementIds;

		public Tracker(GameType gameType, string leaderboardId, int[] thresholds, string[] achievementIds) {
			this.gameType = gameType;
			this.leaderboardId = leaderboardId;
			this.thresholds = thresholds;
			this.achievementIds = achievementIds;
		}

		/// <summary>
		/// Returns the best score, this one included.
		/// </summary>
		public int ReportScore(int score) {
			int best = DataStore.Instance.GetHighScore(gameType);
			if (score > best) {
				best = score;
				DataStore.Instance.SetHighScore(gameType, best);
				if (leaderboardId != null) {
					SocialProvider.ReportScore(best, leaderboardId);
				}
			}
			for (int i = 0; i < thresholds.Length; i++) {
				if (best >= thresholds[i] && !DataStore.Instance.HasAchievement(gameType, i + 1)) {
					DataStore.Instance.SetAchievement(gameType, i + 1);
					SocialProvider.UnlockAchievement(achievementIds[i]);
				}
			}
			return best;
		}
	}

	public Tracker endlessAchv = new Tracker(GameType.Endless, GPGSIds.leaderboard_endless_highscore,
		new int[] { 200, 400 },
		new string[] { GPGSIds.achievement_longwalker, GPGSIds.achievement_master_longwalker });

	/// <summary>
	/// Its score is the count of completed puzzle levels, which DataStore.MaxPuzzleLevel reads.
	/// </summary>
	public Tracker puzzleAchv = new Tracker(GameType.Puzzle, null,
		new int[] { 41 },
		new string[] { GPGSIds.achievement_puzzle_solver });

	static AchievementManager _instance;

	public static AchievementManager Instance {
		get {
			if (_instance == null) {
				_instance = new AchievementManager();
			}
			return _instance;
		}
	}
}
