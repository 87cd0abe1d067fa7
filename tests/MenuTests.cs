/*
 * Drives the main menu through simulated launches, key presses, drags and slider moves, and checks
 * the scene, the stored settings, the log and the mixer that result. Each test starts from
 * Play.Launch, or from Play.Menu, which launches and then waits for the page snaps to measure
 * their pages. State carries over between steps through the DataStore singleton and the cached
 * player prefs, which Launch clears. Scene loads and snapping play out only while Host.Run
 * advances time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

	[Fact]
	public void BootSignsInAndOpensTheMainMenuWithItsMusic() {
		Play.Launch();
		Assert.Equal("mainmenu", Play.Scene());
		Assert.True(Social.localUser.authenticated);
		Assert.True(Scenes.Get<AudioSource>("MenuMusic").isPlaying);
	}

	[Fact]
	public void PageSnapsOpenOnStoredPagesMoveWithArrowKeysAndEnableOnlyTheSnappedButton() {
		Play.Launch();
		DataStore.Instance.LastGameType = 2;
		DataStore.Instance.DotType = 3;
		// Reloading the menu after writing the stored pages makes the page snaps open on those
		// values instead of the defaults.
		UnityEngine.SceneManagement.SceneManager.LoadScene("mainmenu");
		Host.Run(2.2f);
		MainMenu menu = Scenes.Get<MainMenu>("Menu");
		Assert.Equal(2, menu.Level.curMode);
		Assert.Equal(3, menu.DotType.curMode);

		// The test expects Right then Left, starting on page 2, to end on page 1, with the dot
		// pager left on page 3.
		Player.Key(KeyCode.RightArrow);
		Player.Key(KeyCode.LeftArrow);
		Host.Run(1f);
		Assert.Equal(1, menu.Level.curMode);
		Assert.Equal(3, menu.DotType.curMode);
		// Only the button of the snapped page, Level1, stays enabled.
		Assert.Equal(new[] { false, true, false }, new[] { 0, 1, 2 }.Select(i => Scenes.Get<Button>("Level" + i).enabled));
	}

	/// <summary>
	/// Each case shifts the content, drags by dx and expects a page. The content should then rest
	/// at shift - 370 - 320 * page, so 100, -200, 2 gives -910 within one unit.
	/// </summary>
	[Theory]
	[InlineData(0f, -200f, 2)]
	[InlineData(0f, -100f, 1)]
	[InlineData(0f, 250f, 0)]
	[InlineData(100f, -200f, 2)]
	public void ADragSnapsToTheNearestPage(float contentShift, float dx, int page) {
		Play.Launch();
		Scenes.Named["LevelContainer"].transform.localPosition += new Vector3(contentShift, 0f, 0f);
		Host.Run(2.2f);
		MainMenu menu = Scenes.Get<MainMenu>("Menu");
		Player.Drag("Level", dx, 0f);
		Host.Run(1.5f);
		Assert.Equal(page, menu.Level.curMode);
		float centre = contentShift - 370f - 320f * page;
		Assert.InRange(Scenes.Named["LevelContainer"].transform.localPosition.x, centre - 1f, centre + 1f);
	}

	[Fact]
	public void ALockedDotShowsItsLockAndUnlockTextUntilTheBackKey() {
		MainMenu menu = Play.Menu();
		// An endless score of 200 is reported so the locks have something to reflect: Lock1 stays
		// shown and Lock2 is hidden.
		AchievementManager.Instance.endlessAchv.ReportScore(200);
		menu.SetButtonLocks();
		Assert.True(Play.Shown("Lock1"));
		Assert.False(Play.Shown("Lock2"));
		Assert.False(Player.Press("Dot2"));

		Player.Press("Dot1");
		// The pop-up names 41 phases, the puzzle score that unlocks dot 1 in the rules tests.
		Assert.Contains("<color=red>41</color> phases", Scenes.Get<Text>("PopUpText").text);
		Player.Key(KeyCode.Escape);
		Assert.False(Play.Shown("PopUp"));
	}

	[Fact]
	public void StartGameStoresTheModeButNotALockedDotAndLoadsTheModesScene() {
		MainMenu menu = Play.Menu();
		// Dragging by -320 moves the dot pager one page, onto the locked dot 1, so DotType stays
		// 0.
		Player.Drag("Dot", -320f, 0f);
		Player.Press("Level1");
		Host.Step();
		Assert.Equal("endless", Play.Scene());
		Assert.Equal(1, DataStore.Instance.LastGameType);
		Assert.Equal(0, DataStore.Instance.DotType);
		Assert.True(Play.Logged("Analytics startMode {gameMode: Endless, dotIndexsnum: Dot_0}"));

		menu = Play.Menu();
		// A puzzle score of 41 unlocks dot 1, so the same drag now stores DotType 1.
		AchievementManager.Instance.puzzleAchv.ReportScore(41);
		Player.Drag("Dot", -320f, 0f);
		Player.Press("SurvivalTab");
		// The survival scene loads only after a delay, so the menu is still active until time
		// runs.
		Assert.Equal("mainmenu", Play.Scene());
		Host.Run(1.1f);
		Assert.Equal("survival", Play.Scene());
		Assert.Equal(2, DataStore.Instance.LastGameType);
		Assert.Equal(1, DataStore.Instance.DotType);
	}

	[Fact]
	public void SettingsPanelOpensAndTheBackKeyClosesIt() {
		Play.Menu();
		Player.Press("Settings");
		Assert.True(Play.Shown("SettingsPanel"));
		Assert.False(Play.Shown("MainPanel"));
		Player.Key(KeyCode.Escape);
		Assert.False(Play.Shown("SettingsPanel"));
		Assert.True(Play.Shown("MainPanel"));
	}

	/// <summary>
	/// Values round up: 10.2 becomes 11 and 498.5 becomes 499. 10 and 499.5, which rounds up to
	/// 500, fall outside 11 to 499, and the default of 50 stays.
	/// </summary>
	[Theory]
	[InlineData(10.2f, 11)]
	[InlineData(498.5f, 499)]
	[InlineData(10f, 50)]
	[InlineData(499.5f, 50)]
	public void TheSwipeSliderStoresTheRoundedUpValueOnlyBetween11And499(float value, int stored) {
		MainMenu menu = Play.Menu();
		Player.Slide("SwipeSlider", value, menu.SetSwipeKoeff);
		Assert.Equal(stored, DataStore.Instance.SwipeKoeff);
	}

	[Fact]
	public void SoundTogglesSetTheMixerAndComeBackAtTheNextMenu() {
		MainMenu menu = Play.Menu();
		Player.Press("Settings");
		Player.Press("Music");
		float volume;
		menu.audioMixer.GetFloat("MusicVol", out volume);
		// Music off mutes its mixer group at -80 and paints the button with offColor.
		Assert.Equal(-80f, volume);
		Assert.False(DataStore.Instance.isMusicOn);
		Assert.Equal(menu.offColor.r, menu.musicButton.colors.normalColor.r);

		// Two presses turn sound off and back on, which restores 0.
		Player.Press("Sound");
		Player.Press("Sound");
		menu.audioMixer.GetFloat("SoundVol", out volume);
		Assert.Equal(0f, volume);

		// The reloaded menu applies the stored music setting to the mixer again.
		UnityEngine.SceneManagement.SceneManager.LoadScene("mainmenu");
		Host.Run(0.1f);
		Scenes.Get<MainMenu>("Menu").audioMixer.GetFloat("MusicVol", out volume);
		Assert.Equal(-80f, volume);
	}

	[Fact]
	public void LinksOpenTheirAddressAndSocialUiShowsWhatWasReported() {
		Play.Menu();
		Player.Press("Rate");
		// Rate logs an analytics event for the button, then opens the store page.
		Assert.True(Play.Logged("Analytics menuButtonPress {button: /play.goog}"));
		Assert.True(Play.Logged("Opens URL https://play.google.com/store/apps/details?id=APP_ID"));

		// The leaderboard shows the reported 230, and the achievement unlocked at 200 shows as
		// complete.
		AchievementManager.Instance.endlessAchv.ReportScore(230);
		Player.Press("Leaderboard");
		Player.Press("Achievements");
		Assert.True(Play.Logged("Leaderboards: LEADERBOARD_ENDLESS_HIGHSCORE_ID 230"));
		Assert.True(Play.Logged("Achievements: ACHIEVEMENT_LONGWALKER_ID 100%"));
	}

	[Fact]
	public void TheNoAdsPurchaseIsRefusedUnpaidAndRestoreNeedsAnAppleDevice() {
		Play.Menu();
		// Before the product is marked paid, the purchase fails and no-ads stays off.
		Player.Press("NoAds");
		Assert.True(Play.Logged("OnPurchaseFailed: FAIL. Product: 'noads'"));
		Assert.False(DataStore.Instance.HasNoAds);

		Player.Press("Restore");
		Assert.True(Play.Logged("Not supported on this platform"));
		// Restore runs only once the platform reads as IPhonePlayer, and it still grants nothing
		// unpaid.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Player.Press("Restore");
		Assert.True(Play.Logged("IAP RestorePurchases continuing: True"));
		Assert.False(DataStore.Instance.HasNoAds);
	}

	[Fact]
	public void APaidNoAdsPurchaseGreysTheButtonAndStopsInterstitials() {
		Play.Menu();
		UnityEngine.SceneManagement.SceneManager.LoadScene("mainmenu");
		Host.Run(0.1f);
		StandInStore.MarkPaid("noads");
		Player.Press("NoAds");
		Assert.True(DataStore.Instance.HasNoAds);
		Assert.Equal(Color.gray.r, Scenes.Get<Button>("NoAds").colors.normalColor.r);

		Player.Press("EndlessTab");
		Host.Run(1.2f);
		// Even with a raised death count, no interstitial is logged once no-ads is owned.
		DataStore.Instance.DeathsAdCount = 5;
		AdProvider.Instance.ShowAdIfNeeded();
		Assert.False(Play.Logged("interstitial"));
	}
}
