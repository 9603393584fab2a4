/*
 * Runs the end-of-run screen. On Start it tries to show an interstitial ad and saves a new best
 * distance. When the run hit 314 on the highest cleared track, it also unlocks the next track.
 * OnGUI shows the distances and buttons that hand control back to GameManager to load the menu,
 * replay, or play the next track. Disabling the screen caches another ad and restores normal time
 * scale.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	
	public AudioClip buttonSound;
	public GUIStyle labelStyle;
	public GUIStyle buttonStyle;
	public Rect posLblDistance;
	public Rect posDistance;
	public Rect posLevelCleared;
	public Rect posLblBestRun;
	public Rect posBestScore;
	public Rect posBtnFreeGame;
	public Rect posbtnMainMenu;
	public Rect posbtnReplay;

	private GameManager m_gameManager;
    private bool isLevelCleared;
	
	public void OnEnable ()
	{		
		m_gameManager = GameManager.GetInstance();
	}
	
    public void OnDisable ()
    {
        Chartboost.cacheInterstitial(CBLocation.GameOver);
        Time.timeScale = 1;
    }

    public void LoadAd()
    {
        // When both providers have an ad ready, Random.Range(0, 10) yields 0–9, so values 0–4 pick
        // the first provider about half the time. Otherwise whichever provider is ready is used,
        // and nothing is shown if neither is.
        if (HZInterstitialAd.isAvailable() && Chartboost.hasCachedInterstitial(CBLocation.GameOver))
        {
            if (Random.Range(0, 10) < 5)
                Chartboost.showInterstitial(CBLocation.GameOver);
            else
                HZInterstitialAd.show();
        }
        else if (Chartboost.hasCachedInterstitial(CBLocation.GameOver))
        {
            Chartboost.showInterstitial(CBLocation.GameOver);
        }
        else if (HZInterstitialAd.isAvailable())
        {
            HZInterstitialAd.show();
        }
    }

	public void Start ()
	{
        LoadAd();

		if(GameManager.CurrentRun > GameManager.BestRun)
		{
			GameManager.BestRun = GameManager.CurrentRun;
		}
		if(GameManager.CurrentRun == 314)
		{
			// The cleared count only advances when the played track is the highest cleared one, so
			// replaying an earlier track unlocks nothing; for example LevelCleared 3 with LevelID
			// 3 becomes 4.
			if(GameManager.LevelCleared == 9)
				return;
			if(GameManager.CurrentLevel.LevelID == GameManager.LevelCleared)
			{
				GameManager.LevelCleared++;
				isLevelCleared = true;
			}
		}
	}

	public void OnGUI ()
	{
        GUI.matrix = Matrix4x4.Scale (new Vector3 (DeviceInfo.Xfact, DeviceInfo.Yfact, 1)); 
		if(GameManager.CurrentRun == 314)
		GUI.Label(posLevelCleared,"Track Complete!",labelStyle);
		GUI.Label(posLblDistance,"Distance : ",labelStyle);
		GUI.Label(posDistance,GameManager.CurrentRun.ToString()+"  meters",labelStyle);
		GUI.Label(posLblBestRun,"Personal best : ",labelStyle);
		GUI.Label(posBestScore,GameManager.BestRun.ToString()+"  meters",labelStyle);
			
		if(GUI.Button(posBtnFreeGame, "Free Game!", buttonStyle))
		{
			PlayButtonSound();
            Chartboost.showInterstitial(CBLocation.GameOver);
					
		}
		if(GUI.Button(posbtnMainMenu, "Main Menu", buttonStyle))
		{
			PlayButtonSound();
			// Destroy takes effect at the end of the frame, so the loading calls below still run
			// on this object.
			Destroy(gameObject);
			m_gameManager.ShowLoading();
			m_gameManager.LoadMenu();
		}
		// isLevelCleared is set only in Start, so the replay slot turns into "Next Track" just
		// after a track is completed.
		if(isLevelCleared)
		{
			if(GUI.Button(posbtnReplay, "Next Track", buttonStyle))
			{
				PlayButtonSound();
				Destroy(gameObject);
				m_gameManager.LoadGameLevel(GameManager.CurrentLevel.GetNextLevel());
			}
		}
		else
		{
			if(GUI.Button(posbtnReplay, "Replay", buttonStyle))
			{
				PlayButtonSound();
				Destroy(gameObject);
				m_gameManager.LoadGameLevel(GameManager.CurrentLevel);
			}
		}
		GUI.matrix = Matrix4x4.Scale (new Vector3 (1, 1, 1)); 
	}

	public void PlayButtonSound()
	{
		AudioManager.GetInstance().PlaySoundClip(buttonSound);
	}
}
