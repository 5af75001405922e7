/*
 * Puts the camera at one of four preset positions chosen by PlayerMoveX.movementDirection, both on
 * Start and in rePosition; any other direction value leaves it where it is. While the run is on,
 * LateUpdate follows the player at the offset initialPositionCameara. It also moves bubble and
 * bigBubble 30 and 50 units ahead once they fall more than 230 and 100 units behind.
 */
using UnityEngine;

public class cameraMoveX : MonoBehaviour {

	public GameObject bubble, bigBubble;
	public float speed=5;
	private float initialSpeed = 5;
	public float maxSpeed=10;
	private float unitSpeed=1;
	public float increaseSpeedDiff = 0.001f;
	public Vector3 initialPositionCameara = new Vector3 (0, 0, 0), 
					initialPositionCamearaDown= new Vector3 (0, 0, 0), 
					initialPositionCamearaRight= new Vector3 (0, 0, 0), 
					initialPositionCamearaUP= new Vector3 (0, 0, 0);
	// Use this for initialization
	void Start () {
		switch(PlayerMoveX.movementDirection)
		{
			case 0:
				transform.position = initialPositionCameara;
				break;
			case 1:
				transform.position = initialPositionCamearaDown;
				break;
			case 2:
				transform.position = initialPositionCamearaRight;
				break;
			case 3:
				transform.position = initialPositionCamearaUP;
				break;
		}
		initialSpeed = speed;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (PlayerMoveX.GameStatus == 1) {
			if (bubble) {
				if (transform.position.x - bubble.transform.position.x > 230) {
					bubble.transform.position = new Vector3 (transform.position.x + 30, bubble.transform.position.y, bubble.transform.position.z);
				}
			}

			if (bigBubble) {
				if (transform.position.x - bigBubble.transform.position.x > 100) {
					bigBubble.transform.position = new Vector3 (transform.position.x + 50, bigBubble.transform.position.y, bigBubble.transform.position.z);
				}
			}

			// LateUpdate reads the player's position after that frame's physics steps have moved
			// it.
			transform.position = PlayerMoveX.instance.transform.position + initialPositionCameara;
		}
	}

	public void rePosition()
	{
		speed = initialSpeed;
		switch(PlayerMoveX.movementDirection)
		{
		case 0:
			transform.position = initialPositionCameara;
			break;
		case 1:
			transform.position = initialPositionCamearaDown;
			break;
		case 2:
			transform.position = initialPositionCamearaRight;
			break;
		case 3:
			transform.position = initialPositionCamearaUP;
			break;
		}
	}

	public void rotateCamera(){
		// Yaw is the direction times 90 degrees, so 0..3 give the four quarter turns; pitch is
		// kept and roll is cleared.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,PlayerMoveX.movementDirection*90,0);
	}

}
