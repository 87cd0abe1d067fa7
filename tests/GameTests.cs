using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {

	[Fact]
	public void EndlessWaitsForASwipeThenClimbsWithTheCameraScoreAndNewChunks() {
		Play.Mode("EndlessTab");
		GameObject dot = Play.Dot();
		Rigidbody2D body = dot.GetComponent<Rigidbody2D>();
		Assert.True(Play.Shown("InfoPanel"));
		Assert.True(body.isKinematic);
		Player.Key(KeyCode.UpArrow);
		Assert.Equal(Vector2.zero, body.velocity);

		Player.Swipe(0f, 200f);
		Assert.False(body.isKinematic);
		// A swipe of 200 upward frees the kinematic body and sets 4 up, where the up arrow before
		// it changed nothing; the right arrow then gives 3 sideways and the left arrow takes it
		// back to 0.
		Assert.Equal(4f, body.velocity.y);
		Player.Key(KeyCode.RightArrow);
		Assert.Equal(3f, body.velocity.x);
		Player.Key(KeyCode.LeftArrow);
		Assert.Equal(0f, body.velocity.x);
		Host.Run(4f);
		// Four seconds are about 240 frames of the default 1/60 second, so at 4 up a second the
		// climb is at most 16 units; the checks ask only for lower bounds on the score, the
		// respawn marker and the next chunk's height.
		Assert.True(int.Parse(Scenes.Get<Text>("CurScore").text) >= 12);
		Assert.True(dot.GetComponent<EndlessRespawn>().position.y >= 11f);
		Assert.True(GameObject.FindGameObjectWithTag("CreateNext").transform.position.y > 20f);
		// The FPS text starts with 60 because every Step of Host.Run uses the default frame time
		// of 1/60 second.
		Assert.StartsWith("60 FPS", Scenes.Get<Text>("FPS").text);
		Assert.True(Scenes.Named["Killer"].transform.position.y > -6f);
		// A destroyed object converts to false, so this waits up to four more seconds for the
		// start chunk to be destroyed, and the Killer must still exist afterwards.
		Assert.True(Player.PlayUntil(() => !Scenes.Named["StartChunkRespawn"], 4f));
		Assert.True(Scenes.Named["Killer"]);
	}

	[Fact]
	public void ASwipeMovesTheDotOnceAndOnlyPastTheStoredThreshold() {
		Play.Launch();
		DataStore.Instance.SwipeKoeff = 120;
		UnityEngine.SceneManagement.SceneManager.LoadScene(3);
		// SceneManager.LoadScene only queues scene 3, and this Step builds it, after SwipeKoeff
		// has been set to 120.
		Host.Step();
		Rigidbody2D body = Play.Dot().GetComponent<Rigidbody2D>();
		// A swipe of 110 stays below the 120 and moves nothing; the next is over 120 on both axes
		// and must give an upward velocity of 4 with nothing sideways.
		Player.Swipe(0f, 110f);
		Assert.Equal(Vector2.zero, body.velocity);
		Player.Swipe(130f, 125f);
		Assert.Equal(new Vector2(0f, 4f), body.velocity);
	}

	[Fact]
	public void DeathShowsTheLoseMenuAndOneRewardedContinueRespawnsAtTheLastMarker() {
		Play.Mode("EndlessTab");
		Player.Swipe(0f, 200f);
		Host.Run(2f);
		Player.Key(KeyCode.DownArrow);
		Player.Key(KeyCode.DownArrow);
		Play.UntilLoseMenu();
		GameObject dead = Play.Dot();
		// After death the dead dot is hidden, time stands at scale 0 and the analytics line is in
		// the log; this first death counts one Endless game and offers the Reward continue.
		Assert.False(dead.GetComponent<SpriteRenderer>().enabled);
		Assert.True(Play.Logged("Analytics playerDeath {gameMode: Endless}"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Shown("Reward"));
		Assert.Equal(Scenes.Get<Text>("Score").text, Scenes.Get<Text>("AvScore").text);
		Assert.Equal(1, DataStore.Instance.GameCountEndless);

		// The respawn marker is read from the dead dot before Reward, because the continue puts in
		// a different dot object, which must stand exactly on that marker.
		Vector3 respawn = dead.GetComponent<EndlessRespawn>().position;
		Player.Press("Reward");
		GameObject dot = Play.Dot();
		Assert.NotSame(dead, dot);
		Assert.Equal(respawn, dot.transform.position);
		Assert.False(Play.Shown("LoseMenu"));
		Assert.True(Play.Shown("BestScoreLine"));
		Player.Key(KeyCode.Escape);
		// One more Step lets any scene load queued by Escape finish, since loads take effect at
		// the end of a Step; play stays in the endless scene with the swipe panel and normal time.
		Host.Step();
		Assert.Equal("endless", Play.Scene());
		Assert.True(Play.Shown("SwipePanel"));
		Assert.Equal(1f, Time.timeScale);

		Transform camera = Scenes.Named["Main Camera"].transform;
		float cameraY = camera.position.y;
		Player.Swipe(0f, 200f);
		Host.Run(1f);
		// After the continue the camera still follows the dot: one second of climbing lifts it
		// more than 2 above where it was.
		Assert.True(camera.position.y > cameraY + 2f);
		Player.Swipe(0f, -200f);
		Player.Swipe(0f, -200f);
		Play.UntilLoseMenu();
		// The second death of the run offers no Reward, so the rewarded continue comes only once.
		Assert.False(Play.Shown("Reward"));
		Player.Press("Restart");
		Host.Run(0.1f);
		Assert.False(Play.Shown("LoseMenu"));
		Assert.True(Play.Dot().GetComponent<Rigidbody2D>().isKinematic);
		float best = DataStore.Instance.GetHighScore(GameType.Endless);
		// The best-score line sits 1.7 below the stored high score, compared to 3 decimal places;
		// a best of 14 puts it at 12.3.
		Assert.Equal(-1.7f + best, Scenes.Named["BestScoreLine"].transform.position.y, 3);
	}

	[Fact]
	public void PauseStopsTimeAndTheBackKeyResumes() {
		Play.Mode("EndlessTab");
		Player.Swipe(0f, 200f);
		Player.Press("PauseButton");
		Assert.True(Play.Shown("PauseMenu"));
		// At a scale of 0 each Step adds no game time, so no FixedUpdate, physics step, Invoke or
		// WaitForSeconds coroutine moves on while paused.
		Assert.Equal(0f, Time.timeScale);
		Player.Key(KeyCode.Escape);
		Assert.False(Play.Shown("PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
		Player.Press("PauseButton");
		Player.Press("PauseMenuButton");
		Host.Step();
		Assert.Equal("mainmenu", Play.Scene());
		// Leaving for the main menu from the pause menu puts the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheDotsLightPulsesAndSettlesBackAfterAFlare() {
		Play.Mode("EndlessTab");
		Light2D light = Play.Dot().GetComponent<Light2D>();
		Assert.True(light.enabled);
		float before = light.LightRadius;
		// The radius changes within 2.9 to 3.6 while it pulses; a flare pushes it past 10 within
		// half a second, and a second later it is back in range, checked more loosely from 2.5.
		Host.Run(0.1f);
		Assert.NotEqual(before, light.LightRadius);
		Assert.InRange(light.LightRadius, 2.9f, 3.6f);
		Play.Dot().GetComponent<LightTickler>().StartFlare();
		Host.Run(0.5f);
		Assert.True(light.LightRadius > 10f);
		Host.Run(1f);
		Assert.InRange(light.LightRadius, 2.5f, 3.6f);
	}

	[Fact]
	public void SurvivalKeepsTheDotMovingAndItsHazardsKillIt() {
		Play.Mode("SurvivalTab");
		GameObject dot = Play.Dot();
		// Survival starts the dot at the origin, and Reward later brings it back there.
		Assert.Equal(Vector3.zero, dot.transform.position);
		Player.Swipe(0f, 200f);
		Rigidbody2D body = dot.GetComponent<Rigidbody2D>();
		Assert.Equal(4f, body.velocity.y);
		// A sideways velocity of 0.5 set by hand is back at 2, to 3 decimal places, within 0.05
		// seconds, so survival keeps the dot moving at a set speed.
		body.velocity = new Vector2(0.5f, 0f);
		Host.Run(0.05f);
		Assert.Equal(2f, body.velocity.x, 3);

		Host.Run(2.5f);
		Assert.False(Scenes.Get<BoxCollider2D>("Bouncer").isTrigger);
		// Exactly one of Spike0, Spike1 and Spike2 is shown, and the Bouncer's box is solid rather
		// than a trigger.
		Assert.Equal(1, new[] { 0, 1, 2 }.Count(i => Play.Shown("Spike" + i)));
		Assert.True(Scenes.Named["Patrol"].transform.position.x > -3f);
		Transform patrol = Scenes.Named["Patrol"].transform;
		// The patrol speed is raised to 27 so that a half-second window is enough to reach the
		// other end; the three waits check that it turns at both the 2.9 and the -2.9 ends.
		Scenes.Get<Waypoint>("Patrol").speed = 27f;
		Assert.True(Player.PlayUntil(() => patrol.position.x > 2.9f, 0.5f));
		Assert.True(Player.PlayUntil(() => patrol.position.x < -2.9f, 0.5f));
		Assert.True(Player.PlayUntil(() => patrol.position.x > 2.9f, 0.5f));
		Assert.True(Scenes.Named["SlidingBlock"].transform.position.x > 0f);

		// Moving the dot onto the patrol gives both the same centre, and two boxes with one centre
		// always overlap in this host's physics, so the next physics step reaches the hazard if
		// both carry a box.
		dot.transform.position = Scenes.Named["Patrol"].transform.position;
		Play.UntilLoseMenu();
		Assert.True(Play.Logged("Analytics playerDeath {gameMode: Surival}"));
		Player.Press("Reward");
		Assert.Equal(Vector3.zero, Play.Dot().transform.position);
	}

	[Fact]
	public void TheLevelSelectColoursProgressAndOpensOnlyReachedLevels() {
		Play.Mode("PuzzleTab");
		// Reporting 6 to the puzzle achievement and then reloading scene 1 lets the level select
		// read that progress when it is built again.
		AchievementManager.Instance.puzzleAchv.ReportScore(6);
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		Host.Run(0.5f);
		LevelSelectManager select = Scenes.Get<LevelSelectManager>("LevelScroll");
		Assert.Equal(select.completeColor, Scenes.Get<Image>("Level5").color);
		Assert.Equal(select.currentColor, Scenes.Get<Image>("Level6").color);
		Assert.Equal(select.disableColor, Scenes.Get<Image>("Level7").color);
		Assert.True(Scenes.Named["Content"].transform.localPosition.y > 0f);
		// A pointer down on the scroll view stops its motion: the content's height stays the same
		// over the next 0.2 seconds.
		Player.PointerDown("LevelScroll");
		float stopped = Scenes.Named["Content"].transform.localPosition.y;
		Host.Run(0.2f);
		Assert.Equal(stopped, Scenes.Named["Content"].transform.localPosition.y);

		// Pressing the disabled Level7 stays on the level select, while the reached Level4 opens
		// the puzzle scene at level 4.
		Player.Press("Level7");
		Host.Step();
		Assert.Equal("levelselect", Play.Scene());
		Player.Press("Level4");
		Host.Step();
		Assert.Equal("puzzle", Play.Scene());
		Assert.Equal(4, LevelManger.Instance.CurrentLevel());
	}

	[Fact]
	public void APuzzleGoalCompletesTheLevelAndTheLastOneReturnsToTheLevelSelect() {
		Play.Mode("PuzzleTab");
		Player.Press("Level0");
		Host.Step();
		Player.Swipe(0f, 200f);
		// Level 0 is solved by swiping up within three seconds; its goal logs its particle burst,
		// and both the current and the highest reached puzzle level become 1.
		Assert.True(Player.PlayUntil(() => LevelManger.Instance.CurrentLevel() == 1, 3f));
		Assert.True(Play.Logged("Goal0 emits 100 particles"));
		Assert.Equal(1, DataStore.Instance.MaxPuzzleLevel);
		Assert.Equal(1, DataStore.Instance.CurrentPuzzleLevel);

		// Starting at the last index, LevelCount - 1, and solving it returns to the level select
		// and stores LevelCount as the highest level; with 10 levels, index 9 leads to a stored
		// 10.
		Scenes.Get<GameManager>("GameManager").StartFromLevel(Scenes.LevelCount - 1);
		Host.Step();
		Assert.Equal(Scenes.LevelCount - 1, DataStore.Instance.CurrentPuzzleLevel);
		Player.Swipe(0f, 200f);
		Assert.True(Player.PlayUntil(() => Play.Scene() == "levelselect", 5f));
		Assert.Equal(Scenes.LevelCount, DataStore.Instance.MaxPuzzleLevel);
	}

	[Fact]
	public void APuzzleDeathNamesTheLevelOffersNoContinueAndRestartsIt() {
		Play.Mode("PuzzleTab");
		Player.Press("Level0");
		Host.Step();
		Scenes.Get<GameManager>("GameManager").StartFromLevel(3);
		Player.Swipe(-200f, 0f);
		Play.UntilLoseMenu();
		// A puzzle death logs the level as L3 and offers no Reward, and Restart reloads the same
		// level 3.
		Assert.True(Play.Logged("Analytics playerDeathOnPuzzle {levelsnum: L3}"));
		Assert.False(Play.Shown("Reward"));
		Player.Press("Restart");
		Host.Step();
		Assert.Equal(3, LevelManger.Instance.CurrentLevel());

		Player.Swipe(-200f, 0f);
		Play.UntilLoseMenu();
		Player.Press("Levels");
		Host.Step();
		Assert.Equal("levelselect", Play.Scene());
		// Leaving through Levels puts the time scale back from the lose menu's 0 to 1, and Back on
		// the level select goes to the main menu.
		Assert.Equal(1f, Time.timeScale);
		Player.Press("Back");
		Host.Step();
		Assert.Equal("mainmenu", Play.Scene());
	}
}
