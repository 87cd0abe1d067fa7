/*
 * Singleton over CachedPlayerPrefs that turns saved settings, progress, scores and achievement
 * flags into typed properties. The first access to Instance builds the object and reads each
 * listed value once through CacheAllValues. Integer properties return a fixed default when their
 * key is absent, and flags are stored as 1 or 0. Achievement and high-score keys are built from
 * the GameType name, and dot unlocks map dot indices to achievements. HasNoAds lives only in
 * memory, not in saved preferences.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class DataStore {
	const string MAXPUZZLELEVEL="MAX_PUZZLE_LEVEL_COUNTER";
	const string CURPUZZLELEVEL="CUR_PUZZLE_LEVEL_COUNTER";
	const string DEATHADCOUNT="DEATHAD_COUNTER";

	const string DEATHONPUZZLELEVEL="DEATH_ON_PUZZLE_LEVEL";
	const string THEDOTTYPE="THE_DOT_TYPE";
	const string LASTGAMETYPE="LAST_GAME_TYPE";
	const string ENABLESOUND="ENABLE_SOUND";
	const string ENABLEMUSIC="ENABLE_MUSIC";
	const string SWIPE="SWIPE";
	const string DOTENABLE="DOT_ENABLE_";

	const string HISCORE_ENDLESS="HISCORE_ENDLESS";
	const string HISCORE_SURVIVAL="HISCORE_SURVIVAL";
	const string ENDLESS_ACH1="ENDLESS_ACH1";
	const string ENDLESS_ACH2="ENDLESS_ACH2";
	const string SURVIVAL_ACH1="SURVIVAL_ACH1";
	const string SURVIVAL_ACH2="SURVIVAL_ACH2";
	const string PUZZLE_ACH1="PUZZLE_ACH1";
	const string PUZZLE_ACH2="PUZZLE_ACH2";
	const string AVSCORE_ENDLESS = "AVSCORE_ENDLESS";
	const string GAMECOUNT_ENDLESS = "GAMECOUNT_ENDLESS";
	const string AVSCORE_SURV = "AVSCORE_SURV";
	const string GAMECOUNT_SURV = "GAMECOUNT_SURV";

	const string SEEN_INFOPANEL = "SEEN_INFOPANEL";
	const string USED_CONTINUE_ENDLESS = "USED_CONTINUE_ENDLESS";
	const string USED_CONTINUE_SURVIVAL = "USED_CONTINUE_SURVIVAL";

	const string SEEN_CROSS="SEEN_CROSS";
	const string LAST_TIME_SHOWED_CROSS = "LAST_TIME_SHOWED_CROSS";

	/// <summary>
	/// Dot index to the achievement that unlocks it; isDotEnabled reads it for indices 1 to 6.
	/// </summary>
	Dictionary<int,AchvStruct> achievementDict = new Dictionary<int, AchvStruct > {
		{ 1, new AchvStruct(GameType.Puzzle,1)},
		{ 2, new AchvStruct(GameType.Endless,1)},
		{ 3, new AchvStruct(GameType.Surival,1)},
		{ 4, new AchvStruct(GameType.Endless,2)},
		{ 5, new AchvStruct(GameType.Surival,2)},
		{ 6, new AchvStruct(GameType.Puzzle,2)},
	};



	static DataStore _instance;

	public static DataStore Instance 
	{
		get{
			if (_instance == null){
				_instance = new DataStore ();
				_instance.CacheAllValues ();
			}
			return _instance;
		}
	}


	/// <summary>
	/// Each read goes through CachedPlayerPrefs and the results are thrown away. The loop covers
	/// GameType values 0 to 2.
	/// </summary>
	void CacheAllValues(){
		Debug.Log("Caching values");
		int test = CurrentPuzzleLevel;
			test = DeathsAdCount;
			test = DeathOnPuzzleLevel;
		    test = DotType;
		    test = LastGameType;
		    test = SwipeKoeff;
		    test = MaxPuzzleLevel;
		    test = AvScoreEndless;
		    test = AvScoreSurv;
		    test = GameCountEndless;
		    test = GameCountSurv;
		    test = UsedContinueEndless;
		    test = UsedContinueSurvival;

		bool testb = isSoundOn;
			testb = isMusicOn;
			testb = HasSeenInfoPanel;
		

		for (int i = 0; i < 3; i++) {
			GameType t = (GameType)i;
			test = GetHighScore (t);
			testb = HasAchievement (t, 0);
			testb = HasAchievement (t, 1);
		}

	}

	/// <summary>
	/// Held only on this object, so it starts false in each run of the app.
	/// </summary>
	bool hasNoAds;

	public int CurrentPuzzleLevel{
		get {
			return CachedPlayerPrefs.GetInt (CURPUZZLELEVEL, 0);
		}
		set {
			CachedPlayerPrefs.SetInt( CURPUZZLELEVEL,  value);
		}
	}

	public int DeathsAdCount{
		get {
			return CachedPlayerPrefs.GetInt (DEATHADCOUNT, 0);
		}
		set {
			CachedPlayerPrefs.SetInt( DEATHADCOUNT,  value);
		}
	}

	public int DeathOnPuzzleLevel{
		get {
			return CachedPlayerPrefs.GetInt (DEATHONPUZZLELEVEL, 0);
		}
		set {
			CachedPlayerPrefs.SetInt( DEATHONPUZZLELEVEL,  value);
		}
	}


	public int UsedContinueSurvival{
		get {
			return CachedPlayerPrefs.GetInt (USED_CONTINUE_SURVIVAL, 0);
		}
		set {
			CachedPlayerPrefs.SetInt( USED_CONTINUE_SURVIVAL, value);
		}
	}

	public int UsedContinueEndless{
		get {
			return CachedPlayerPrefs.GetInt (USED_CONTINUE_ENDLESS, 0);
		}
		set {
			CachedPlayerPrefs.SetInt( USED_CONTINUE_ENDLESS,  value);
		}
	}


	public int DotType{
		get {
			return CachedPlayerPrefs.GetInt (THEDOTTYPE, 0);
		}
		set {
			CachedPlayerPrefs.SetInt( THEDOTTYPE, value);
		}
	}
    /// <summary>
    /// Defaults to 1 when nothing is saved yet.
    /// </summary>
    public int LastGameType
    {
        get
        {
            return CachedPlayerPrefs.GetInt(LASTGAMETYPE, 1);
        }
        set
        {
            CachedPlayerPrefs.SetInt(LASTGAMETYPE, value);
        }
    }

	public bool isSoundOn{
		get {
			return CachedPlayerPrefs.GetInt (ENABLESOUND, 1) == 1;
		}
		set {
			CachedPlayerPrefs.SetInt( ENABLESOUND,  value?1:0);
		}
	}
	public bool isMusicOn{
		get {
			return CachedPlayerPrefs.GetInt (ENABLEMUSIC, 1) == 1;
		}
		set {
			CachedPlayerPrefs.SetInt( ENABLEMUSIC,  value?1:0);
		}
	}

	/// <summary>
	/// Defaults to 50 when nothing is saved yet.
	/// </summary>
	public int SwipeKoeff{
		get {
			return CachedPlayerPrefs.GetInt (SWIPE, 50);
		}
		set {
			CachedPlayerPrefs.SetInt( SWIPE, value);
		}
	}

	/// <summary>
	/// Read-only; the puzzle level record shares the puzzle high-score key.
	/// </summary>
	public int MaxPuzzleLevel{
		get {
			return GetHighScore(GameType.Puzzle);
		}
	}

	/// <summary>
	/// Dot 0 needs no unlock. Any other index must be a key of achievementDict, or the dictionary
	/// lookup throws KeyNotFoundException.
	/// </summary>
	public bool isDotEnabled(int dotInd){
		return dotInd == 0 || HasAchievement (achievementDict[dotInd].gtype, achievementDict[dotInd].level);
	}


    public void SetAchievement(GameType gtype, int achvLevel)
    {
		// Builds a key such as "Endless_ACH1" from the enum name and level; HasAchievement must
		// build the same string.
		string ach = gtype.ToString () + "_ACH" + achvLevel.ToString ();
		CachedPlayerPrefs.SetInt(ach, 1);
    }



    public bool HasAchievement(GameType gtype, int achvLevel)
    {
		string ach = gtype.ToString () + "_ACH" + achvLevel.ToString ();
		return CachedPlayerPrefs.GetInt(ach,0)==1;
    }

    public int GetHighScore(GameType gtype)
    {
		// Gives keys such as "Puzzle_HIGHSCORE"; SetHighScore uses the same format and overwrites
		// without comparing.
		string key = gtype.ToString () + "_HIGHSCORE";
		return CachedPlayerPrefs.GetInt(key,0);
    }


    public void SetHighScore(GameType gtype, int score)
    {
		string key = gtype.ToString () + "_HIGHSCORE";
		CachedPlayerPrefs.SetInt( key, score);
    }

	/// <summary>
	/// Score's OnGameEnd adds each game's score here, so it holds a running total; the average
	/// comes from dividing by GameCountEndless.
	/// </summary>
	public int AvScoreEndless{
		get {
			return CachedPlayerPrefs.GetInt (AVSCORE_ENDLESS, 0);
		}
		set {
			CachedPlayerPrefs.SetInt( AVSCORE_ENDLESS,  value);
		}
	}
	public int GameCountEndless { 
		get { 
			return CachedPlayerPrefs.GetInt (GAMECOUNT_ENDLESS, 0);
		}
		set {
			CachedPlayerPrefs.SetInt( GAMECOUNT_ENDLESS, value);
		}
	}


	public int AvScoreSurv{
		get {
			return CachedPlayerPrefs.GetInt (AVSCORE_SURV, 0);
		}
		set {
			CachedPlayerPrefs.SetInt( AVSCORE_SURV,  value);
		}
	}
	public int GameCountSurv { 
		get { 
			return CachedPlayerPrefs.GetInt (GAMECOUNT_SURV, 0);
		}
		set {
			CachedPlayerPrefs.SetInt( GAMECOUNT_SURV, value);
		}
	}



	public bool HasSeenInfoPanel{
		get {
			return CachedPlayerPrefs.GetInt (SEEN_INFOPANEL, 0) == 1;
		}
		// Any assignment stores 1, so once set the flag reads true from then on.
		set {
			CachedPlayerPrefs.SetInt( SEEN_INFOPANEL,  1);
		}
	}

	public bool HasSeenCross{
		get {
			return CachedPlayerPrefs.GetInt (SEEN_CROSS, 0) == 1;
		}
		set {
			CachedPlayerPrefs.SetInt( SEEN_CROSS,  1);
		}
	}

	public string LastTimeSeenCross{
		get {
			// Returns the string "0" when no time has been stored.
			return CachedPlayerPrefs.GetString (LAST_TIME_SHOWED_CROSS, "0");
		}
		set {
          
			CachedPlayerPrefs.SetString( LAST_TIME_SHOWED_CROSS, value);
		}
	}

	public bool HasNoAds{
		get {
			return hasNoAds;
		}
		set {
			hasNoAds = value;
		}
	}
}
