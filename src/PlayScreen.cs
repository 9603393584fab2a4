/*
 * Runs track selection. Arrows step through the levels array, clamped to its bounds, and Play
 * passes the chosen unlocked LevelDetail to GameManager.LoadGameLevel after destroying this
 * screen. Opening it destroys the menu's stick figures, and closing it caches interstitials for
 * the menu and game-over locations.
 */
using UnityEngine;

public class PlayScreen : MonoBehaviour {
	
	public AudioClip buttonClickSound;
	public GUIStyle lblStyle;
	public GUIStyle btnStyle;
	public GUIStyle nextArrowStyle;
	public GUIStyle previousArrowStyle;
	
	public Rect posLevelSelectArea;
	public Rect posPlayBtn;
	
	private string lblLevelName;
	
	private Rect posLeftArrow,posLable,posRightArrow;
	
	private int levelSelected;

	public LevelDetail[] levels = new LevelDetail[9];
	
	public void OnEnable ()
	{
		StickMan[] MenMan = FindObjectsOfType(typeof(StickMan)) as StickMan[];
	
		foreach(StickMan men in MenMan)
		{
			Destroy(men.gameObject);
		}
		
	}
	
	public void OnDisable ()
	{
		Chartboost.cacheInterstitial(CBLocation.MainMenu);
        Chartboost.cacheInterstitial(CBLocation.GameOver);
	}
	
	public void Start ()
	{
		// Each LevelDetail's Start is called here so its lock state reflects the current
		// LevelCleared before the first draw.
		levelSelected = 0;		
		ProcessLevel();
		
		posLeftArrow = new Rect(0,0,posLevelSelectArea.width*0.15f,posLevelSelectArea.height);
		posLable = new Rect(posLevelSelectArea.width*0.15f,0,posLevelSelectArea.width*0.7f,posLevelSelectArea.height);
		posRightArrow = new Rect(posLevelSelectArea.width*0.85f,0,posLevelSelectArea.width*0.15f,posLevelSelectArea.height);

		foreach(LevelDetail lvl in levels)
		{
			lvl.Start();
		}
	}
	
	public void ProcessLevel() 
	{
		// Clamping makes arrow presses at the ends harmless: left at 0 gives -1, which clamps back
		// to 0 before the array is indexed.
		levelSelected = Mathf.Clamp(levelSelected,0,levels.Length-1);
		lblLevelName = levels[levelSelected].LevelName; 
	}
	public void OnGUI ()
	{
		GUI.matrix = Matrix4x4.Scale (new Vector3(DeviceInfo.Xfact, DeviceInfo.Yfact, 1)); 
		GUI.BeginGroup(posLevelSelectArea);
		if(GUI.Button(posLeftArrow,GUIContent.none,previousArrowStyle))
		{
			levelSelected--;
			PlayButtonSound();
			ProcessLevel();		
		}		
		if(GUI.Button(posRightArrow, GUIContent.none, nextArrowStyle))
		{
			levelSelected++;
			PlayButtonSound();
			ProcessLevel();	
		}
		// GUI.enabled stays set after EndGroup, so a locked track also greys out the Play button
		// drawn below. Play still checks the lock before loading.
		if(levels[levelSelected].isLevelLocked)
		{
			GUI.enabled = false;
		}
		else{
			GUI.enabled = true;
		}
		GUI.Label(posLable,lblLevelName,lblStyle);		
		GUI.EndGroup();
		if(GUI.Button(posPlayBtn,"Play",btnStyle))
		{
			PlayButtonSound();
			if(!levels[levelSelected].isLevelLocked)
			{
				Destroy(gameObject);
				GameManager.GetInstance().LoadGameLevel(levels[levelSelected]);
			}
		}
		GUI.matrix = Matrix4x4.Scale (new Vector3 (1, 1, 1)); 
	}

	public void PlayButtonSound()
	{
		AudioManager.GetInstance().PlaySoundClip(buttonClickSound);
	}
}
