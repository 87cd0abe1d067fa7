using UnityEngine;

/// <summary>
/// Plays the button sound and the menu or game music. The first copy survives scene loads; any later
/// copy destroys itself. Volumes are set on MainMenu's AudioMixer.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource buttonSound;
	public AudioSource menuMusic;
	public AudioSource gameMusic;

	private static SoundManager _instance;
	public static SoundManager Instance { get { return _instance; } }

	private void Awake() {
		if (_instance != null) {
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void PlayButtonSound() {
		buttonSound.Play();
	}

	/// <summary>
	/// Plays the menu music when menu is true, the game music otherwise, and stops the other.
	/// </summary>
	public void SetMusicMode(bool menu) {
		AudioSource play = menu ? menuMusic : gameMusic;
		AudioSource stop = menu ? gameMusic : menuMusic;
		stop.Stop();
		if (!play.isPlaying) {
			play.Play();
		}
	}
}
