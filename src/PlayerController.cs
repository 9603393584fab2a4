/*
 * Drives the running player. While the game state is running, each frame it advances the score
 * from the level speed, ends the run at 314 on any track except 9, and moves the character by its
 * PlayerState. Triggers make the player hang from planes or ride cars for five seconds, and
 * touching the base while falling or grounded starts the death sequence. After deadInterval, that
 * sequence asks GameManager to show game over. Clicks start jumps and release the player from
 * hanging or riding.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	private Animator anim;
	public AudioClip jump;
	public AudioClip hit;
	public AudioClip dead;
    public AudioClip slide;
	
	public bool isGrounded;
	public Transform transGroundCheck;
	public LayerMask groundLayers;
	public bool isSlidding;

	private float slideTimer;
    private float groundRadius = 0.2f;
	public float slideInterval = 2f;

	public bool doesSingleJump;
	public float maxSpeed = 10f;
	public float jumpSpeed = 20f;
	public float deadInterval = 3f;
	
	/// <summary>
	/// These are units per second added straight to the position, not physics forces, so a jump
	/// rises at 8 and a fall drops at 8 units per second.
	/// </summary>
	float gravity =-8f;
	float upForce = 8f;

	private GameManager g_manager;

	public PlayerState state;
	bool isHanged;
	bool isRidded;
	public GUIStyle lblStyle;
	GameObject parent;
	float score;

	public enum PlayerState{
		idle,
		grounded,
		jumping,		
		inAir,	
		hanging,
		riding,
		fallOff,
	}
	void Start () {
		g_manager = GameManager.GetInstance();
		anim = GetComponent<Animator>();
		gameObject.tag = "Player";
		g_manager.StartGame();
		state = PlayerState.idle;
	}

	void OnEnable ()
	{
		Camera.main.aspect = 1.666f;
	}

	void OnTriggerEnter2D (Collider2D obj)
	{
		Debug.Log("tringer");
        // Triggers are ignored once the run has ended, so the death sequence cannot restart from a
        // second contact.
        if (GameManager.CurrentGameState != GamePlayState.running) return;
        if (obj.gameObject.tag == "Plane")
		{
			if(!isHanged){
				isHanged = true;
				state = PlayerState.hanging;

				anim.SetBool("Hanging",true);
                Invoke("HangingOff", 5f);
				transform.position = new Vector3(transform.position.x,4.3f,0f);
			}
			// Retagging makes each plane or car catch the player only once.
			obj.gameObject.tag ="Untagged";
		}

		if (obj.gameObject.tag == "Car")
		{
			if(!isRidded){
				isRidded = true;
				state = PlayerState.riding;
				anim.SetBool("Ridding",true);			
				Invoke("RiddingOff",5f);
			}

			obj.gameObject.tag ="Untagged";		
		}

		if(obj.gameObject.tag == "Platform"){
			state = PlayerState.inAir;
		}
		
		if(obj.gameObject.tag == "Base"){
			if(state == PlayerState.inAir || state == PlayerState.grounded)
                GameOver();
		}	
	}

	void HangingOff(){
		anim.SetBool("Hanging",false);
		isHanged = false;
		state = PlayerState.inAir;
		PlayAudio(jump);
	}

	void RiddingOff(){
		anim.SetBool("Ridding",false);
		isRidded = false;
		state = PlayerState.inAir;
	}

	void OnGUI ()
	{
        GUI.matrix = Matrix4x4.Scale (new Vector3 (DeviceInfo.Xfact, DeviceInfo.Yfact, 1)); 
		GUI.Label(new Rect(690,10,100,30),GameManager.CurrentRun.ToString(),lblStyle);
		GUI.matrix = Matrix4x4.Scale (new Vector3 (1, 1, 1)); 
	}

	void FixedUpdate ()
	{
		isGrounded = Physics2D.OverlapCircle(transGroundCheck.position,groundRadius,groundLayers);
	}

	// Update is called once per frame
	void Update () 
	{
		// During fall-off the player is a child of a temporary parent. The parent slides right at
		// 6 units per second while the player spins 5 degrees per frame.
		if(state == PlayerState.fallOff)
		{
			parent.transform.Translate(parent.transform.right*Time.deltaTime*6f);
			transform.Rotate(Vector3.forward*-5f);
		}

  		if (GameManager.CurrentGameState == GamePlayState.running)
		{
			// Distance grows by speed × 0.03 per frame, scaled by time scale. At speed 5 that is
			// 0.15 per frame, so 314 is reached after about 2094 frames.
			score = score+ GameManager.CurrentLevel.speed*0.03f*Time.timeScale;
			GameManager.CurrentRun = (int) score;
			if(GameManager.CurrentRun >= 314 && GameManager.CurrentLevel.LevelID != 9){
				GameManager.CurrentRun = 314;
				LoadGameOverScreen();
			}
			// Releasing the button ends the rise, so jump height depends on how long it is held.
			if (Input.GetMouseButtonUp(0) && state == PlayerState.jumping)
			{
				state = PlayerState.inAir;
			}
			
			if(state != PlayerState.riding && state != PlayerState.hanging){
				anim.SetBool ("Grounded", isGrounded);
			}
			else{
				anim.SetBool ("Grounded", true);
			}

			if (isGrounded)
			{
				if(state == PlayerState.inAir)
					state = PlayerState.grounded;
				
				if (Input.GetMouseButtonDown(0))
				{
					if(state == PlayerState.grounded)
					{
						state = PlayerState.jumping;
						PlayAudio(jump);
					}
					else if(state == PlayerState.riding)
					{
						CancelInvoke("RiddingOff");
						anim.SetBool("Ridding",false);
						isRidded = false;
						state = PlayerState.jumping;
						PlayAudio(jump);
					}
				}
			}
			else
			{
				// Leaving the ground without jumping, hanging or riding turns into falling.
				if(state != PlayerState.jumping && state != PlayerState.hanging && state!= PlayerState.riding)
				    state = PlayerState.inAir;
			
				if (Input.GetMouseButtonDown(0))
				{				
					if(state == PlayerState.hanging)
					{
						state = PlayerState.inAir;
						CancelInvoke ("HangingOff");
						anim.SetBool("Hanging",false);
						isHanged = false;
						PlayAudio(jump);
					}
					else  if(state == PlayerState.riding)
					{
						CancelInvoke("RiddingOff");
						anim.SetBool("Ridding",false);
						isRidded = false;
						state = PlayerState.jumping;
						PlayAudio(jump);
					}
				}
			}
		
			// Above height 8 any rise is cut off, which caps jump height.
			if(transform.position.y > 8){
				state = PlayerState.inAir;
			}
			
			if (state == PlayerState.jumping)
			{
				ApplyJump ();
			}
			
			if (state == PlayerState.inAir)
			{
				ApplyGravity ();	
			}
		}
	}

	void ApplyJump ()
	{
        Vector3 pos = transform.position;
        pos.y += upForce * Time.deltaTime;
        transform.position = pos;
	}

	void ApplyGravity ()
	{
        Vector3 pos = transform.position;
        pos.y += gravity * Time.deltaTime;
        transform.position = pos;
	}

	void GameOver()
	{
        if (GameManager.CurrentGameState == GamePlayState.idle) return;
		state = PlayerState.fallOff;
		anim.SetBool("FallOff",true);
		anim.SetBool("Hanging",false);
		anim.SetBool("Ridding",false);
		// An empty parent at the player's position lets Update move the parent while the player
		// rotates in place.
		parent = new GameObject();
		parent.transform.position = transform.position;
		transform.parent = parent.transform;
		PlayAudio(dead);
		GameManager.CurrentGameState = GamePlayState.idle;
		Invoke("LoadGameOverScreen", deadInterval);
	}

	/// <summary>
	/// Reached after deadInterval from GameOver, or directly from Update at 314. Disabling this
	/// component stops its Update and OnGUI.
	/// </summary>
	void LoadGameOverScreen ()
	{
		anim.enabled = false;
		g_manager.GameOver();
		enabled = false;
	}
	
	void PlayAudio (AudioClip clip)
	{
		if(GameManager.SoundFlag)	
			audio.PlayOneShot(clip);	
	}

	/// <summary>
	/// Cancels both release timers and drops the player from hanging or riding into falling; it
	/// does nothing in other states.
	/// </summary>
	public void LeaveGaurd ()
	{
		if (state== PlayerState.hanging || state == PlayerState.riding)
		{
			CancelInvoke ("HangingOff");
			CancelInvoke ("RiddingOff");
			anim.SetBool ("Hanging", false);
            anim.SetBool("Ridding", false);
            isHanged = isRidded = false;
		
            state = PlayerState.inAir;
		}
	}
}
