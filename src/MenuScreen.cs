/*
 * Runs the main menu: fixes the camera aspect, tries an interstitial ad on start, and opens the
 * play, option or tutorial screens by instantiating their prefabs. Play destroys the menu. Option
 * and Tutorial only disable it, so those screens can find it and re-enable it when they close.
 */
using UnityEngine;

public class MenuScreen : MonoBehaviour {
	
	public AudioClip buttonClickSound;
	public GUIStyle btnStyle;
	public Rect posPlayBtn,posOptionBtn,posTutorialBtn,posMoreGamesBtn;
	public GameObject objPlay,objOption,objTutorial;

	public void Start ()
	{
		Camera.main.aspect = 1.666f;
		// The name is set explicitly because OptionScreen and Tutorial look the menu up with
		// GameObject.Find("MenuScreen").
		gameObject.name = "MenuScreen";
		LoadAd();
	}

	public void LoadAd()
    {

        // Uses the same provider choice as the game-over screen, but with the main-menu location:
        // each provider about half the time when both have an ad ready.
        if (HZInterstitialAd.isAvailable() && Chartboost.hasCachedInterstitial(CBLocation.MainMenu))
        {
            if (Random.Range(0, 10) < 5)
                Chartboost.showInterstitial(CBLocation.MainMenu);
            else
                HZInterstitialAd.show();
        }
        else if (Chartboost.hasCachedInterstitial(CBLocation.MainMenu))
        {
            Chartboost.showInterstitial(CBLocation.MainMenu);
        }
        else if (HZInterstitialAd.isAvailable())
        {
            HZInterstitialAd.show();
        }

	}
	
	public void OnGUI ()
	{
		GUI.matrix = Matrix4x4.Scale (new Vector3 (DeviceInfo.Xfact, DeviceInfo.Yfact, 1)); 
		if(GUI.Button(posPlayBtn,"Play",btnStyle))
		{
			PlayButtonSound();
			if(objPlay)
			{
				Instantiate(objPlay);
				Destroy(gameObject);				
			}
		}
		if(GUI.Button(posOptionBtn,"Option",btnStyle))
		{
			PlayButtonSound();
			if(objOption)
			{
				Instantiate(objOption);
				// Disabling the component stops its OnGUI, so the menu buttons vanish while the
				// option screen is open, but the object stays findable by name.
				enabled = false;
			}
		}
		if(GUI.Button(posTutorialBtn,"Tutorial",btnStyle))
		{
			PlayButtonSound();
			if(objTutorial)
			{
				Instantiate(objTutorial);
				enabled= false;
			}
		}
		if(GUI.Button(posMoreGamesBtn,"MoreGames",btnStyle))
		{
			PlayButtonSound();
			Chartboost.showInterstitial(CBLocation.MainMenu);
		}
		GUI.matrix = Matrix4x4.Scale (new Vector3 (1, 1, 1)); 
	}

	public void PlayButtonSound()
	{
		AudioManager.GetInstance().PlaySoundClip(buttonClickSound);
	}
}
