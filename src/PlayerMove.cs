/*
 * Drives the player along +x each physics step at speed plus dashOnSpeed and keeps the run state
 * in the static GameStatus, which the other scripts read. A value of 1 runs the game, 2 waits for
 * a tap to resume, and 0 drops input and lets a crash drift back. Update turns input into tapped
 * and slowly raises speed. FixedUpdate consumes tapped to start a burst through Jump, ramps that
 * burst, spends shields and ends pickup dashes. startGame, endGame, RestartGame and setMovement
 * switch the state and reset the lanes, camera and managers.
 */
using UnityEngine;

public class PlayerMoveX : MonoBehaviour {

	public static PlayerMoveX instance;
	public float speed = 2;
	public float accerate=5;

	public int c_steps=10;
	public bool tapped=true;

	public float actualSpeed=2;

	void Awake(){
		instance = this;
		actualSpeed=speed;
	}

	public GameObject startButton,restartButton;

	void Start ()
	{
		slowCamera=false;
		// init. 
		GameStatus = 0;

		if (taptrail) {
			taptrail.Pause ();
			taptrail.gameObject.SetActive (false);
		}
	}
	public bool adjustGameOn=false;
	

	// Update is called once per frame
	void Update ()
	{
		
		if (GameStatus == 1) {

			// With a negative accerate, holding the button keeps tapped set; with a positive one,
			// only a fresh press does.
			if (InputController.UserButtonPressedDown || (accerate < 0 && InputController.UserButtonPressedContinous)) {
				tapped = true;
			}
			else if(accerate < 0)
			{
				tapped = false; 
			}

			speed =speed+ 0.0003f;
			if (speed >6f) {
				speed = 6f;
			}

		} else {
			tapped = false;
		}

	}
	public static float XDistance=7.75f;

	public static int GameStatus;
	private int moveCounter;
	public float dashOnSpeed;

	void FixedUpdate ()
	{
		if( GameStatus == 2)
		{
			if (InputController.UserButtonPressedDown)
			{
				GameStatus=1;
				return;
			}
			return;
		}else if(GameStatus == 0 )
		{
			if (deathType != 0) {
				// When deathType is not 0, the player drifts back in x by 2*dt times deathCounter,
				// so the slide speeds up every step.
				transform.position = new Vector3 (transform.position.x - 2 * Time.fixedDeltaTime * deathCounter, transform.position.y, transform.position.z);
				deathCounter++;
			}
			return;
		}else if(GameStatus == 1)
		{
			// With a positive accerate, a tap counts only once the previous burst has run out;
			// with a negative one, every tapped step restarts the burst.
			if ((tapped && moveCounter <= 0 && accerate>0)||(tapped && accerate<0))
			{
				slowCamera=false;
				Jump();
				dashOnSpeed=accerate;
			} else
			{
				// With accerate 5, Jump sets moveCounter to 20 and dashOnSpeed to 5. The steps at
				// 19..16 each add 5, reaching 25, the steps at 15..5 hold it, 4..1 subtract back
				// to 5, and at 0 both are reset to 0. At 1 the idle animation and normal trail
				// come back.
				moveCounter--;

				if (accerate > 0 && moveCounter == 1) {
					if (PenguinAnimation.instance) {
						PenguinAnimation.instance.PlayIdleAnimation ();
						
					}

					if (taptrail) {
						taptrail.Pause ();
						taptrail.gameObject.SetActive (false);
					}
					if (normaltrail) {
						normaltrail.gameObject.SetActive (true);
						normaltrail.Play ();
					}

				}

				if(moveCounter > 0)
				{
					if ((moveCounter > 15 && accerate > 0) || (moveCounter >35 && accerate < 0))
					{
						dashOnSpeed=dashOnSpeed+accerate;
					}else if((moveCounter < 5 && accerate > 0 )|| (moveCounter <5 && accerate <0))
					{
						dashOnSpeed=dashOnSpeed-accerate;
					}

				}
				// Keeps the burst from turning against the sign of accerate.
				if(dashOnSpeed<0 && accerate >0)
				{
					dashOnSpeed=0;
				}else if( dashOnSpeed>0 && accerate <0)
				{
					dashOnSpeed=0;
				}


				if(moveCounter<=0)
				{
					moveCounter=0;
					dashOnSpeed=0;
				}
			}
			// Each tap is consumed by a single physics step.
			tapped = false;
			{
				transform.position = new Vector3(transform.position.x+(speed+dashOnSpeed)*Time.fixedDeltaTime,transform.position.y,transform.position.z);
			}
			// A shielded hit uses up one shield; the dash ends once the player passes dashStopCounter.
			if (destroyShield) {
				destroyShield = false;
				shieldOn--;
				if (shieldOn == 0 && shieldRend != null)
					shieldRend.SetActive (false);
			}
			if (dashOn && transform.position.x > dashStopCounter) {
				dashOn = false;
				if (dashRend != null)
					dashRend.SetActive (false);
			}
		}
	}
	void Jump(){
		

		// A negative accerate leaves moveCounter at 0, so its burst ends on the first untapped
		// step.
		moveCounter =accerate>0?20:0;
		if (AudioManager.instance)
			AudioManager.instance.game_over.Play ();

		if (PenguinAnimation.instance) {
			PenguinAnimation.instance.PlayJumpAnimation();


		}

		if (taptrail) {
			taptrail.gameObject.SetActive (true);
			taptrail.Play ();
		}
		if (normaltrail) {
			normaltrail.Pause ();
			normaltrail.gameObject.SetActive (false);
		} 
	}

