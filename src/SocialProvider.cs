using UnityEngine;

/// <summary>
/// The game's leaderboards and achievements, through Unity's Social API.
/// </summary>
public static class SocialProvider {

	/// <summary>
	/// Signs the local user in.
	/// </summary>
	public static void Activate() {
		Social.localUser.Authenticate(success => Debug.Log("Social sign-in: " + (success ? "signed in" : "failed")));
	}

	public static void ReportScore(long score, string leaderboardId) {
		Social.ReportScore(score, leaderboardId, success => Debug.Log("Score " + score + " reported to " + leaderboardId + ": " + success));
	}

	public static void UnlockAchievement(string achievementId) {
		Social.ReportProgress(achievementId, 100.0, success => Debug.Log("Achievement " + achievementId + " unlocked: " + success));
	}

	public static void ShowLeaderboard() {
		Social.ShowLeaderboardUI();
	}

	public static void ShowAchievements() {
		Social.ShowAchievementsUI();
	}
}
