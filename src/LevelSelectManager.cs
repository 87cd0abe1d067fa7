/*
 * Level select screen. Start colours and wires the existing level buttons in the content object
 * according to the highest reached puzzle level. It then scrolls the list, a step at a time,
 * toward the current level's button. Any drag or press on the list stops that scroll. A level
 * click stores the chosen level and loads the puzzle scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelSelectManager : MonoBehaviour, IBeginDragHandler, IPointerDownHandler {

	public GameObject buttonPrefab;
	public GameObject content;
	public GameObject scrollRectObj;
	public GameObject LOADING;
	public RectTransform viewportRect;

	public int levelCount;
	public Color disableColor, completeColor, currentColor, skipColor;

	//Components
	private ScrollRect scrollRect;

	//Data
	private GameObject curButton;
	private GameObject[] buttons;
	private RectTransform contentRect;
	private BackButtonManager backButtonManager;

	/// <summary>
	/// Kept so the drag and pointer handlers can stop the running scroll.
	/// </summary>
	private IEnumerator scrollToPositionCo;

	// Use this for initialization
	private void Start () {

		scrollRect = scrollRectObj.GetComponent<ScrollRect>();
		contentRect = content.GetComponent<RectTransform>();
		backButtonManager = GetComponent<BackButtonManager>();

		CreateButtons();
	}

	private void CreateButtons() {

		// Example: curLevel 3 colours buttons 0–2 complete, button 3 current and 4 onward
		// disabled; only buttons 0–3 get click handlers.
		int curLevel = DataStore.Instance.MaxPuzzleLevel;

		for (int i = 0; i < levelCount; i++) {
			// Uses the content's existing children, so content must have at least levelCount
			// children.
			GameObject button = content.transform.GetChild(i).gameObject;

			if (i < curLevel) { // Complete level
				button.GetComponent<Image>().color = completeColor;
			} else if (i == curLevel) { // Current level
				button.GetComponent<Image>().color = currentColor;
			} else { // Not complete
				button.GetComponent<Image>().color = disableColor;
			}

			if (i < curLevel || i == curLevel) {
				// There is button with known level
				// add listener with level number

				button.GetComponent<Button>().onClick.RemoveAllListeners();
				// GenDelegate gives each closure its own copy of the level; capturing the loop
				// variable directly would make every closure see its final value.
				button.GetComponent<Button>().onClick.AddListener(GenDelegate(i)); 
				
			}

			if (i == curLevel) {
				curButton = button;
				Debug.Log("CurButtonI: " + i);
			}

			// If curLevel is levelCount or higher, no button matched, so the last button is used
			// as the scroll target.
			if (i == levelCount - 1 && curButton == null) { // Current level is last
				curButton = button;
			}
		}
		// The delay gives the layout time to settle before the positions used for centring are
		// read.
		Invoke("CenterOnButton", 0.3f);
	}

	private void CenterOnButton() {

		float butY = curButton.GetComponent<RectTransform>().anchoredPosition.y;
		Vector2 startPos = contentRect.anchoredPosition;
		float viewportH = viewportRect.rect.height;
		float maxY = startPos.y + contentRect.rect.height - viewportH;
		
		int offset = 115; // DIRTY HACK
		
		
		Debug.Log("cr height" + contentRect.rect.height);
		Debug.Log(string.Format("my:{0} sp: {1}, scrollwindowY: {2}", maxY, startPos.y, viewportH));
		// Clamped to maxY so the list stops at its end. Example: startY 0, button y -1000 and
		// offset 115 give 885; with content height 2000 and viewport 800, maxY is 1200, so the
		// target stays 885.
		float endPos = Mathf.Min(startPos.y - butY - offset, maxY);

		

		scrollToPositionCo = ScrollToPosition(startPos, (int)endPos);
		StartCoroutine(scrollToPositionCo);
	}

	private IEnumerator ScrollToPosition(Vector2 startPos, int endPos) {

		
		int delta = 50;
		float t = 0.01f;
		Vector2 curPos = startPos;
		
		// The exact != test ends because MoveTowards lands exactly on the integer target. Example:
		// 0 to 885 takes 18 steps, 17 of 50 and a last one of 35.
		while (curPos.y != endPos) {
			curPos.y = Mathf.MoveTowards(curPos.y, endPos, delta);
			contentRect.anchoredPosition = curPos;
			yield return new WaitForSeconds(t);
		}
	}

	private UnityAction GenDelegate(int level) {
		return delegate {
			SoundManager.Instance.PlayButtonSound();
			Debug.Log("Load level: " + level);
			DataStore.Instance.CurrentPuzzleLevel = level;
			DataStore.Instance.DeathOnPuzzleLevel = 0;
			// Opens the scene at build index 4, after resetting the death count for the newly
			// chosen level.
			SceneManager.LoadScene(4);
		};
	}

	public void GotoMainMenu() {
		
		SoundManager.Instance.PlayButtonSound();
		LOADING.SetActive(true);
		SceneManager.LoadScene("mainmenu");
	}

	public void OnBeginDrag(PointerEventData eventData) {
		Debug.Log("OnBeginDrag");
		if (scrollToPositionCo != null) {
			StopCoroutine(scrollToPositionCo);
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
		Debug.Log("OnPointerDown");
		if (scrollToPositionCo != null) {
			StopCoroutine(scrollToPositionCo);
		}
	}
}
