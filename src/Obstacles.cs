/*
 * Moves a guard right while the game runs, halts it once at a fixed x, and after the level's
 * powerTime resumes it, untags it and its children, and messages the Player object. Past x = 15 it
 * returns to its start position and stays still until Move is called again. Its audio plays on
 * each move if sound is on and stops on game over or reset.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour
{

    public bool IsMovable;
    Vector3 initPos;
    bool firstHault;
    public AudioSource aus;

    private float speed;

	void Start ()
    {
        initPos = transform.position;
        Move();
	}

    void OnEnable()
    {
        GameManager.OnGameOver += OnGameOver;

        // CurrentLevel has to be set before this runs; LoadGameLevel sets it before loading the
        // level scene.
        speed = GameManager.CurrentLevel.speed - 2.0f;
        // For example, level speed 9 gives 7, clamped to 6; speed 5 gives 3, clamped to 4.
        speed = Mathf.Clamp(speed, 4.0f, 6.0f);
    }

    void OnDisable()
    {
        GameManager.OnGameOver -= OnGameOver;
    }

    void OnGameOver()
    {
        aus.Stop();
    }
	
	void Update ()
    {
        if(IsMovable && GameManager.CurrentGameState == GamePlayState.running )
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime * Time.timeScale);
            // The first frame past -2.7 halts the guard, however long its step.
            if (-2.7f < transform.position.x)
            {
                if (!firstHault)
                {
                    Vector3 pos = transform.position;
                    // Snaps to a fixed spot so the guard always halts at the same x.
                    pos.x = -2.62f;
                    transform.position = pos;

                    firstHault = true;
                    Stop();

                    Invoke("SecondMove", GameManager.CurrentLevel.powerTime);
                }
            } 
        }

        // Checked whether or not the game is running, so a guard past 15 is always sent back.
        if (transform.position.x > 15)
        {
            Reset();
        }
	}

    void Reset()
    {
        transform.position = initPos;
        Stop();
        // Clearing the flag lets the next pass halt again.
        firstHault = false;
        aus.Stop();
    }

    /// <summary>
    /// Stops this instance.
    /// </summary>
    void Stop()
    {
        IsMovable = false;
    }

    void Move()
    {
        IsMovable = true;

        if (GameManager.SoundFlag)
            aus.Play();
    }

    void SecondMove()
    {
        Move();
        // GetComponentsInChildren includes this object's own transform, so the root is untagged
        // too.
        foreach (Transform s in transform.GetComponentsInChildren<Transform>())
        {
            s.gameObject.tag = "Untagged";
        }
        
        GameObject.Find("Player").SendMessage("LeaveGaurd");
    }
}
