/*
 * Moves a lane along z each physics step, scrolls its texture to match, scores once when the
 * player passes it in x, and drops Obstacle or Gap prefabs as children at its far end on a
 * countdown. All of this runs only while PlayerMoveX.GameStatus is 1 and adjustGameOn is off.
 * reposition advances index by the lane count, rerolls the speed and may add one MovingObstacle in
 * place of the countdown spawns. billBoardLogic shows a milestone sprite on the lane whose index
 * plus one equals a best or average score.
 */
using UnityEngine;
using UnityEngine.UI;

public class PathsMoveX : MonoBehaviour
{

	public int index;
	public float speed = 2;
	public static float minspeed=7,maxspeed=15;

	public bool forwardDirection=true;
	void Start ()
	{
		// The range 0..800 divided by 100 gives 0..8, plus 7, so speed falls in 7..15 with the
		// default bounds.
		speed= Random.Range (0, (maxspeed - minspeed) * 100) / 100f + minspeed;
		blockAnim=GetComponentInChildren<Animation> ();
		actualSpeed=speed;
		if (rend)
			mtrl = rend.material;
		
		// Sets the billboard's local z to the world z of the camera viewport's bottom-left corner
		// at a depth equal to the billboard's x, less 2.2, and caps it at 8.9.
		billBoard.gameObject.transform.localPosition=new Vector3(billBoard.gameObject.transform.localPosition.x,billBoard.gameObject.transform.localPosition.y,(Camera.main.ViewportToWorldPoint(new Vector3 (0,0,billBoard.gameObject.transform.position.x)).z-2.2f));
		if (billBoard.gameObject.transform.localPosition.z > 8.9f)
		{
			billBoard.gameObject.transform.localPosition=new Vector3(billBoard.gameObject.transform.localPosition.x,billBoard.gameObject.transform.localPosition.y,8.9f);
		}
		billBoardLogic ();
		playerCrossed=false;
	}


	void FixedUpdate ()
	{
		if (PlayerMoveX.GameStatus == 1) {
			if (PlayerMoveX.instance.adjustGameOn) {
				if (pthrenderer){
					// pthrenderer is pinned at world z 0 so it never travels with the lane, even
					// while the lane is held still.
					pthrenderer.transform.position = new Vector3 (pthrenderer.transform.position.x, pthrenderer.transform.position.y, 0);
				}
				return;
			}

			speed = actualSpeed;
			if(forwardDirection)
			{
				transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-speed*Time.fixedDeltaTime);
				if (mtrl) {
					// The offset uses z one further step ahead at 0.3 per unit, so the texture
					// keeps pace with the motion.
					mtrl.SetTextureOffset ("_MainTex", new Vector2 (0, (transform.position.z-speed*Time.fixedDeltaTime) * 9 / 30f));
				}
			}else
			{

				transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z+speed*Time.fixedDeltaTime);
				if (mtrl) {
					mtrl.SetTextureOffset ("_MainTex", new Vector2 (0, (transform.position.z+speed*Time.fixedDeltaTime)*9 / 30f));
				}
			}
			if (!playerCrossed)
			{
				// playerCrossed stays true until reposition clears it, so each pass scores once.
				if (transform.position.x + 0.4f < PlayerMoveX.instance.transform.position.x)
				{
					ScoreVelrinorManager.instance.AddScore();
					playerCrossed=true;
				}
			}

