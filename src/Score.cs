/*
 * Tracks the Endless score as whole units the camera has climbed since Start. On game end it
 * reports the score for the best score, then adds it to the game count and score total to show the
 * average. Guide lines sit at y -1.7 plus best, or average, so score units match world units.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : IGameEnd {
	GameObject mainCamera;
	float startPosition;
	public Text curScoreText;
	public Text hiScoreText;
	public Text scoreText;
    public Text avScoreText;

	public GameObject BestScoreLine;
	public GameObject avScoreLine;


	int score;
	// Use this for initialization
	void Start () {
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		startPosition = mainCamera.transform.position.y;
		// score is still 0 here, so this only reads the stored best.
		int hiscore = AchievementManager.Instance.endlessAchv.ReportScore (score);
		int num = DataStore.Instance.GameCountEndless ;
		int tot = DataStore.Instance.AvScoreEndless ;
		if (num > 0) {
			Vector2 pos = new Vector2 (0,-1.7f+hiscore);
			BestScoreLine.transform.position = pos;
		}
		if (num > 1) {
			// Integer division: a total of 250 over 4 games places the line at -1.7 + 62.
			Vector2 av = new Vector2 (0,-1.7f+tot/num);
			avScoreLine.transform.position = av;
		}

	}

	void FixedUpdate () {
		 score = Mathf.RoundToInt (mainCamera.transform.position.y-startPosition);
		 curScoreText.text =  score.ToString ();
	}



	protected override void OnGameEnd(){
		int hiscore = AchievementManager.Instance.endlessAchv.ReportScore (score);
		scoreText.text =  score.ToString ();
		hiScoreText.text =  hiscore.ToString();

		int num = DataStore.Instance.GameCountEndless ;
		DataStore.Instance.GameCountEndless = num + 1;
		int tot = DataStore.Instance.AvScoreEndless ;
		DataStore.Instance.AvScoreEndless = tot + score;

		// Average including this game, with integer division.
		avScoreText.text = ((tot + score)/(num+1)).ToString ();
	}
}
