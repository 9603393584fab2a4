/*
 * Shows a two-page tutorial. It hides the menu title and stick figures and swaps the scene
 * background sprite for each page. When disabled it restores the saved background, the title and
 * the figures. The single button reads "Next" on the first page and advances. It then reads
 * "Back", re-enables MenuScreen and destroys this object.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	
	public AudioClip buttonClickSound;
	public GUIStyle btnStyle;
	
	private Sprite bgImg;
	private SpriteRenderer bg;
	private int index;
	private GameObject title;
	private string lbl;
	public Rect posBackBtn;

	public Sprite[] img = new Sprite[2];
	
	public void OnEnable ()
	{
		title = GameObject.Find("Title");
		title.SetActive(false);
        
		foreach (StickMan _man in FindObjectsOfType(typeof(StickMan)))
			_man.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	public void OnDisable ()
	{		
		title.SetActive(true);
		bg.sprite = bgImg;
		foreach (StickMan _man in FindObjectsOfType(typeof(StickMan)))
			_man.GetComponent<SpriteRenderer>().enabled = true;
	}
	
	public void Start ()
	{
		bg = GameObject.Find("Background").GetComponent<SpriteRenderer>();
		// The original sprite is saved before SetImage replaces it, so OnDisable can put it back.
		bgImg = bg.sprite;
		index = 0;
		lbl = "Next";
		SetImage(index);
	}
	
	public void SetImage (int ind)
	{
		bg.sprite = img[ind];
	}
	
	public void OnGUI ()
	{
		GUI.matrix = Matrix4x4.Scale (new Vector3(DeviceInfo.Xfact, DeviceInfo.Yfact, 1)); 
		if(GUI.Button(posBackBtn,lbl,btnStyle))
		{
			PlayButtonSound();
			// The index 1 test comes first, so a click on page 0 only advances. The index becomes
			// 1 after that test, so one click never both advances and leaves.
			if(index == 1)
			{
				LoadMenu();
			}
			if(index ==0)
			{
				ChangeTutorial();
			}
		}
		GUI.matrix = Matrix4x4.Scale (new Vector3 (1, 1, 1)); 
	}
	
	public void ChangeTutorial ()
	{
		lbl = "Back";
		index++;
		SetImage(index);
	}
	
	public void LoadMenu ()
	{
		GameObject.Find("MenuScreen").GetComponent<MenuScreen>().enabled = true;
		Destroy(gameObject);
	}
		
	public void PlayButtonSound()
	{
		AudioManager.GetInstance().PlaySoundClip(buttonClickSound);
	}
}