	public static bool slowCamera=false;
	public void startGame ()
	{
		slowCamera=true;
		// The camera is shared with the racer's home screen: back to the run's start before lanes
		// are recycled against it.
		if (cameraour)
			cameraour.rePosition ();

		moveCounter = 0;	
		GameStatus = 1;
		// The run opens with a burst.
		Jump ();
	}

	public ParticleSystem hitParticle;
	public ParticleSystem normaltrail,taptrail,shockDeath;
	public GameObject normalAnimObject,hitAnimObject;
	public int deathType=0;
	public int deathCounter=0;

	public void endGame ()
	{
		GameStatus = 0;
		if (normalAnimObject) {
			normalAnimObject.SetActive (false);
		}
		if (hitAnimObject) {
			hitAnimObject.SetActive (true);
		}

		if (taptrail) {
			taptrail.Pause ();
			taptrail.gameObject.SetActive (false);
		}
		if (normaltrail) {
			normaltrail.Pause ();
			normaltrail.gameObject.SetActive (false);
		}
		// deathType 0 plays shockDeath and the brakes sound; any other value plays hitParticle and
		// crash_front2, and FixedUpdate then drifts the body back.
		if (shockDeath && deathType == 0) {
			shockDeath.gameObject.SetActive (true);
			shockDeath.Play ();
		}
		if (hitParticle && deathType != 0) {
			hitParticle.gameObject.SetActive (true);
			hitParticle.Play ();
		}
		GameManager.instance.GameOver (true);

		if(AudioManager.instance ){

			if(deathType != 0 ){
				AudioManager.instance.crash_front2.Play ();
			}else{
				AudioManager.instance.brakes.Play ();
			}
		}
		shieldRend.SetActive (false);
	}

	public int shieldOn=0;
	public bool dashOn=false;
	public bool dashLeft;
	public float dashStopCounter;
	public bool destroyShield;
	private int destroyShieldCounter = -1;
	public GameObject dashRend,shieldRend;
	public void RestartGame ()
	{
		GameStatus = 1;
		moveCounter = 0;
		deathCounter = 0;
		dashOn = false;
		dashStopCounter = 0;
		shieldOn = 0;
		destroyShield=false;
		if(dashRend!=null){dashRend.SetActive(false);}
		if(shieldRend!=null){shieldRend.SetActive(false);}

		if(PathsManager.instance != null && PathsManager.instance.paths!=null){

			// Lanes are laid out 5 units apart in x from 0, at z 0. DetachChildren drops their
			// spawned pieces and the player, so pthrenderer, which is detached too, is
			// re-parented.
			int count=0;
			foreach(PathsMoveX p in PathsManager.instance.paths)
			{
				p.transform.position = new Vector3 (count * 5, p.transform.position.y, 0);
				p.transform.DetachChildren ();	
				p.pthrenderer.transform.SetParent (p.transform);
				count++;
			}
		}
		// The player starts on the second lane and is parented to it.
		transform.position = new Vector3 (PathsManager.instance.paths[1].transform.position.x, transform.position.y, 0);
		if(PathsManager.instance != null && PathsManager.instance.paths!=null){
		
						transform.SetParent(PathsManager.instance.paths[1].transform);
				}
		if (cameraour)
			cameraour.rePosition ();
		if (FruitsManager.instance != null)
			FruitsManager.instance.reset();
		if (PowerManager.instance != null)
			PowerManager.instance.reset ();
	}

	public static int movementDirection;

	public cameraMoveX cameraour;

	/// <summary>
	/// Stores the direction, yaws the camera by dir*90 degrees and restarts the run.
	/// </summary>
	public void setMovement(int dir)
	{
		movementDirection = dir;
		if (cameraour != null)
			cameraour.rotateCamera ();

		RestartGame ();
	}
}

public enum GameState
{
	Ready, Running, Paused, GameOver, GameLoading,Restart
};

public enum GameScreens
{
	Menu, Play, Pause
};
