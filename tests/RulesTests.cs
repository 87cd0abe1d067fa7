/*
 * Checks the game's rules one component at a time: stored keys and defaults, chunk-type picks, ad
 * counters, achievement thresholds, cannon aim points, spawn-point cycling and bullet paths. Each
 * test relaunches through Play.Launch, which reseeds Random with 7, so random picks repeat from
 * run to run. Private methods are reached through Play.Call by reflection, so renaming them breaks
 * these tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests {

	[Fact]
	public void DataStoreKeepsItsKeysAndDefaults() {
		Play.Launch();
		DataStore data = DataStore.Instance;
		// Defaults: swipe 50, last mode 1, both sounds on, dot 0 open and dot 3 locked.
		Assert.Equal(50, data.SwipeKoeff);
		Assert.Equal(1, data.LastGameType);
		Assert.True(data.isMusicOn && data.isSoundOn);
		Assert.True(data.isDotEnabled(0));
		Assert.False(data.isDotEnabled(3));

		// The survival mode's scores go under keys built from its enum name, and survival
		// achievement 1 opens dot 3.
		data.SetHighScore(GameType.Surival, 48);
		data.SetAchievement(GameType.Surival, 1);
		data.HasSeenInfoPanel = false;
		Assert.Equal(48, PlayerPrefs.GetInt("Surival_HIGHSCORE", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("Surival_ACH1", 0));
		Assert.True(data.isDotEnabled(3));
		Assert.True(data.HasSeenInfoPanel);
		data.LastTimeSeenCross = "12";
		Assert.Equal("12", PlayerPrefs.GetString("LAST_TIME_SHOWED_CROSS", "0"));
		// A puzzle high score also sets the highest puzzle level.
		data.SetHighScore(GameType.Puzzle, 7);
		Assert.Equal(7, data.MaxPuzzleLevel);
	}

	[Fact]
	public void CreatorNeverPicksChunkType1Or2TwiceInARow() {
		Play.Launch();
		Creator creator = new GameObject("Creator").AddComponent<Creator>();
		creator.type3probability = 40;
		// With the fixed seed, all 2000 picks are reproducible. Types 1 and 2 may never follow
		// themselves, but 3 may.
		int[] types = Enumerable.Range(0, 2000).Select(i => (int)Play.Call(creator, "GetNextType")).ToArray();
		Assert.Equal(new[] { 1, 2, 3 }, types.Distinct().OrderBy(t => t));
		for (int i = 1; i < types.Length; i++) {
			Assert.False(types[i] != 3 && types[i] == types[i - 1]);
		}
	}

	[Fact]
	public void AdsCountDeathsForInterstitialsAndAllowOneContinueOutsidePuzzle() {
		Play.Mode("EndlessTab");
		AdProvider ads = AdProvider.Instance;
		// Seven deaths are expected to give two interstitials and leave the counter at 1.
		for (int i = 0; i < 7; i++) {
			ads.ShowAdIfNeeded();
		}
		Assert.Equal(2, Host.Log.Count(line => line.Contains("interstitial")));
		Assert.Equal(1, DataStore.Instance.DeathsAdCount);

		Assert.True(ads.CanShowRewardedAd());
		DataStore.Instance.UsedContinueEndless = 1;
		Assert.False(ads.CanShowRewardedAd());
		// Selecting a mode again allows a continue once more, but puzzle never allows one.
		ads.SelectGameMode(GameType.Endless);
		Assert.True(ads.CanShowRewardedAd());
		ads.SelectGameMode(GameType.Puzzle);
		Assert.False(ads.CanShowRewardedAd());
	}

	[Fact]
	public void AchievementsUnlockAtTheirThresholdsAndTheBestScoreOnlyRises() {
		Play.Launch();
		AchievementManager.Tracker endless = AchievementManager.Instance.endlessAchv;
		// ReportScore returns the best score so far, so reporting 150 after 199 still returns and
		// stores 199.
		Assert.Equal(199, endless.ReportScore(199));
		Assert.False(DataStore.Instance.HasAchievement(GameType.Endless, 1));
		Assert.Equal(199, endless.ReportScore(150));
		Assert.Equal(199, DataStore.Instance.GetHighScore(GameType.Endless));

		endless.ReportScore(200);
		Assert.True(DataStore.Instance.HasAchievement(GameType.Endless, 1));
		Assert.False(DataStore.Instance.HasAchievement(GameType.Endless, 2));
		endless.ReportScore(400);
		Assert.True(DataStore.Instance.isDotEnabled(4));

		// A puzzle score of 40 leaves dot 1 locked, and 41 unlocks it and reports the achievement.
		AchievementManager.Instance.puzzleAchv.ReportScore(40);
		Assert.False(DataStore.Instance.isDotEnabled(1));
		AchievementManager.Instance.puzzleAchv.ReportScore(41);
		Assert.True(DataStore.Instance.isDotEnabled(1));
		Assert.True(Play.Logged("Achievement ACHIEVEMENT_PUZZLE_SOLVER_ID unlocked: True"));
	}

	[Fact]
	public void CannonAimSpacesItsPointsFromTheCannonToTheTarget() {
		Play.Launch();
		GameObject cannon = new GameObject("Cannon");
		cannon.transform.position = new Vector3(1f, 1f, 0f);
		CannonAim aim = cannon.AddComponent<CannonAim>();
		aim.target = new GameObject("Target").transform;
		aim.target.position = new Vector3(4f, 7f, 0f);
		// The four points run evenly from (1,1) to (4,7): x rises by 1 and y by 2 each step.
		Vector3[] points = aim.GetPoints(4);
		Assert.Equal(new[] { 1f, 2f, 3f, 4f }, points.Select(p => p.x));
		Assert.Equal(new[] { 1f, 3f, 5f, 7f }, points.Select(p => p.y));
	}

	[Fact]
	public void TimedCreatorAdvancesThroughItsPointsBeforeEachSpawn() {
		Play.Launch();
		GameObject prefab = new GameObject("Rock");
		prefab.SetActive(false);
		TimedCreator creator = new GameObject("Spawner").AddComponent<TimedCreator>();
		creator.prefab = prefab;
		Transform[] points = Enumerable.Range(0, 3).Select(i => new GameObject("P" + i).transform).ToArray();
		var order = new List<int>();
		int next = 0;
		for (int i = 0; i < 4; i++) {
			// CreatePrefab advances the index before spawning and wraps at the count, so starting
			// from 0 with 3 points gives 1, 2, 0, 1.
			next = (int)Play.Call(creator, "CreatePrefab", points, 3, next);
			order.Add(next);
		}
		Assert.Equal(new[] { 1, 2, 0, 1 }, order);
	}

	[Fact]
	public void ABulletFollowsItsPointsAndEndsAtTheLast() {
		Play.Launch();
		GameObject bullet = new GameObject("Bullet", typeof(Rigidbody2D), typeof(BulletMove));
		bullet.GetComponent<BulletMove>().Fire(new[] { Vector3.zero, new Vector3(2f, 0f, 0f), new Vector3(4f, 0f, 0f) }, 2f);
		Host.Run(0.5f);
		// Half a second in, the bullet should be near the middle point at x 2.
		Assert.InRange(bullet.transform.position.x, 1.8f, 2.2f);
		Host.Run(0.6f);
		// Unity's bool conversion is false once the bullet is destroyed at the last point.
		Assert.False(bullet);
	}
}
