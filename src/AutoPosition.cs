/*
 * Moves the object on each physics step by speed times deltaTime on each axis, so the speeds are
 * in units per second.
 */
using UnityEngine;

public class AutoPosition : MonoBehaviour 
{
	public float xSpeed;
	public float ySpeed;
	public float zSpeed;

	void FixedUpdate () 
	{
		transform.position = new Vector3( transform.position.x + xSpeed * Time.deltaTime , transform.position.y + ySpeed * Time.deltaTime , transform.position.z + zSpeed * Time.deltaTime);
	}
}
