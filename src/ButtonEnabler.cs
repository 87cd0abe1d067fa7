/*
 * Keeps only the selected button enabled among the children of this object's first child. Awake
 * caches their Button components in child order, and OnSelectionChanged enables just the one at
 * the given index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEnabler : MonoBehaviour {

	private Button[] buttons;
	private int buttonCount;

	private void Awake() {
		GetButtons();
	}

	private void OnSelectionChanged(int curInd) {

		// An index outside 0..buttonCount-1 disables every button.
		for (int i = 0; i < buttonCount; i++) {
			buttons[i].enabled = (i == curInd);
		}
	}

	private void GetButtons() {

		Transform container = transform.GetChild(0); // Container
		buttonCount = container.childCount;
		buttons = new Button[buttonCount];

		for (int i = 0; i < buttonCount; i++) {
			buttons[i] = container.GetChild(i).GetComponent<Button>();
		}
	}
}
