/*
 * Slides its object left while the game runs, at the level speed plus 3 units per second, and
 * destroys it once it passes x = -25.
 */
using UnityEngine;

public class Mover : MonoBehaviour {

	void Update ()
    {
        if (GameManager.CurrentGameState == GamePlayState.running)
        {
            float step = GameManager.CurrentLevel.speed + 3;
            transform.Translate(Vector3.left * step * Time.deltaTime * Time.timeScale);

            if (transform.position.x < -25.0f)
            {
                Destroy(gameObject);
            }
        }
	}
}
