/*
 * Runs the pause overlay. It freezes the game by setting time scale to zero while enabled and back
 * to one when disabled. It shows current and best distance, saving a new best on Start, and lets
 * the player return to the menu or replay the current level through GameManager.
 */
using UnityEngine;

public class GamePause : MonoBehaviour {
	
	public AudioClip buttonSound;
	public GUIStyle labelStyle;
	public GUIStyle buttonStyle;
	public Rect posLblDistance;
	public Rect posDistance;
	public Rect posLblBestRun;
	public Rect posBestScore;
	public Rect posBtnFreeGame;
	public Rect posbtnMainMenu;
	public Rect posbtnReplay;

	private GameManager m_gameManager;
	
	public void OnEnable ()
	{
		// With time scale 0, PlayerController's score step, which multiplies by Time.timeScale,
		// adds nothing while this overlay is open.
		Time.timeScale = 0;	
		m_gameManager = GameManager.GetInstance();
	}
	
	public void OnDisable ()
	{
		Time.timeScale = 1;
	}

	public void Start ()
	{
		if(GameManager.CurrentRun > GameManager.BestRun)
		{
			GameManager.BestRun = GameManager.CurrentRun;
		}
	}

	public void OnGUI ()
	{


		GUI.matrix = Matrix4x4.Scale (new Vector3 (DeviceInfo.Xfact, DeviceInfo.Yfact, 1)); 
		GUI.Label(posLblDistance,"Distance : ",labelStyle);
		GUI.Label(posDistance,GameManager.CurrentRun.ToString()+"  meters",labelStyle);
		GUI.Label(posLblBestRun,"Personal best : ",labelStyle);
		GUI.Label(posBestScore,GameManager.BestRun.ToString()+"  meters",labelStyle);
			
		if(GUI.Button(posBtnFreeGame, "Free Game!", buttonStyle))
		{
			PlayButtonSound();
		}
		if(GUI.Button(posbtnMainMenu, "Main Menu", buttonStyle))
		{
			PlayButtonSound();
			m_gameManager.LoadMenu();
		}
		if(GUI.Button(posbtnReplay, "Replay", buttonStyle))
		{
			PlayButtonSound();
			m_gameManager.LoadGameLevel(GameManager.CurrentLevel);
		}
		GUI.matrix = Matrix4x4.Scale (new Vector3 (1, 1, 1)); 
	}

	public void PlayButtonSound()
	{
		AudioManager.GetInstance().PlaySoundClip(buttonSound);
	}
}
