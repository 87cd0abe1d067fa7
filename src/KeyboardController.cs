/*
 * Turns arrow-key releases into CharacterMove steps on the same object. The else-if chain handles
 * at most one key per frame, checked in the order up, down, right, left.
 */
using UnityEngine;

public class KeyboardController : MonoBehaviour {

	private CharacterMove characterMove;

	private void Start () {
		// CharacterMove must be on this GameObject, since Update calls it without a null check.
		characterMove = GetComponent<CharacterMove>();
	}
	
	private void Update () {

		if (Input.GetKeyUp(KeyCode.UpArrow)) {
			characterMove.Up();
		} else if (Input.GetKeyUp(KeyCode.DownArrow)) {
			characterMove.Down();
		} else if (Input.GetKeyUp(KeyCode.RightArrow)) {
			characterMove.Right();	
		} else if (Input.GetKeyUp(KeyCode.LeftArrow)) {
			characterMove.Left();
		}
	}
}