			if (!onlyMovingObstacle) {
				// Post-decrement: the spawn fires on the step the counter reads 0, and the counter
				// is refilled below.
				if (spawnCounter-- == 0) {
					// A spawn needs 3 units of z travel since the last one; otherwise the counter
					// is still refilled and the check waits for the next countdown.
					float pathJump = Mathf.Abs (transform.position.z - lastCreatedZ);
					if (pathJump >= 3) {

						float startz = -12;
						// Pieces start at the end the lane moves away from: forward lanes move
						// toward -z, so their pieces start at z 12.
						if (forwardDirection) {
							startz = 12;
						}

						// Integer range 0..4: values 0 and 1 give an Obstacle, 2 times in 5, and a
						// Gap otherwise.
						if (Random.Range (0, 5) <= 1) {
							GameObject go1 = Resources.Load ("Obstacle") as GameObject;
							GameObject bl = Instantiate (go1, new Vector3 (transform.position.x, transform.position.y + 0.75f, startz), transform.rotation) as GameObject;
							bl.transform.SetParent (transform);
							bl.GetComponent<ObstacleScript> ().forwarddirection = forwardDirection;
							bl.GetComponent<ObstacleScript> ().type = 1;
							bl.GetComponent<ObstacleScript> ().changeSprite ();
						} else {
							GameObject go1 = Resources.Load ("Gap") as GameObject;
							GameObject bl = Instantiate (go1, new Vector3 (transform.position.x, transform.position.y + 0.75f, startz), transform.rotation) as GameObject;
							bl.transform.SetParent (transform);
							bl.GetComponent<ObstacleScript> ().forwarddirection = forwardDirection;
							bl.GetComponent<ObstacleScript> ().type = 0;
							if (!forwardDirection) {
								bl.transform.Rotate (0, -180, 0);
							}
						}

						lastCreatedZ = transform.position.z;
					}
					spawnCounter = Random.Range (0, 95);
					// Faster lanes refill sooner: 0..94 plus 64 at speed 7 (30*15/7, truncated) or
					// plus 30 at speed 15.
					spawnCounter += (int)(30 * (maxspeed - speed + minspeed) / minspeed);

				}



			}
		}

		if (pthrenderer){
			pthrenderer.transform.position = new Vector3 (pthrenderer.transform.position.x, pthrenderer.transform.position.y, 0);
		}


	}
	private int spawnCounter=70;

	public void reposition ()
	{
		index += PathsManager.instance.paths.Length;
		playerCrossed=false;
		billBoardLogic ();
		onlyMovingObstacle = false;

		speed = Random.Range (0, (maxspeed - minspeed) * 100) / 100f + minspeed;
		actualSpeed=speed;


		// Every fifth index after 0 has a 1 in 3 chance of one MovingObstacle at z -12..12 with a
		// random direction; onlyMovingObstacle then blocks the countdown spawns until the next
		// reposition.
		if (index % 5 == 0 && index>0) {
			
			if (Random.Range (0, 3) == 0) {
				onlyMovingObstacle = true;
				float startz = Random.Range (-12, 13);

				GameObject go1 = Resources.Load ("MovingObstacle") as GameObject;
				GameObject bl = Instantiate (go1, new Vector3 (transform.position.x, transform.position.y + 0.75f, startz), transform.rotation) as GameObject;
				bl.transform.SetParent (transform);
				bl.GetComponent<ObstacleScript> ().forwarddirection = Random.Range(0,2)==0;
				bl.GetComponent<ObstacleScript> ().type = 2;
				bl.GetComponent<ObstacleScript> ().changeSprite ();
			}

		}
	}
	public SpriteRenderer billBoard;
	public GameObject pthrenderer;
	public bool playerCrossed;
	/// <summary>
	/// Shows at most one sprite, in priority order: all-time, today's and session best, then the
	/// three averages (integer division, 0 when no games were played). Each value must be above 5.
	/// The shown flags belong to the lane and survive reposition, and showing a best also marks the
	/// lesser bests. Example: a highScore of 20 marks the lane with index 19.
	/// </summary>
	public void billBoardLogic ()
	{
		billBoard.gameObject.SetActive(false);
		int DayAvgScore=Game.dayTotalGamesPlayed<=0?0:Game.dayTotalScore/Game.dayTotalGamesPlayed;
		int SessionAvgScore=Game.sessionTotalGamesPlayed<=0?0:Game.sessionTotalScore/Game.sessionTotalGamesPlayed;
		int AllTimeAvgScore=Game.gamesPlayed<=0?0:Game.allTimeTotalScore/Game.gamesPlayed;



		if (Game.highScore == 0) {
			return;
		}

		if (index + 1 == Game.highScore && !allTimeHighScoreShown && Game.highScore>5)
		{
			billBoard.gameObject.SetActive(true);
			billBoard.sprite=PathsManager.instance.allTimeBest;

			allTimeHighScoreShown=true;
			dayHighScoreShown=true;
			sessionHighScoreShown=true;
		}else if(index + 1 == Game.dayBestScore && !dayHighScoreShown && Game.dayBestScore>5)
		{
			billBoard.gameObject.SetActive(true);
			billBoard.sprite=PathsManager.instance.todayBest;
			dayHighScoreShown=true;
			sessionHighScoreShown=true;
		}else if(index + 1 == Game.sessionBestScore && !sessionHighScoreShown && Game.sessionBestScore>5)
		{
			billBoard.gameObject.SetActive(true);
			billBoard.sprite=PathsManager.instance.sessionBest;
			sessionHighScoreShown=true;
		}else if( index + 1 == AllTimeAvgScore  && !allTimeAvgScoreShown && AllTimeAvgScore>5)
		{
			billBoard.gameObject.SetActive(true);
			billBoard.sprite=PathsManager.instance.allTimeAvg;
			allTimeAvgScoreShown=true;
		}else if(index + 1 == DayAvgScore  && !dayAvgScoreShown && DayAvgScore>5)
		{
			billBoard.gameObject.SetActive(true);
			billBoard.sprite=PathsManager.instance.dayAvg;
			dayAvgScoreShown=true;
		}else if(index + 1 == SessionAvgScore  && !sessionAvgScoreShown && SessionAvgScore>5)
		{
			billBoard.gameObject.SetActive(true);
			billBoard.sprite=PathsManager.instance.sessionAvg;
			sessionAvgScoreShown=true;
		}

	}

	private Material mtrl;
	private bool dayHighScoreShown = false;
	private bool sessionHighScoreShown = false;
	private bool allTimeAvgScoreShown = false;
	private bool dayAvgScoreShown = false;
	private bool sessionAvgScoreShown = false;
	private bool allTimeHighScoreShown = false;
	public Transform obstacle;
	public Animation blockAnim;
	public Renderer rend;
	public bool onlyMovingObstacle=false;
	private float actualSpeed;
	private float lastCreatedZ=0;
}
