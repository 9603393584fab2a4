/*
 * Keeps one persistent AudioSource that loops the assigned music when GameManager.MusicFlag is on
 * and plays one-shot effects when SoundFlag is on. Screens reach it through GetInstance, which
 * returns the most recently awakened instance or null.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class AudioManager : MonoBehaviour {

    public AudioClip gameMusic;
	static AudioManager _instance;

    public static AudioManager GetInstance()
    {
        if (_instance)
            return _instance;
        else
            return null;
    }

    public void Awake()
    {
        _instance = this;
        gameObject.name = this.GetType().ToString();
        DontDestroyOnLoad(gameObject);
    }

    public void Start()
    {
        if (gameMusic)
        {
            audio.clip = gameMusic;
            audio.loop = true;
            audio.playOnAwake = false;
        }
        if(GameManager.MusicFlag)
        PlayMusic();
    }

    public void PlayMusic()
    {
        audio.Play();
    }

    public void StopMusic()
    {
        audio.Stop();
    }

	public void PlaySoundClip(AudioClip clip)
	{
		if(GameManager.SoundFlag)
			audio.PlayOneShot(clip);
	}
}
