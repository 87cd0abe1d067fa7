/*
 * Startup step that activates the social provider and reads DataStore.Instance, then loads the
 * main menu scene one second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Initializator : MonoBehaviour {


	private void Awake() {
		SocialProvider.Activate();
		DataStore data = DataStore.Instance;
		Invoke("LoadNextScene", 1f);
	}

	private void LoadNextScene() {
		SceneManager.LoadScene("mainmenu");
	}
}
