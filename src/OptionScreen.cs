/*
 * Toggles the global sound and music flags and hides the menu's stick-figure sprites while open.
 * Each setting has a left arrow, a label and a right arrow; both arrows flip the same flag.
 * SetParam then refreshes the label text. Back re-enables the disabled MenuScreen and destroys
 * this screen, and OnDisable shows the sprites again.
 */
using UnityEngine;

public class OptionScreen : MonoBehaviour {
	
	public AudioClip buttonClickSound;
	public GUIStyle lblStyle;
	public GUIStyle btnStyle;
	public GUIStyle nextArrowStyle;
	public GUIStyle previousArrowStyle;
	
	public Rect posSoundArea,posMusicArea;
	
	private string lblMusic;
	private string lblSound;
	private Rect posSound1,posSound2,posSound3;
	private Rect posMusic1,posMusic2,posMusic3;
	public Rect posBackBtn;

	public void OnEnable ()
	{
		// Only the renderers are switched off, so the figures keep moving unseen and reappear
		// wherever they have travelled.
		StickMan[] MenMan = FindObjectsOfType(typeof(StickMan)) as StickMan[];
		for(int i=0;i<MenMan.Length;i++)
		{
			MenMan[i].GetComponent<SpriteRenderer>().enabled = false;
		}		
	}
	
	public void OnDisable ()
	{
		StickMan[] MenMan = FindObjectsOfType(typeof(StickMan)) as StickMan[];
		for(int i=0;i<MenMan.Length;i++)
		{
			MenMan[i].GetComponent<SpriteRenderer>().enabled = true;
		}		
	}
	
	public void Start ()
	{
		// SetParam fills the labels before the first OnGUI. The rects are relative to their area
		// because GUI.BeginGroup offsets children. For example, a 400-wide area gives 60-wide
		// arrows at x 0 and 340, and a 280-wide label at x 60.
		SetParam();	
		posSound1 = new Rect(0,0,posSoundArea.width*0.15f,posSoundArea.height);
		posSound2 = new Rect(posSoundArea.width*0.15f,0,posSoundArea.width*0.7f,posSoundArea.height);
		posSound3 = new Rect(posSoundArea.width*0.85f,0,posSoundArea.width*0.15f,posSoundArea.height);
		
		posMusic1 = new Rect(0,0,posMusicArea.width*0.15f,posMusicArea.height);
		posMusic2 = new Rect(posMusicArea.width*0.15f,0,posMusicArea.width*0.7f,posMusicArea.height);
		posMusic3 = new Rect(posMusicArea.width*0.85f,0,posMusicArea.width*0.15f,posMusicArea.height);
	}
	
	public void SetParam ()
	{
		if(GameManager.SoundFlag)
			lblSound = "Sound On";
		else
			lblSound = "Sound Off";
		
		if(GameManager.MusicFlag)
			lblMusic = "Ingame Music On";
		else
			lblMusic = "Ingame Music Off";
		
	}
	
	public void OnGUI ()
	{
		GUI.matrix = Matrix4x4.Scale (new Vector3(DeviceInfo.Xfact, DeviceInfo.Yfact, 1)); 
		GUI.BeginGroup(posSoundArea);
		if(GUI.Button(posSound1,GUIContent.none,previousArrowStyle))
		{
			GameManager.SoundFlag = !GameManager.SoundFlag;
			SetParam();
			// The click plays after the toggle, so switching sound on is heard and switching it
			// off stays silent.
			PlayButtonSound();
		}
		GUI.Label(posSound2,lblSound,lblStyle);
		if(GUI.Button(posSound3, GUIContent.none, nextArrowStyle))
		{
			GameManager.SoundFlag = !GameManager.SoundFlag;
			SetParam();
			PlayButtonSound();
		}
		GUI.EndGroup();
		
		GUI.BeginGroup(posMusicArea);
		if(GUI.Button(posMusic1,GUIContent.none,previousArrowStyle))
		{
			GameManager.MusicFlag = !GameManager.MusicFlag;
			SetParam();
			PlayButtonSound();
		}
		GUI.Label(posMusic2,lblMusic,lblStyle);
		if(GUI.Button(posMusic3,GUIContent.none,nextArrowStyle))
		{
			GameManager.MusicFlag = !GameManager.MusicFlag;
			SetParam();
			PlayButtonSound();
		}
		GUI.EndGroup();
		if(GUI.Button(posBackBtn,"Back",btnStyle))
		{
			PlayButtonSound();
			// Relies on MenuScreen having renamed its object to "MenuScreen" and only disabled
			// itself when opening this screen.
			GameObject.Find("MenuScreen").GetComponent<MenuScreen>().enabled = true;
			Destroy(gameObject);
		}
		GUI.matrix = Matrix4x4.Scale (new Vector3 (1, 1, 1)); 
	}
	
	public void PlayButtonSound()
	{
		AudioManager.GetInstance().PlaySoundClip(buttonClickSound);
	}
	
}
