/*
 * Builds every scene in code, and each builder begins by clearing Named, so Named only ever holds
 * the active scene's objects. Make creates every named object and records it in Named, where
 * Program and Player look objects up; a name repeated within a scene leaves only the later object
 * findable. Objects that scripts use as prefabs are created inactive through Template or
 * SetActive(false), so they sit in the scene without running. The three game scenes build their
 * shared parts through GameScene first and then add their own objects, whose fields point at those
 * parts.
 */
using System;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes of the build order, built the way the editor's scenes hold them: the objects that the
/// scripts look up, their fields set, prefabs as inactive templates. There is no art: sprites, lights
/// and sounds are blank components.
/// </summary>
public static class Scenes {
	/// <summary>
	/// This count sets the number of level-select buttons, the number of puzzle level templates and
	/// the height of the level-select content: 10 rows of 120 units give 1200.
	/// </summary>
	public const int LevelCount = 10;
	/// <summary>
	/// This is the width of the canvas, the full-screen panels and each snap viewport. Half of it,
	/// 200, is the offset that puts a snap's content at the viewport's left edge.
	/// </summary>
	public const float ViewWidth = 400f;

	/// <summary>The current scene's objects by name, for the player to find.</summary>
	public static readonly Dictionary<string, GameObject> Named = new Dictionary<string, GameObject>();

	/// <summary>0 boot, 1 level select, 2 Endless, 3 Surival, 4 Puzzle, and "mainmenu", loaded by name.</summary>
	public static void Register() {
		// Host receives each builder under the name that the game loads its scene by.
		Host.AddScene("boot", Boot);
		Host.AddScene("levelselect", LevelSelect);
		Host.AddScene("endless", Endless);
		Host.AddScene("survival", Survival);
		Host.AddScene("puzzle", Puzzle);
		Host.AddScene("mainmenu", MainMenuScene);
	}

	/// <summary>
	/// Throws KeyNotFoundException for a name absent from the current scene, and yields null when
	/// the object has no T component.
	/// </summary>
	public static T Get<T>(string name) {
		return Named[name].GetComponent<T>();
	}

	static GameObject Make(string name, GameObject parent, float x, float y, params Type[] components) {
		// The component types go to the GameObject constructor, so a RectTransform named here
		// replaces the plain Transform from the start.
		GameObject go = new GameObject(name, components);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		// The position is set after parenting, so x and y are relative to the parent.
		go.transform.localPosition = new Vector3(x, y, 0f);
		// A repeated name overwrites the earlier entry, so the later object wins.
		Named[name] = go;
		return go;
	}

	static GameObject Template(string name) {
		GameObject go = Make(name, null, 0f, 0f);
		// While inactive, the object runs no Update of its own, but scripts given it can still
		// instantiate it.
		go.SetActive(false);
		return go;
	}

