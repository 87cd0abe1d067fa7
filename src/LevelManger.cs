using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the current puzzle level in the Puzzle scene and moves on when it is completed.
/// </summary>
public class LevelManger : MonoBehaviour, IEndLevel {

	public GameObject[] levels;

	private GameObject shownLevel;
	private int currentLevel;

	private static LevelManger _instance;
	public static LevelManger Instance { get { return _instance; } }

	private void Awake() {
		_instance = this;
	}

	private void Start() {
		StartFromLevel(DataStore.Instance.CurrentPuzzleLevel);
	}

	public int CurrentLevel() {
		return currentLevel;
	}

	/// <summary>
	/// Replaces the shown level with the given one and stores it as the current level.
	/// </summary>
	public void StartFromLevel(int level) {
		if (shownLevel != null) {
			Destroy(shownLevel);
		}
		currentLevel = level;
		DataStore.Instance.CurrentPuzzleLevel = level;
		shownLevel = Instantiate(levels[level], Vector3.zero, Quaternion.identity);
	}

	/// <summary>
	/// Reports the completed levels, then reloads the scene on the next level, or after the last one
	/// goes to the level select.
	/// </summary>
	public void EndLevel() {
		AchievementManager.Instance.puzzleAchv.ReportScore(currentLevel + 1);
		if (currentLevel + 1 < levels.Length) {
			DataStore.Instance.CurrentPuzzleLevel = currentLevel + 1;
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		} else {
			SceneManager.LoadScene(1);
		}
	}
}
