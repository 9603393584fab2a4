/*
 * Drives a particle system from game events: it stays stopped until the start event plays it,
 * pauses on the pause event and stops on game over, with handlers attached only while enabled.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

    public ParticleSystem cloudParticle;

    public void OnEnable()
    {
        cloudParticle = GetComponent<ParticleSystem>();
        // Stopped here so nothing emits before the start event arrives.
        cloudParticle.Stop();

        GameManager.OnGameStart += GameStart;
        GameManager.OnGamePause += GamePause;
        GameManager.OnGameOver  += GameOver;
    }

    public void OnDisable()
    {
        GameManager.OnGameStart -= GameStart;
        GameManager.OnGamePause -= GamePause;
        GameManager.OnGameOver  -= GameOver;
    }


    public void GameStart()
    {
        cloudParticle.Play();
    }

    public void GamePause()
    {
        cloudParticle.Pause();
    }

    public void GameOver()
    {
        cloudParticle.Stop();
    }
}