	static GameObject Panel(string name, GameObject parent, float width, float height, float x, float y) {
		// Creating the RectTransform here makes the cast on the next line valid.
		GameObject go = Make(name, parent, x, y, typeof(RectTransform));
		((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
		return go;
	}

	static GameObject Hidden(string name, GameObject parent) {
		// The panel is full canvas size and is built inactive, so it stays hidden until something
		// enables it.
		GameObject go = Panel(name, parent, ViewWidth, 800f, 0f, 0f);
		go.SetActive(false);
		return go;
	}

	static Button Button(string name, GameObject parent, UnityAction onClick) {
		// Each button is 300 by 300 at its parent's centre, with an Image beside the Button. A
		// null onClick leaves the button with no listener, as for the level-select buttons.
		GameObject go = Panel(name, parent, 300f, 300f, 0f, 0f);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		if (onClick != null) {
			button.onClick.AddListener(onClick);
		}
		return button;
	}

	static Text Label(string name, GameObject parent) {
		return Panel(name, parent, 300f, 50f, 0f, 0f).AddComponent<Text>();
	}

	static BoxCollider2D Box(GameObject go, float width, float height, bool isTrigger) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = isTrigger;
		return box;
	}

	static GameObject Block(string name, string tag, GameObject parent, float x, float y, float size, bool isTrigger) {
		// A Block is a square whose box collider has the given side, and its tag is what other
		// scripts check it by.
		GameObject go = Make(name, parent, x, y);
		go.tag = tag;
		Box(go, size, size, isTrigger);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static GameObject SoundManagerObject() {
		// MainMenuScene keeps this object active, while GameScene switches it off to serve as a
		// prefab.
		GameObject go = Make("SoundManager", null, 0f, 0f);
		SoundManager sound = go.AddComponent<SoundManager>();
		sound.buttonSound = Make("ButtonSound", go, 0f, 0f).AddComponent<AudioSource>();
		sound.menuMusic = Make("MenuMusic", go, 0f, 0f).AddComponent<AudioSource>();
		sound.gameMusic = Make("GameMusic", go, 0f, 0f).AddComponent<AudioSource>();
		return go;
	}

	static void Boot() {
		Named.Clear();
		// The boot scene holds only the Initializator, and what follows is left to it.
		Make("Initializator", null, 0f, 0f).AddComponent<Initializator>();
	}

	/// <summary>
	/// A page snap: a viewport ViewWidth wide whose content starts at its left edge, with 300-wide
	/// pages laid out by a HorizontalLayoutGroup.
	/// </summary>
	static AnotherScrollSnap Snap(string name, GameObject parent, float y, int pages, Func<int, UnityAction> onClick) {
		GameObject snap = Panel(name, parent, ViewWidth, 300f, 0f, y);
		ScrollRect scroll = snap.AddComponent<ScrollRect>();
		AnotherScrollSnap snapScript = snap.AddComponent<AnotherScrollSnap>();
		// The container has zero width and sits at x -200, the viewport's left edge. The layout
		// group spaces the 300-wide pages 20 apart, so page i starts 320 i along the container;
		// for example, page 2 starts at 640.
		GameObject container = Panel(name + "Container", snap, 0f, 300f, -ViewWidth / 2f, 0f);
		container.AddComponent<HorizontalLayoutGroup>().spacing = 20f;
		scroll.content = (RectTransform)container.transform;
		for (int i = 0; i < pages; i++) {
			// Pages take the snap's name with an index, so the Level snap gives Level0 to Level2
			// and the Dot snap gives Dot0 to Dot5; onClick(i) supplies each page's listener.
			Button(name + i, container, onClick(i));
		}
		return snapScript;
	}

	static void MainMenuScene() {
		Named.Clear();
		SoundManagerObject();
		GameObject canvas = Panel("Canvas", null, ViewWidth, 800f, 0f, 0f);
		GameObject menuObject = Make("Menu", null, 0f, 0f);
		// MainMenu, BackButtonManager and Purchaser share the one object named Menu, which Program
		// reads MainMenu from.
		MainMenu menu = menuObject.AddComponent<MainMenu>();
		menuObject.AddComponent<BackButtonManager>();
		Purchaser purchaser = menuObject.AddComponent<Purchaser>();

		menu.MainPanel = Panel("MainPanel", canvas, ViewWidth, 800f, 0f, 0f);
		// The lambda's result converts to UnityAction, which takes no arguments, so the three mode
		// pages call the parameterless StartGame, while the tabs below call the overload that
		// takes a mode.
		menu.Level = Snap("Level", menu.MainPanel, 200f, 3, i => menu.StartGame);
		menu.Level.gameObject.AddComponent<ButtonEnabler>();
		// Each call of the outer lambda has its own i, so page i shows pop-up i - 1: Dot1 shows 0
		// and Dot5 shows 4.
		menu.DotType = Snap("Dot", menu.MainPanel, -100f, 6, i => () => menu.ShowPopUp(i - 1));
		menu.ButtonImages = Named["DotContainer"];
		for (int i = 0; i < 6; i++) {
			// Lock i is a 50 by 50 image on dot page i.
			Panel("Lock" + i, Named["Dot" + i], 50f, 50f, 0f, 0f).AddComponent<Image>();
		}
		// The first dot page takes no press and shows no lock.
		Named["Dot0"].GetComponent<Button>().enabled = false;
		Named["Lock0"].SetActive(false);
		string[] modes = { "PuzzleTab", "EndlessTab", "SurvivalTab" };
		for (int i = 0; i < modes.Length; i++) {
			// The copy is needed because all iterations of a for loop share one variable. Lambdas
			// that captured i would all see 3 after the loop and call StartGame(3); with the copy,
			// PuzzleTab calls StartGame(0), EndlessTab 1 and SurvivalTab 2.
			int mode = i;
			Button(modes[i], menu.MainPanel, () => menu.StartGame(mode));
		}
		Button("Settings", menu.MainPanel, menu.SettingsPanelActiv);
		Button("Leaderboard", menu.MainPanel, menu.ShowLiderBoard);
		Button("Achievements", menu.MainPanel, menu.ShowAcvhievements);
		Button("Rate", menu.MainPanel, () => menu.GoToURL("https://play.google.com/store/apps/details?id=APP_ID"));
		Button("MoreGames", menu.MainPanel, menu.ShowMoreGames);
		purchaser.noAdsButtonObject = Button("NoAds", menu.MainPanel, purchaser.BuyNoAds).gameObject;
		Button("Restore", menu.MainPanel, purchaser.RestorePurchases);

		menu.SettingsPanel = Hidden("SettingsPanel", canvas);
		// The slider gets no listener, so Player.Slide calls the handler itself.
		menu.swipeSlider = Panel("SwipeSlider", menu.SettingsPanel, 300f, 50f, 0f, 0f).AddComponent<Slider>();
		menu.soundButton = Button("Sound", menu.SettingsPanel, menu.OnSoundToggle);
		menu.musicButton = Button("Music", menu.SettingsPanel, menu.OnMusicToggle);
		Button("SettingsBack", menu.SettingsPanel, menu.SettingsPanelExit);
		menu.onColor = new Color(1f, 1f, 1f);
		// The off color is a grey at 0.4, set beside the on color of full white.
		menu.offColor = new Color(0.4f, 0.4f, 0.4f);
		// This is a fresh mixer, and Program reads MusicVol and SoundVol from it.
		menu.audioMixer = new AudioMixer();

		menu.PopUp = Hidden("PopUp", canvas);
		Label("PopUpText", menu.PopUp);
		Button("PopUpClose", menu.PopUp, menu.HidePopUp);
	}

	static void LevelSelect() {
		Named.Clear();
		GameObject canvas = Panel("Canvas", null, ViewWidth, 800f, 0f, 0f);
		// The manager sits on the scroll view, which the EventSystem sends drags and presses to.
		GameObject scroll = Panel("LevelScroll", canvas, ViewWidth, 600f, 0f, 0f);
		LevelSelectManager select = scroll.AddComponent<LevelSelectManager>();
		scroll.AddComponent<BackButtonManager>();
		// A content height of 1200 holds ten rows of 120 units.
		select.content = Panel("Content", scroll, ViewWidth, LevelCount * 120f, 0f, 0f);
		scroll.AddComponent<ScrollRect>().content = (RectTransform)select.content.transform;
		// Button i sits at y -120 i within the content; for example, Level3 is at -360.
		for (int i = 0; i < LevelCount; i++) {
			((RectTransform)Button("Level" + i, select.content, null).transform).anchoredPosition = new Vector2(0f, -120f * i);
		}
		select.scrollRectObj = scroll;
		select.viewportRect = (RectTransform)scroll.transform;
		select.levelCount = LevelCount;
		// These are the three colors that Program.LevelButtons tells apart by their red and green
		// parts.
		select.disableColor = new Color(0.3f, 0.3f, 0.3f);
		select.completeColor = new Color(0f, 1f, 0f);
		select.currentColor = new Color(1f, 0.8f, 0f);
		// LOADING is built hidden, like the other panels made by Hidden.
		select.LOADING = Hidden("Loading", canvas);
		Button("Back", canvas, select.GotoMainMenu);
	}

	/// <summary>
	/// What the three game scenes share: GameManager with its DotCreator and panels, the dot prefabs,
	/// and the SoundManager and AdProvider prefabs.
	/// </summary>
	static GameManager GameScene(GameType gameType, Vector3 moveParams) {
		// Endless, Survival and Puzzle each call this first, so the names it records, such as
		// Score and HiScore, can be looked up by the code that follows.
		Named.Clear();
		GameObject managerObject = Make("GameManager", null, 0f, 0f);
		GameManager game = managerObject.AddComponent<GameManager>();
		DotCreator dotCreator = managerObject.AddComponent<DotCreator>();
		managerObject.AddComponent<BackButtonManager>();
		game.gameType = gameType;
		// Each mode passes its own vector here, (3, 4, 0) for Endless, (4, 4, 2) for Survival and
		// (5, 5, 0) for Puzzle, and it is stored unchanged.
		dotCreator.moveParams = moveParams;

		// A single death-particle template is shared by the emitters of all six dot templates.
		GameObject particle = Template("DeathParticle");
		particle.AddComponent<Rigidbody2D>();
		particle.AddComponent<SpriteRenderer>();
		particle.AddComponent<Animator>();
		particle.AddComponent<KillTimer>();
		// The six dot templates, Dot0 to Dot5, match the six dot pages in the menu's Dot snap.
		dotCreator.TheDots = new GameObject[6];
		for (int i = 0; i < dotCreator.TheDots.Length; i++) {
			dotCreator.TheDots[i] = DotTemplate("Dot" + i, particle);
		}

		game.soundManager = SoundManagerObject();
		// The SoundManager is built like the menu's, then made inactive so it serves as a prefab.
		game.soundManager.SetActive(false);
		game.adProviderObj = Template("AdProvider");
		game.adProviderObj.AddComponent<AdProvider>();
		game.adProviderObj.AddComponent<AppodealAdNetwork>();

		GameObject canvas = Panel("Canvas", null, ViewWidth, 800f, 0f, 0f);
		// Player.Swipe invokes this button's SwipeToStart while the panel is shown.
		game.swipePanel = Button("SwipePanel", canvas, game.SwipeToStart).gameObject;
		game.pauseButton = Button("PauseButton", canvas, game.ShowPauseMenu).gameObject;
		game.infoPanel = Hidden("InfoPanel", canvas);
		game.LOADING = Hidden("Loading", canvas);
		Label("FPS", canvas).gameObject.AddComponent<DisplayFPS>();

		game.loseMenu = Hidden("LoseMenu", canvas);
		// Score, HiScore and AvScore sit in the lose menu, so they show only when it does; Endless
		// hands them to Score.
		Label("Score", game.loseMenu);
		Label("HiScore", game.loseMenu);
		Label("AvScore", game.loseMenu);
		game.rewardButton = Button("Reward", game.loseMenu, game.ShowRewardedAd).gameObject;
		Button("Restart", game.loseMenu, game.RestartGame);
		Button("Menu", game.loseMenu, game.BackToMainMenu);
		Button("Levels", game.loseMenu, game.ShowLevelSelect);

		game.pauseMenu = Hidden("PauseMenu", canvas);
		Button("Resume", game.pauseMenu, game.HidePauseMenu);
		Button("PauseRestart", game.pauseMenu, game.RestartGame);
		Button("PauseMenuButton", game.pauseMenu, game.BackToMainMenu);
		return game;
	}

	static GameObject DotTemplate(string name, GameObject particle) {
		GameObject dot = Template(name);
		// The Player tag is what Program finds the live dot by; its Light2D starts disabled with
		// radius 3.
		dot.tag = "Player";
		dot.AddComponent<Rigidbody2D>();
		Box(dot, 0.5f, 0.5f, false);
		dot.AddComponent<SpriteRenderer>();
		dot.AddComponent<CharacterMove>();
		dot.AddComponent<KeyboardController>();
		dot.AddComponent<SwipeController>();
		KakahEmitter emitter = dot.AddComponent<KakahEmitter>();
		emitter.deathParticle = particle;
		emitter.particleCount = 6;
		emitter.forceMax = 40f;
		emitter.forcescale = 2f;
		Light2D light = dot.AddComponent<Light2D>();
		light.LightRadius = 3f;
		light.enabled = false;
		dot.AddComponent<LightEnabler>();
		LightTickler tickler = dot.AddComponent<LightTickler>();
		tickler.diviation = 0.5f;
		tickler.speed = 1f;
		tickler.flareDuration = 0.5f;
		return dot;
	}

	/// <summary>
	/// A chunk five units high: a CreateNext marker at its top, a Respawn marker across it and
	/// obstacles at the sides: type 1 on the left, type 2 on the right, type 3 on both.
	/// </summary>
	static GameObject Chunk(string name, int type, GameObject root) {
		// With a root given, the blocks and markers go onto that root; without one, they go onto a
		// fresh inactive template named after the chunk.
		GameObject chunk = root ?? Template(name);
		// Type 1 gets only the left block, type 2 only the right, and type 3 both. Each block is a
		// 1-unit Enemy square at x ±2.5 and y 2.5.
		if (type != 2) {
			Block(name + "Left", "Enemy", chunk, -2.5f, 2.5f, 1f, false);
		}
		if (type != 1) {
			Block(name + "Right", "Enemy", chunk, 2.5f, 2.5f, 1f, false);
		}
		// The Respawn trigger spans 10 units at height 1, and the CreateNext trigger sits at
		// height 5, the chunk's top.
		Box(Make(name + "Respawn", chunk, 0f, 1f), 10f, 0.2f, true).gameObject.tag = "Respawn";
		Box(Make(name + "CreateNext", chunk, 0f, 5f), 1f, 0.2f, true).gameObject.tag = "CreateNext";
		return chunk;
	}

	static void Endless() {
		GameManager game = GameScene(GameType.Endless, new Vector3(3f, 4f, 0f));
		game.pauseButton.SetActive(false);
		// CurScore has no parent and starts inactive. GameManager gets its object and Score gets
		// its Text.
		Text curScore = Label("CurScore", null);
		curScore.gameObject.SetActive(false);
		game.curScoreText = curScore.gameObject;
		// Both score lines start at y -100.
		game.BestScoreLine = Make("BestScoreLine", null, 0f, -100f);
		game.AvScoreLine = Make("AvScoreLine", null, 0f, -100f);

		GameObject camera = Make("Main Camera", null, 0f, 0f);
		camera.tag = "MainCamera";
		// Trigger contacts in Unity need a Rigidbody2D on one side, so the camera's 8 by 14
		// trigger box gets a kinematic one.
		camera.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(camera, 8f, 14f, true);
		CameraMove cameraMove = camera.AddComponent<CameraMove>();
		cameraMove.dumpFactor = 0.2f;
		Score score = camera.AddComponent<Score>();
		score.curScoreText = curScore;
		score.scoreText = Get<Text>("Score");
		score.hiScoreText = Get<Text>("HiScore");
		score.avScoreText = Get<Text>("AvScore");
		score.BestScoreLine = game.BestScoreLine;
		score.avScoreLine = game.AvScoreLine;
		Creator creator = camera.AddComponent<Creator>();
		// Creator gets one template of each type, and type3probability 40 is left for Creator to
		// use.
		creator.prefabs_t1 = new GameObject[] { Chunk("ChunkT1", 1, null) };
		creator.prefabs_t2 = new GameObject[] { Chunk("ChunkT2", 2, null) };
		creator.prefabs_t3 = new GameObject[] { Chunk("ChunkT3", 3, null) };
		creator.type3probability = 40;
		// Make registers StartChunk as an active object at the origin, and Chunk then adds both
		// side blocks and the two markers under it.
		Chunk("StartChunk", 3, Make("StartChunk", null, 0f, 0f));

		// The killer starts 6 units below the camera's start, with its 20 by 1 collider disabled;
		// KillerMove also gets the camera's transform.
		GameObject killer = Make("Killer", null, 0f, -6f);
		killer.tag = "Enemy";
		killer.AddComponent<Rigidbody2D>().isKinematic = true;
		KillerMove killerMove = killer.AddComponent<KillerMove>();
		killerMove.collider = Box(killer, 20f, 1f, false);
		killerMove.collider.enabled = false;
		killerMove.minVelocity = 1f;
		killerMove.dumpFactor = 0.2f;
		killerMove.CameraTrans = camera.transform;
		// Under the killer, out of reach of the killer's and the camera's boxes: it removes what the
		// killer has passed.
		GameObject killZone = Make("KillZone", killer, 0f, -10f);
		Box(killZone, 20f, 2f, true);
		killZone.AddComponent<Killer>();
	}

	static void Survival() {
		// GameType.Surival is spelled as the enum names it.
		GameManager game = GameScene(GameType.Surival, new Vector3(4f, 4f, 2f));
		game.pauseButton.SetActive(false);

		// The rock is set inactive after its components are added, so it serves as the spawner's
		// prefab.
		GameObject rock = Block("Rock", "Enemy", null, 0f, 0f, 0.6f, true);
		rock.AddComponent<Rigidbody2D>();
		rock.AddComponent<AddVelocity>().speedx = 1.5f;
		rock.SetActive(false);
		TimedCreator spawner = Make("Spawner", null, 0f, 0f).AddComponent<TimedCreator>();
		// The spawn points lie at x -6 (y 4, 0 and -4) and x 6 (y 4 and -4).
		spawner.spawnPointsLeft = new Transform[] {
			Make("Left0", null, -6f, 4f).transform, Make("Left1", null, -6f, 0f).transform, Make("Left2", null, -6f, -4f).transform };
		spawner.spawnPointsRight = new Transform[] { Make("Right0", null, 6f, 4f).transform, Make("Right1", null, 6f, -4f).transform };
		spawner.prefab = rock;
		spawner.spawnInterval = 2f;
		// A 2 by 40 trigger carrying Killer sits at x 14, to the right of every spawn point.
		GameObject bound = Make("Bound", null, 14f, 0f);
		Box(bound, 2f, 40f, true);
		bound.AddComponent<Killer>();

		// The bullet is an inactive kinematic trigger that the cannon uses as its prefab.
		GameObject bullet = Block("Bullet", "Enemy", null, 0f, 0f, 0.3f, true);
		bullet.AddComponent<Rigidbody2D>().isKinematic = true;
		bullet.AddComponent<BulletMove>();
		bullet.SetActive(false);
		// The cannon at (-5, 5) aims at a target at (5, 5), across the top of the arena.
		GameObject cannonObject = Make("Cannon", null, -5f, 5f);
		cannonObject.AddComponent<CannonAim>().target = Make("CannonTarget", null, 5f, 5f).transform;
		Cannon cannon = cannonObject.AddComponent<Cannon>();
		cannon.bulletPrefab = bullet;
		cannon.fireInterval = 3f;
		cannon.bulletSpeed = 10f;

		// The pen is a solid, untagged 2 by 2 square at (4, -3), the same point as the bouncer, so
		// the bouncer's 0.8 trigger starts inside it. Program prints "(solid)" once the bouncer's
		// collider stops being a trigger.
		Block("Pen", "Untagged", null, 4f, -3f, 2f, false);
		GameObject bouncer = Block("Bouncer", "Enemy", null, 4f, -3f, 0.8f, true);
		bouncer.AddComponent<Rigidbody2D>();
		VelocityManager velocity = bouncer.AddComponent<VelocityManager>();
		velocity.startForce = 20f;
		velocity.maxForce = 2f;
		velocity.minForce = 0.5f;
		velocity.startAngle = 20f;

		GameObject patrol = Block("Patrol", "Enemy", null, -3f, 3f, 1f, false);
		patrol.AddComponent<Rigidbody2D>().isKinematic = true;
		Waypoint waypoint = patrol.AddComponent<Waypoint>();
		// The patrol starts on PatrolA at (-3, 3), and PatrolB lies 6 units to its right.
		waypoint.points = new Transform[] { Make("PatrolA", null, -3f, 3f).transform, Make("PatrolB", null, 3f, 3f).transform };
		waypoint.speed = 3f;

		// The sliding block starts at (0, -5), with limits at x -4 and 4.
		GameObject slider = Block("SlidingBlock", "Enemy", null, 0f, -5f, 1f, false);
		slider.AddComponent<Rigidbody2D>().isKinematic = true;
		move_block_physics slide = slider.AddComponent<move_block_physics>();
		slide.left = -4f;
		slide.right = 4f;
		slide.speed_gorizont = 2f;

		// Three inactive spikes lie at x -5, 0 and 5 and y -7, under a parent that carries
		// RandomChildEnabler.
		GameObject spikes = Make("Spikes", null, 0f, 0f);
		spikes.AddComponent<RandomChildEnabler>();
		for (int i = 0; i < 3; i++) {
			Block("Spike" + i, "Enemy", spikes, -5f + 5f * i, -7f, 1f, false).SetActive(false);
		}
	}

	static void Puzzle() {
		GameManager game = GameScene(GameType.Puzzle, new Vector3(5f, 5f, 0f));
		// The swipe panel starts hidden in Puzzle.
		game.swipePanel.SetActive(false);
		GameObject camera = Make("Main Camera", null, 0f, 0f);
		camera.tag = "MainCamera";
		camera.AddComponent<CameraFollow>().y_corr = 2f;

		LevelManger levels = Make("LevelManager", null, 0f, 0f).AddComponent<LevelManger>();
		levels.levels = new GameObject[LevelCount];
		// Level i is an inactive template holding a Finish-tagged 0.5 trigger goal at (0, 3 + 0.5
		// i), so level 9's goal is at 7.5, and a spike at (-3, 0).
		for (int i = 0; i < LevelCount; i++) {
			GameObject level = levels.levels[i] = Template("PuzzleLevel" + i);
			GameObject goal = Block("Goal" + i, "Finish", level, 0f, 3f + i * 0.5f, 0.5f, true);
			goal.AddComponent<ParticleSystem>();
			goal.AddComponent<DotCollect>();
			Block("Spike" + i, "Enemy", level, -3f, 0f, 1f, false);
		}
	}
}
