/*
 * Each frame shifts x by distance*cos(time)*movementSpeed*deltaTime, so x swings as a sine with
 * amplitude distance*movementSpeed, which is 25 with the defaults.
 */
using UnityEngine;


public class shmMovement : MonoBehaviour {

	public Vector3 moveDirection = Vector3.up;
	public float distance = 5.0f;
	public float movementSpeed = 5f;
	
	void Start() {

	} 
	void Update() {
		transform.position = transform.position + new Vector3(distance * Mathf.Cos(Time.time),0,0) 			* movementSpeed * Time.deltaTime;
	}
}
