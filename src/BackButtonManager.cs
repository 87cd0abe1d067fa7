using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Runs what the device's back key does while a menu is open.
/// </summary>
public class BackButtonManager : MonoBehaviour {

	private UnityAction backAction;

	public void GoToMenu(UnityAction action) {
		backAction = action;
	}

	public void ReturnFromMenu() {
		backAction = null;
	}

	private void Update() {
		if (backAction != null && Input.GetKeyDown(KeyCode.Escape)) {
			backAction();
		}
	}
}
