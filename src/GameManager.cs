/*
 * Keeps one persistent game controller that holds the profile, game state and audio flags in
 * static properties backed by PlayerPrefs, and raises start, pause and game-over events to
 * listeners such as clouds and obstacles. On start it initialises ads, creates or loads the
 * profile, spawns the audio object and loads scene 1; LoadGameLevel sets the current level and
 * loads scene 2. The static properties read the instance assigned in Awake, so that Awake has to
 * run before they are used.
 */
using UnityEngine;

public enum GamePlayState
{
    idle,
    running,
    pause,
    end,
    gameOver
}

public class GameManager : MonoBehaviour
{

    private static GameManager _instance;
    /// <summary>
    /// The static properties use the _instance field directly rather than going through this
    /// method.
    /// </summary>
    public static GameManager GetInstance()
    {
        if(_instance == null)
        {
            _instance = new GameManager();
        }
        return _instance;
    }

    #region GameObjects

    public GameObject pauseObject;
    public GameObject gameOverObject;
    public GameObject loadingObject;
    public GameObject audioObject;

    private AudioManager m_audioManager;
    #endregion

    #region ADS

    public string cbAppKey;
    public string cbSecret;

    #endregion

    #region Flags

    private bool musicFlag;
    public static bool MusicFlag
    {
        get
        {
            return _instance.musicFlag;
        }
        set
        {
            _instance.musicFlag = value;
            // Convert.ToInt32 stores the flag as 1 or 0, which LoadProfile turns back into a bool.
            PlayerPrefs.SetInt("Music", System.Convert.ToInt32(_instance.musicFlag));

            // In InitGame the audio manager is assigned only after the profile is set, so profile
            // loading stores the flag without starting or stopping music.
            if(_instance.m_audioManager)
            {
                if (value)
                    _instance.m_audioManager.PlayMusic();
                else 
                    _instance.m_audioManager.StopMusic();
            }
        }

    }


    private bool soundFlag;
    public static bool SoundFlag
    {
        get
        {
            return _instance.soundFlag;
        }
        set
        {
            _instance.soundFlag = value;
            PlayerPrefs.SetInt("Sound", System.Convert.ToInt32(_instance.soundFlag));
        }

    }

    #endregion

    #region GameDetails

    private int bestRun;

    public static int BestRun
    {
        get
        {
            return _instance.bestRun;
        }
        set
        {
            _instance.bestRun = value;
            PlayerPrefs.SetInt("BestRun", _instance.bestRun);
        }
    }


    private int levelCleared;
    public static int LevelCleared
    {
        get
        {
            return _instance.levelCleared;
        }
        set
        {
            _instance.levelCleared = value;
            PlayerPrefs.SetInt("LevelCleared", _instance.levelCleared);
        }

    }


    public static int CurrentRun;
    public static LevelDetail CurrentLevel;

    #endregion


    #region GameState
    private GamePlayState gameState;
    public static GamePlayState CurrentGameState
    {
        get {
            return _instance.gameState; 
        }
        set {
            _instance.gameState = value;
        }
    }
    #endregion

    #region GameActions Event

    public static event System.Action OnGameStart;

    public static event System.Action OnGamePause;

    public static event System.Action OnGameOver;
    
    #endregion

    public void CreateProfile()
    {
        SoundFlag = true;
        MusicFlag = true;

        BestRun = 0;
        // A new profile starts with level 1 cleared and no best run.
        LevelCleared = 1;
        
        Debug.Log("New profile created");
    }

    public void LoadProfile()
    {
        // PlayerPrefs returns 0 for a missing key, so any absent value loads as false or 0.
        SoundFlag = System.Convert.ToBoolean(PlayerPrefs.GetInt("Sound"));
        MusicFlag = System.Convert.ToBoolean(PlayerPrefs.GetInt("Music"));
        BestRun = PlayerPrefs.GetInt("BestRun");
        LevelCleared = PlayerPrefs.GetInt("LevelCleared");

        Debug.Log("Profile loaded");
    }


    #region Monobehaviour Methods

    void Awake()
    {
        // Set in Awake so the static properties work for scripts that read them in their own
        // Start.
        _instance = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The same instance outlives the scene changes made by LoadLevel.
        GameObject.DontDestroyOnLoad(gameObject);
        Application.targetFrameRate = 60;
    }

    #endregion

    #region AD Methods

    void LoadAd()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        ChartboostAndroid.init(cbAppKey, cbSecret, true);
    }

    #endregion
        
    #region Game Methods

	void Start ()
    {
        LoadAd();

        StartInit();
    }

    void StartInit()
    {
        InitGame();
        Chartboost.cacheInterstitial(CBLocation.MainMenu);
        LoadMenu();
    }

    void InitGame()
    {
        int playCount = PlayerPrefs.GetInt("PlayCount", 0);
        // PlayCount is 0 only on a first launch or after prefs are cleared, so that run writes
        // defaults and later runs read them back.
        if (playCount <= 0)
        {
           CreateProfile();
        }
        else
        {
            LoadProfile();
        }

        playCount++;
        PlayerPrefs.SetInt("PlayCount", playCount);

        if (audioObject)
        {
            Instantiate(audioObject);
            m_audioManager = AudioManager.GetInstance();
        }

    }

    

    #region System Game Control Methods

    public void LoadMenu()
    {
        GameManager.CurrentGameState = GamePlayState.idle;
        Application.LoadLevel(1);
    }

    public void LoadGameLevel(LevelDetail currLevel)
    {
        // The interstitial is hidden before the level scene replaces the current one.
        HZInterstitialAd.hide();
        CurrentLevel = currLevel;
        // CurrentRun restarts at 0 on every level load, including RestartGame, which reloads the
        // same level.
        CurrentRun = 0;
        ShowLoading();
        Application.LoadLevel(2);
    }

    public void ShowLoading()
    {
        if (loadingObject)
        {
            Instantiate(loadingObject);
        }
    }

    #endregion

    #region GamePlay Control Methods

    public void RestartGame()
    {
        LoadGameLevel(CurrentLevel);
    }

    public void StartGame()
    {
        // Time scale is put back to 1 since movers multiply their step by it.
        Time.timeScale = 1.0f;
        GameManager.CurrentGameState = GamePlayState.running;

        // The null check skips raising the event when no listener is attached, which would
        // otherwise throw.
        if (OnGameStart != null)
            OnGameStart();    
    }

    public void PuaseGame()
    {
        GameManager.CurrentGameState = GamePlayState.pause;

        if (OnGamePause != null)
            OnGamePause();

        if (pauseObject != null)
        {
            Instantiate(pauseObject);
        }
    }

    public void GameOver()
    {
        GameManager.CurrentGameState = GamePlayState.gameOver;


        if (OnGameOver != null)
            OnGameOver();

        if (gameOverObject != null)
        {
            Instantiate(gameOverObject);
        }
    }
    #endregion
    #endregion

    #region Application Destroyment Methods
  
    void OnApplicationPause(bool flag)
    {
        // Only a running game is paused when the app goes to the background, so an idle, paused or
        // ended game gets no extra pause object.
        if (flag && CurrentGameState == GamePlayState.running)
            PuaseGame();
    }
    #endregion
}
