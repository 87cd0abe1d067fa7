/*
 * Main menu controller. It restores the saved game mode, dot type, sound settings and swipe
 * sensitivity. It starts the chosen mode by scene index, toggles the settings panel and the dot
 * description pop-up through BackButtonManager, and opens leaderboards, achievements and links.
 * Most button actions log an analytics event first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {

	public GameObject MainPanel, SettingsPanel;
	public AnotherScrollSnap Level, DotType;
	public GameObject ButtonImages;
	public GameObject PopUp;
	public Slider swipeSlider;
	public Button soundButton, musicButton;
	public Color onColor, offColor;
	public AudioMixer audioMixer;

	private BackButtonManager backButtonManager;
	/// <summary>
	/// The entries line up with dot indices 0–4 used by ShowPopUp.
	/// </summary>
	private string[] dotDiscriotion = {
		"Complete <color=red>41</color> phases in <color=green>PUZZLE</color> mode",
		"Earn <color=red>200</color> points in <color=orange>ENDLESS</color> mode",
		"Earn <color=red>48</color> points in <color=red>SURVIVAL</color> mode",
		"Earn <color=red>400</color> points in <color=orange>ENDLESS</color> mode",
		"Earn <color=red>96</color> points in <color=red>SURVIVAL</color> mode"
	};

	private void Awake () {
		// Set in Awake so the snaps hold the saved choices before any Start runs.
		Level.curMode = DataStore.Instance.LastGameType;
		DotType.curMode = DataStore.Instance.DotType;
		backButtonManager = GetComponent<BackButtonManager>();
	}

	private void Start() {
		// Applies the saved sound settings to the mixer and buttons without writing them back.
		SetSoundSettings(musicButton, "MusicVol", DataStore.Instance.isMusicOn);
		SetSoundSettings(soundButton, "SoundVol", DataStore.Instance.isSoundOn);
		
		SoundManager.Instance.SetMusicMode(true);
		swipeSlider.value = DataStore.Instance.SwipeKoeff;

		SetButtonLocks();
	}

	public void StartGame()	{

		DataStore.Instance.LastGameType = Level.curMode;
		// A chosen dot that is not unlocked leaves the saved dot type unchanged.
		if (DataStore.Instance.isDotEnabled(DotType.curMode)) {
			DataStore.Instance.DotType = DotType.curMode;
		}

		string eventName = "startMode";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("gameMode", GetPlayModeName(Level.curMode));
		parameters.Add("dotIndexsnum", "Dot_" + DataStore.Instance.DotType);
		Analytics.CustomEvent(eventName, parameters);

		// Game modes map to build indices offset by one, e.g. mode 0 loads scene 1.
		SceneManager.LoadScene(Level.curMode + 1);
	}

	public void StartGame(int buttonNum) {

		if (buttonNum != Level.curMode) {
			// If another mode's pane is chosen, it scrolls there first and starts one second
			// later, giving the scroll time to finish.
			Level.ScrollToPane(buttonNum);
			
			Invoke("StartGame", 1f);
		} else {
			StartGame();
		}
	}

	

	private string GetPlayModeName(int playModeInd) {
		if (playModeInd == (int)GameType.Endless) {
			return GameType.Endless.ToString();
		} else if (playModeInd == (int)GameType.Puzzle) {
			return GameType.Puzzle.ToString();
		} else if (playModeInd == (int)GameType.Surival) {
			return GameType.Surival.ToString();
		}
		// An index that matches none of the three game types yields an empty name for analytics.
		return string.Empty;
	}

	public void SetButtonLocks() {

		// Starts at 1, so child 0 is never locked. For each later dot that is not unlocked, the
		// button stays clickable and its first child is shown.
		for (int i = 1; i < ButtonImages.transform.childCount; i++) {
			Transform button = ButtonImages.transform.GetChild(i);
			button.GetComponent<Button>().enabled = !DataStore.Instance.isDotEnabled(i);
			button.GetChild(0).gameObject.SetActive(!DataStore.Instance.isDotEnabled(i));
		}
	}

	//=========================================================
	// Events
	public void SettingsPanelActiv() {
		string eventName = "gotoSettings";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		Analytics.CustomEvent(eventName, parameters);
		
		// Passing SettingsPanelExit lets the back button close the panel the same way the
		// on-screen button does.
		backButtonManager.GoToMenu(SettingsPanelExit);
		SoundManager.Instance.PlayButtonSound();
		MainPanel.SetActive(false);
		SettingsPanel.SetActive(true);
	}

	public void SettingsPanelExit() {
		
		backButtonManager.ReturnFromMenu();
		SoundManager.Instance.PlayButtonSound();
		MainPanel.SetActive(true);
		SettingsPanel.SetActive(false);
	}

	public void ShowPopUp(int dotNum) {
		backButtonManager.GoToMenu(HidePopUp);
		// dotNum must be 0–4 to index the description array.
		PopUp.GetComponentInChildren<Text>().text = dotDiscriotion[dotNum];
		PopUp.SetActive(true);
	}

	public void HidePopUp() {
		backButtonManager.ReturnFromMenu();
		PopUp.SetActive(false);
	}

	public void GoToURL(string url) {
		string eventName = "menuButtonPress";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// Logs ten characters starting at index 7; a url shorter than 17 characters throws before
		// the link opens.
		parameters.Add("button", url.Substring(7, 10));
		Analytics.CustomEvent(eventName, parameters);

		SoundManager.Instance.PlayButtonSound();
		Application.OpenURL(url);
	}

	public void ShowMoreGames() {
		string eventName = "menuButtonPress";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("button", "moreGames");
		Analytics.CustomEvent (eventName, parameters);

		SoundManager.Instance.PlayButtonSound();
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}

	public void ShowLiderBoard() {
		string eventName = "menuButtonPress";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("button", "liderBoard");
		Analytics.CustomEvent(eventName, parameters);
		SoundManager.Instance.PlayButtonSound();
		SocialProvider.ShowLeaderboard();
	}

	public void ShowAcvhievements() {
		string eventName = "menuButtonPress";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("button", "achievement");
		Analytics.CustomEvent(eventName, parameters);
		SoundManager.Instance.PlayButtonSound();
		SocialProvider.ShowAchievements();
	}

	public void SetSwipeKoeff(float koeff) {
		// Rounded up, then kept only if 11–499; e.g. 10.2 becomes 11 and is saved, while exactly
		// 10 is ignored.
		int koeffInt = Mathf.CeilToInt(koeff);
		if (koeffInt > 10 && koeffInt < 500) {
			DataStore.Instance.SwipeKoeff = koeffInt;
		}
	}

	public void OnMusicToggle() {
		// Flips the stored flag, applies it, and stores the returned value.
		DataStore.Instance.isMusicOn = SetSoundSettings(musicButton, "MusicVol", !DataStore.Instance.isMusicOn);
	}

	public void OnSoundToggle() {
		DataStore.Instance.isSoundOn = SetSoundSettings(soundButton, "SoundVol", !DataStore.Instance.isSoundOn);
		SoundManager.Instance.PlayButtonSound();
	}

	private bool SetSoundSettings(Button button, string volName, bool isOn) {

		ToggleButton(button, isOn);
		// On sets the exposed mixer parameter to 0 dB; off drops it to -80 dB to mute.
		audioMixer.SetFloat(volName, isOn ? 0f : -80f);
		
		return isOn;
	}

	private void ToggleButton(Button button, bool isOn) {

		ColorBlock colors = button.colors;
		// Both normal and highlighted colours are set so the on/off colour still shows while the
		// button is highlighted.
		colors.normalColor = isOn ? onColor : offColor;
		colors.highlightedColor = isOn ? onColor : offColor;
		button.colors = colors;
	}
}
