/*
 * While a run is on, counts createCounter down once per frame. When it reaches 0 or below, it
 * spawns a Dash or Shield pickup with even odds beside the lane at the end of PathsManager.paths
 * and rolls a new delay of 300..3999 frames.
 */
using UnityEngine;


public class PowerManager : MonoBehaviour {

	public static PowerManager instance;
	public float createCounter;
	public int minValue = 300;
	public int maxValue = 4000;
	public int scoreValue = 10;
	public static int powerInUse=1;
	void Start () {
		instance = this;
		createCounter = Random.Range (minValue, maxValue);
		powerInUse=1;
	}

	void Update(){
		if(PlayerMoveX.GameStatus==1)
		{
			if (createCounter-- <= 0) {
				createCounter = Random.Range (minValue, maxValue);
				if (PathsManager.instance != null && PathsManager.instance.paths != null) {
					GameObject go = Resources.Load (Random.Range (0, 2)==0?"Dash":"Shield") as GameObject;
					// Random.Range(0, 3)*2-2 gives a z of -2, 0 or 2; the pickup is parented here
					// so that reset can release every pending pickup with DetachChildren.
					GameObject pickup = Instantiate (go, 
						                new Vector3 (PathsManager.instance.paths [PathsManager.instance.paths.Length - 1].transform.position.x + 2.5f, 
						           PathsManager.instance.paths [PathsManager.instance.paths.Length - 1].transform.position.y + 0.75f, Random.Range (0, 3) * 2 - 2),
						                transform.rotation) as GameObject;
					pickup.transform.SetParent (transform);
				}
			}
		}

	}

	public void reset(){
			transform.DetachChildren ();	
			createCounter = Random.Range (minValue, maxValue);
		powerInUse=1;
	}
}
