/*
 * Runs one game scene: it wires up the sound and ad singletons, raises the static start and end
 * events, and switches menus while freezing or restoring Time.timeScale. PlayerDeath raises
 * gameEndEvent, then uses timed Invoke calls to show an ad and the lose menu. SwipeToStart raises
 * gameStartEvent. Each menu that opens registers its close action with BackButtonManager, and each
 * hide returns from it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

[RequireComponent(typeof (DotCreator))]
public class GameManager : MonoBehaviour
{
    public GameObject loseMenu;
    public GameObject pauseMenu;
    public GameObject pauseButton;
    public GameObject swipePanel;
    public GameObject rewardButton;
    public GameObject selectLevel;
    
    public GameType gameType;
    public GameObject LOADING;
    public GameObject curScoreText;

    public GameObject AvScoreLine;
    public GameObject BestScoreLine;

    public GameObject infoPanel;

    public GameObject soundManager;

    public GameObject adProviderObj;


    /// <summary>
    /// Static events outlive the scene; subscribers attach through IGameStart, IGameEnd and
    /// IGameEvents.
    /// </summary>
    public delegate void GameStartEvent();
    public static event GameStartEvent gameStartEvent;

    public delegate void GameEndEvent();
    public static event GameEndEvent gameEndEvent;

    private DotCreator dotCreator;
    private BackButtonManager backButtonManager;



    private static GameManager _instance;
    public static GameManager Instance { get { return _instance; } }

    void Awake()
    {
        // Each loaded scene overwrites the static reference with its own manager.
        _instance = this;
        dotCreator = GetComponent<DotCreator>();
        backButtonManager = GetComponent<BackButtonManager>();


        // Creates the sound and ad prefabs only when no instance exists yet, before SelectGameMode
        // below uses AdProvider.Instance.
        if(SoundManager.Instance == null)
        {
            GameObject.Instantiate(soundManager);
        }

        if(AdProvider.Instance == null)
        {
            GameObject.Instantiate(adProviderObj);
        }


        AdProvider.Instance.SelectGameMode(gameType);
    }

    void Start()
    {
        if (!DataStore.Instance.HasSeenInfoPanel)
        {
            infoPanel.SetActive(true);
            DataStore.Instance.HasSeenInfoPanel = true;
        }

        SoundManager.Instance.SetMusicMode(false);
    }

    public GameObject CreateDot(Vector3 position)
    {
        return dotCreator.CreateDot(position);
    }

    public void BackToMainMenu()
    {
        SoundManager.Instance.PlayButtonSound();
        Time.timeScale = 1;
        LOADING.SetActive(true);
        SceneManager.LoadScene("mainmenu");
    }

    public void PlayerDeath()
    {
        Analytics.CustomEvent("playerDeath", new System.Collections.Generic.Dictionary<string, object>()
        {
          { "gameMode" , gameType.ToString()}
        });

        // Puzzle deaths also log the level, as "L" plus the current level number.
        if (gameType==GameType.Puzzle)
        {
            Analytics.CustomEvent("playerDeathOnPuzzle", new System.Collections.Generic.Dictionary<string, object>()
        {
          { "levelsnum" , "L" + LevelManger.Instance.CurrentLevel()}
        });
        }

        // The null check skips the call when nothing is subscribed.
        if (gameEndEvent != null) 
        {
            gameEndEvent.Invoke();
        }
      
        // Invoke runs on scaled time: the ad at 0.9 s comes before ShowLoseMenu at 1 s sets
        // timeScale to 0. A call still pending then would not run while the menu stays open.
        Invoke("ShowAd", 0.9f);
     
        rewardButton.SetActive(AdProvider.Instance.CanShowRewardedAd());
        Invoke("ShowLoseMenu", 1f);

    }

    private void ShowAd()
    {
        AdProvider.Instance.ShowAdIfNeeded();
    }

    public void ShowRewardedAd()
    {
        Analytics.CustomEvent("trueContinuePress", new System.Collections.Generic.Dictionary<string, object>()
        {
          { "gameMode" , gameType.ToString()}
        });


        AdProvider.Instance.ShowRewardedAd();


    }

    public void RestartGame()
    {
        SoundManager.Instance.PlayButtonSound();
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }


    /// <summary>
    /// Registers BackToMainMenu as the back-button action and hides the in-game score lines before
    /// freezing time.
    /// </summary>
    private void ShowLoseMenu()
    {
        backButtonManager.GoToMenu(BackToMainMenu);
        if (curScoreText != null) { curScoreText.SetActive(false); }

        if (BestScoreLine != null) { BestScoreLine.SetActive(false); }
        if (AvScoreLine != null) { AvScoreLine.SetActive(false); }

        pauseButton.SetActive(false);
        loseMenu.SetActive(true);
        Time.timeScale = 0;
    }

    public void HideLoseMenu()
    {
        backButtonManager.ReturnFromMenu();
        if (BestScoreLine != null) { BestScoreLine.SetActive(true); }
        if (AvScoreLine != null) { AvScoreLine.SetActive(true); }
        loseMenu.SetActive(false);
        pauseButton.SetActive(true);
        Time.timeScale = 1;
    }

    public void ShowPauseMenu()
    {
        // Back then closes the pause menu through HidePauseMenu, which undoes each change made
        // here.
        backButtonManager.GoToMenu(HidePauseMenu);
        SoundManager.Instance.PlayButtonSound();

        if (BestScoreLine != null) { BestScoreLine.SetActive(false); }
        if (AvScoreLine != null) { AvScoreLine.SetActive(false); }

        pauseMenu.SetActive(true);
        pauseButton.SetActive(false);
        if (curScoreText != null) { curScoreText.SetActive(false); }
        Time.timeScale = 0;
    }

    public void HidePauseMenu()
    {
        backButtonManager.ReturnFromMenu();
        SoundManager.Instance.PlayButtonSound();

        if (BestScoreLine != null) { BestScoreLine.SetActive(true); }
        if (AvScoreLine != null) { AvScoreLine.SetActive(true); }
        pauseMenu.SetActive(false);
        pauseButton.SetActive(true);
        if (curScoreText != null) { curScoreText.SetActive(true); }
        Time.timeScale = 1;
    }

    /// <summary>
    /// Loads the level select, scene index 1 by build order, and resets timeScale, so the loaded
    /// scene does not start frozen.
    /// </summary>
    public void ShowLevelSelect()
    {
        SoundManager.Instance.PlayButtonSound();
        SceneManager.LoadScene(1);
        Time.timeScale = 1;
    }


    public void EnableSwipePanel()
    {
        swipePanel.SetActive(true);
    }

    public void SwipeToStart()
    {
        swipePanel.SetActive(false);
        pauseButton.SetActive(true);
        if (curScoreText != null) { curScoreText.SetActive(true); }
        Time.timeScale = 1;
        // Unfreezes time and tells every subscriber, such as KillerMove, that play has begun.
        gameStartEvent();
    }

    public void StartFromLevel(int level)
    {
        LevelManger.Instance.StartFromLevel(level);

    }

}
