/*
 * Plays the game from its boot scene through scripted walks and prints what a user would do and
 * see. Main seeds UnityEngine.Random, has Scenes add its scene builders to Host, loads the first
 * scene, runs Boot, and then runs the chosen walks in a fixed order. Every walk acts only through
 * Player and Host.Run and finds objects through Scenes.Named, so each lookup depends on which
 * scene is active at that moment. Every walk begins with OpenMenu, which reads the main menu's
 * objects, so each walk relies on the one before it having returned to the main menu scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game at the boot scene and plays it as a user would, printing what the game logs and,
/// after "&gt;&gt;", what the user does and sees. An argument picks a walk: menu, endless, survival or
/// puzzle; none plays them all, one after another.
/// </summary>
public static class Program {

	public static int Main(string[] args) {
		// An argument other than the four walk names matches no branch, so only Boot runs;
		// arguments after the first are ignored.
		string walk = args.Length > 0 ? args[0] : "all";
		// A fixed seed gives any code that draws from UnityEngine.Random the same sequence on
		// every run, so the printed walk repeats.
		UnityEngine.Random.InitState(7);
		// The scene builders are added to Host here, before LoadFirstScene needs them.
		Scenes.Register();
		Host.LoadFirstScene();
		Boot();
		if (walk == "menu" || walk == "all") {
			Menu();
		}
		if (walk == "endless" || walk == "all") {
			Endless();
		}
		if (walk == "survival" || walk == "all") {
			Survival();
		}
		if (walk == "puzzle" || walk == "all") {
			Puzzle();
		}
		// The result is 0 whatever the walks printed; a name missing from Named throws
		// KeyNotFoundException out of Main instead.
		return 0;
	}

	static void Say(string line) {
		Player.Say(line);
	}

	static string Scene() {
		return SceneManager.GetActiveScene().name;
	}

	/// <summary>
	/// Throws KeyNotFoundException when the active scene's builder made no object of that name.
	/// activeInHierarchy is also false when any parent is inactive, so a child of a hidden panel
	/// counts as not shown.
	/// </summary>
	static bool Shown(string name) {
		return Scenes.Named[name].activeInHierarchy;
	}

	static void Boot() {
		// 1.2 seconds of frames let the boot scene's Initializator run before the scene name is
		// read.
		Host.Run(1.2f);
		Say("the scene now is " + Scene());
	}

	/// <summary>Waits for the menu's page snaps to measure their pages.</summary>
	static MainMenu OpenMenu() {
		Host.Run(2.2f);
		MainMenu menu = Scenes.Get<MainMenu>("Menu");
		// The mode buttons Level0 to Level2 are the pages that Scenes.Snap builds for the
		// three-page Level snap, and their enabled flags show what ButtonEnabler left on.
		Say("menu: mode page " + menu.Level.curMode + ", dot page " + menu.DotType.curMode
			+ ", mode buttons on: " + string.Join(" ", Enumerable.Range(0, 3).Select(i => Scenes.Get<Button>("Level" + i).enabled ? "on" : "off")));
		return menu;
	}

	static void Menu() {
		MainMenu menu = OpenMenu();
		// A second of frames lets the snap settle before its page numbers are read.
		Player.Key(KeyCode.RightArrow);
		Host.Run(1f);
		Say("mode page " + menu.Level.curMode + ", dot page " + menu.DotType.curMode);
		// "Level" is the snap viewport, which carries the ScrollRect that Player.Drag moves. Its
		// content, LevelContainer, is built at x -200, so the printed x shows where the snap left
		// it.
		Player.Drag("Level", 250f, 0f);
		Host.Run(1f);
		Say("after the drag: mode page " + menu.Level.curMode + ", content at x " + Scenes.Named["LevelContainer"].transform.localPosition.x);

		// Range(1, 5) yields Lock1 to Lock5. Lock0 is left out because the scene builds it
		// inactive on the first dot page.
		Say("locked dots: " + string.Join(" ", Enumerable.Range(1, 5).Where(i => Shown("Lock" + i))));
		// Dot1 was wired to ShowPopUp(0), which is one less than its page index. Dot0's button is
		// disabled, so pressing it would not answer.
		Player.Press("Dot1");
		Say("pop-up: " + Scenes.Get<Text>("PopUpText").text);
		Player.Key(KeyCode.Escape);
		Say("pop-up shown: " + Shown("PopUp"));

		Player.Press("Settings");
		Say("settings shown: " + Shown("SettingsPanel"));
		// The two slides feed a high value and then a low value through SetSwipeKoeff, and each
		// printout shows what the handler stored.
		Player.Slide("SwipeSlider", 119.2f, menu.SetSwipeKoeff);
		Say("swipe threshold " + DataStore.Instance.SwipeKoeff);
		Player.Slide("SwipeSlider", 5f, menu.SetSwipeKoeff);
		Say("swipe threshold " + DataStore.Instance.SwipeKoeff);
		// Music and Sound are pressed once before the mixer is read and once more after it, so
		// each ends up pressed twice.
		Player.Press("Music");
		Player.Press("Sound");
		float music, sound;
		// These are exposed parameters of the AudioMixer that Scenes.MainMenuScene gave the menu.
		menu.audioMixer.GetFloat("MusicVol", out music);
		menu.audioMixer.GetFloat("SoundVol", out sound);
		Say("music " + DataStore.Instance.isMusicOn + " (" + music + " dB), sound " + DataStore.Instance.isSoundOn + " (" + sound + " dB), music button "
			+ menu.musicButton.colors.normalColor);
		Player.Press("Music");
		Player.Press("Sound");
		Player.Key(KeyCode.Escape);
		Say("settings shown: " + Shown("SettingsPanel"));

		// Press returns whether each button answered, and these results are not checked.
		Player.Press("Rate");
		Player.Press("MoreGames");
		Player.Press("Leaderboard");
		Player.Press("Achievements");
		Player.Press("NoAds");
		Say("no ads bought: " + DataStore.Instance.HasNoAds);
		Player.Press("Restore");
	}

	static void Endless() {
		MainMenu menu = OpenMenu();
		// A Dot page is 300 wide and has 20 units of spacing, so a drag of -320 moves the content
		// by exactly one page before the snap settles.
		Player.Drag("Dot", -320f, 0f);
		Host.Run(1f);
		Say("dot page " + menu.DotType.curMode + ", unlocked: " + DataStore.Instance.isDotEnabled(menu.DotType.curMode));
		// EndlessTab is the second entry of the tab array in Scenes.MainMenuScene, so this press
		// calls StartGame(1).
		Player.Press("EndlessTab");
		Host.Run(1.2f);
		Say("the scene now is " + Scene() + "; stored mode " + DataStore.Instance.LastGameType + ", dot " + DataStore.Instance.DotType);

		// FindGameObjectWithTag returns only active objects, so the inactive Player-tagged dot
		// templates are skipped.
		GameObject dot = GameObject.FindGameObjectWithTag("Player");
		Say("info panel shown: " + Shown("InfoPanel") + ", dot kinematic: " + dot.GetComponent<Rigidbody2D>().isKinematic);
		// While the swipe panel is shown, the first swipe lands on it and starts the game. The
		// second swipe is a plain touch for the dot.
		Player.Swipe(0f, 200f);
		Player.Swipe(0f, 200f);
		Say("dot kinematic: " + dot.GetComponent<Rigidbody2D>().isKinematic + ", velocity " + dot.GetComponent<Rigidbody2D>().velocity);
		Player.Key(KeyCode.RightArrow);
		Player.Key(KeyCode.LeftArrow);
		dot.GetComponent<LightTickler>().StartFlare();
		// Half a second matches the flareDuration that Scenes.DotTemplate sets on the tickler.
		Host.Run(0.5f);
		Say("the light flares: radius " + dot.GetComponent<Light2D>().LightRadius.ToString("F2"));
		for (int i = 0; i < 6; i++) {
			Host.Run(1f);
			Say("score " + Scenes.Get<Text>("CurScore").text + ", dot at " + dot.transform.position + ", light radius "
				+ dot.GetComponent<Light2D>().LightRadius.ToString("F2") + ", respawn at " + dot.GetComponent<EndlessRespawn>().position
				+ ", " + Scenes.Get<Text>("FPS").text);
		}
		Player.Press("PauseButton");
		Say("paused: time scale " + Time.timeScale);
		Player.Key(KeyCode.Escape);
		Say("pause menu shown: " + Shown("PauseMenu") + ", time scale " + Time.timeScale);

		// After Reward, the dot is looked up again by tag, and the new object is used from then
		// on.
		DieFalling(dot);
		Player.Press("Reward");
		GameObject newDot = GameObject.FindGameObjectWithTag("Player");
		Say("continues: lose menu shown " + Shown("LoseMenu") + ", new dot at " + newDot.transform.position + ", swipe panel shown " + Shown("SwipePanel"));
		Player.Swipe(0f, 200f);
		Player.Swipe(0f, 200f);
		Climb(newDot, 3f);
		DieFalling(newDot);
		// Of the three swipes after Restart, the first lands on the swipe panel.
		Player.Press("Restart");
		Host.Run(0.5f);
		Say("best line at y " + Scenes.Named["BestScoreLine"].transform.position.y + ", average line at y " + Scenes.Named["AvScoreLine"].transform.position.y);
		Player.Swipe(0f, 200f);
		Player.Swipe(0f, 200f);
		Player.Swipe(0f, 200f);
		Climb(GameObject.FindGameObjectWithTag("Player"), 3f);
		DieFalling(GameObject.FindGameObjectWithTag("Player"));
		Player.Press("Menu");
		// A short wait lets the scene change take effect before its name is read.
		Host.Run(0.1f);
		Say("the scene now is " + Scene());
		Player.Press("Leaderboard");
	}

	static void Climb(GameObject dot, float seconds) {
		Transform camera = Scenes.Named["Main Camera"].transform;
		// The camera's height is noted before the wait, so the printout shows how far the camera
		// moved.
		float from = camera.position.y;
		Host.Run(seconds);
		Say("climbs at " + dot.GetComponent<Rigidbody2D>().velocity.y + ": dot at " + dot.transform.position + ", camera from y " + from.ToString("F1")
			+ " to " + camera.position.y.ToString("F1") + ", score " + Scenes.Get<Text>("CurScore").text + ", killer at y "
			+ Scenes.Named["Killer"].transform.position.y.ToString("F1"));
	}

	/// <summary>Stops the dot, or turns it down, and waits for the killer.</summary>
	static void DieFalling(GameObject dot) {
		// Three single-frame key presses come first. The wait for the lose menu then lasts up to
		// 20 seconds, and its result is not checked, so the printout shows whatever state the game
		// reached.
		Player.Key(KeyCode.DownArrow);
		Player.Key(KeyCode.DownArrow);
		Player.Key(KeyCode.DownArrow);
		Player.PlayUntil(() => Shown("LoseMenu"), 20f);
		Say("dead at " + dot.transform.position + ": score " + Scenes.Get<Text>("Score").text + ", best " + Scenes.Get<Text>("HiScore").text
			+ ", average " + Scenes.Get<Text>("AvScore").text + ", continue offered " + Shown("Reward") + ", time scale " + Time.timeScale
			+ ", deaths toward an ad " + DataStore.Instance.DeathsAdCount);
	}

	static void Survival() {
		OpenMenu();
		// SurvivalTab is third in the tab array, so this press calls StartGame(2).
		Player.Press("SurvivalTab");
		Host.Run(1.2f);
		Say("the scene now is " + Scene());
		Player.Swipe(0f, 200f);
		SurviveUntilDeath();
		Player.Press("Reward");
		Say("continues: new dot at " + GameObject.FindGameObjectWithTag("Player").transform.position);
		Player.Swipe(200f, 0f);
		SurviveUntilDeath();
		Player.Press("Restart");
		Player.Swipe(0f, 200f);
		Player.Press("PauseButton");
		// PauseMenuButton is wired to BackToMainMenu, which leaves the game at the main menu for
		// the next walk.
		Player.Press("PauseMenuButton");
		Host.Run(0.1f);
		Say("the scene now is " + Scene());
	}

	/// <summary>Keeps the dot in the arena, as a player would, until a hazard gets it.</summary>
	static void SurviveUntilDeath() {
		GameObject dot = GameObject.FindGameObjectWithTag("Player");
		// There are at most 60 rounds, and each is a swipe of three frames plus up to half a
		// second of play. The loop ends early once the lose menu shows.
		for (int i = 0; i < 60 && !Shown("LoseMenu"); i++) {
			Vector3 p = dot.transform.position;
			// The dot is steered back toward the square from -4 to 4, correcting height before
			// sideways position. For example, a dot at (5, 1) gets a swipe of (-200, 0), while a
			// dot at (5, 6) gets (0, -200) and its sideways correction waits.
			if (p.y > 4f || p.y < -4f) {
				Player.Swipe(0f, p.y > 0f ? -200f : 200f);
			} else if (p.x > 4f || p.x < -4f) {
				Player.Swipe(p.x > 0f ? -200f : 200f, 0f);
			}
			Player.PlayUntil(() => Shown("LoseMenu"), 0.5f);
			// Rounds 0, 4, 8 and so on are printed, and p is the position read before that round's
			// swipe.
			if (i % 4 == 0) {
				Say("dot at " + p + ", speed " + dot.GetComponent<Rigidbody2D>().velocity.magnitude.ToString("F1")
					+ "; patrol at " + Scenes.Named["Patrol"].transform.position + ", sliding block at " + Scenes.Named["SlidingBlock"].transform.position
					+ ", bouncer at " + Scenes.Named["Bouncer"].transform.position + (Scenes.Get<BoxCollider2D>("Bouncer").isTrigger ? "" : " (solid)"));
			}
		}
		// If the rounds ran out first, the death is given up to 1.5 seconds more.
		Player.PlayUntil(() => Shown("LoseMenu"), 1.5f);
		Say("dead at " + dot.transform.position + ", continue offered " + Shown("Reward"));
	}

	static void Puzzle() {
		OpenMenu();
		// PuzzleTab is first in the tab array, so this press calls StartGame(0).
		Player.Press("PuzzleTab");
		Host.Run(1.6f);
		LevelButtons();
		// Scenes.LevelSelect gives these buttons no listener, and the printed scene and level show
		// what the presses led to.
		Player.Press("Level3");
		Player.Press("Level0");
		Host.Run(0.1f);
		Say("the scene now is " + Scene() + ", level " + LevelManger.Instance.CurrentLevel());
		Player.Swipe(0f, 200f);
		// Waits up to 5 seconds for level 1 to begin; the result is not checked.
		Player.PlayUntil(() => LevelManger.Instance.CurrentLevel() == 1, 5f);
		Say("level " + LevelManger.Instance.CurrentLevel() + ", levels completed " + DataStore.Instance.MaxPuzzleLevel);
		Host.Run(0.1f);
		Player.Swipe(-200f, 0f);
		Player.PlayUntil(() => Shown("LoseMenu"), 5f);
		Say("continue offered " + Shown("Reward"));
		Player.Press("Restart");
		Host.Run(0.1f);
		Say("level " + LevelManger.Instance.CurrentLevel());
		// Calls GameManager directly to jump to level 2.
		Scenes.Get<GameManager>("GameManager").StartFromLevel(2);
		Host.Run(0.1f);
		// Goal i sits at local y 3 + 0.5 i, so Goal2 is at y 4 within its level.
		Say("level " + LevelManger.Instance.CurrentLevel() + ", its goal at " + Scenes.Named["Goal2"].transform.position);
		Player.Swipe(-200f, 0f);
		Player.PlayUntil(() => Shown("LoseMenu"), 5f);
		Player.Press("Levels");
		Host.Run(0.5f);
		LevelButtons();
		// This needs a component on LevelScroll that implements IPointerDownHandler;
		// Scenes.LevelSelect puts LevelSelectManager there.
		Player.PointerDown("LevelScroll");
		Player.Press("Back");
		Host.Run(0.1f);
		Say("the scene now is " + Scene());
	}

	static void LevelButtons() {
		// Each button is classified by its Image color, checked against the colors set in
		// Scenes.LevelSelect. completeColor has green 1, currentColor has red 1 with green 0.8,
		// and disableColor has neither. The exact float tests hold because those colors are
		// assigned as exact constants.
		Say("the scene now is " + Scene() + ", level buttons: " + string.Join(" ", Enumerable.Range(0, Scenes.LevelCount)
			.Select(i => Scenes.Get<Image>("Level" + i).color.g == 1f ? "complete" : Scenes.Get<Image>("Level" + i).color.r == 1f ? "current" : "locked")));
	}
}
