/*
 * Acts as a pickup. Once it has no parent and is more than 24 units behind the camera in x, it
 * destroys itself. While the run is on, it fires when the player is within 2 units of it in both x
 * and z: type 2 adds a shield, type 3 gives 5 points and a dash, and any other type is simply
 * removed.
 */
using UnityEngine;

public class PowerType : MonoBehaviour {
	public int powerType=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.parent == null) {
			if (Camera.main.transform.position.x - transform.position.x > 24) {
				DestroyImmediate (gameObject);
				return;
			}
		} 
			if (PlayerMoveX.GameStatus == 1) {
				float dist = PlayerMoveX.instance.transform.position.x - transform.position.x;
				if (dist < 0)
					dist *= -1;
				if (dist < 2) {

					dist = PlayerMoveX.instance.transform.position.z - transform.position.z;
					if (dist < 0)
						dist *= -1;
					if (dist < 2) {

					if (powerType == 2) {
						PlayerMoveX.instance.shieldOn++;
						ScoreVelrinorManager.instance.shieldsCount++;
						AudioManager.instance.crash_front.Play ();
						if (PlayerMoveX.instance.shieldRend != null && !PlayerMoveX.instance.shieldRend.activeSelf) {
							PlayerMoveX.instance.shieldRend.SetActive (true);
							PlayerMoveX.instance.shieldRend.transform.localScale = new Vector3 (2.2f, 2.2f, 1f);
						}
					} else if (powerType == 3) {
						if (ScoreVelrinorManager.instance)
							ScoreVelrinorManager.instance.AddScore (5);
						if (Camera.main.transform.position.x - PlayerMoveX.instance.transform.position.x > 2) {
							PlayerMoveX.instance.dashLeft = true;
						} else {
							PlayerMoveX.instance.dashLeft = false;
						}
						ScoreVelrinorManager.instance.dashCount++;
						if (!PlayerMoveX.instance.dashOn) {
							PlayerMoveX.instance.dashOn = true;
							if (PlayerMoveX.instance.dashRend != null && !PlayerMoveX.instance.dashRend.activeSelf) {
								PlayerMoveX.instance.dashRend.SetActive (true);
							}
							if (PlayerMoveX.instance.transform.parent != null) {
								// A dash runs 25 units past the current lane. Without a parent,
								// the player's x is first cut to a multiple of 5: x 13.7 gives 10,
								// so the stop is at 35. A further dash while one is on extends the
								// stop by 25.
								PlayerMoveX.instance.dashStopCounter = PlayerMoveX.instance.transform.parent.transform.position.x + 25;
							} else {
								PlayerMoveX.instance.dashStopCounter = ((int)PlayerMoveX.instance.transform.position.x / 5) * 5 + 25;
								PlayerMoveX.instance.transform.parent = null;
							}
						} else {
							PlayerMoveX.instance.dashStopCounter += 25;
						}
						if (PathsManager.instance != null && PathsManager.instance.paths != null) {

							int count = 0;
							foreach (PathsMoveX p in PathsManager.instance.paths) {
								// The lane whose x equals the stop point exactly drops its spawned
								// pieces and keeps pthrenderer.
								if (p.transform.position.x == PlayerMoveX.instance.dashStopCounter) {
									p.transform.DetachChildren ();	
									p.pthrenderer.transform.SetParent (p.transform);
									break;
								}
								count++;
							}
						}
					}
						DestroyImmediate(gameObject);
					return;
				}
			}
		}
	}
}
