/*
 * Rotates the object in local space on each physics step by speed times deltaTime degrees on each
 * axis.
 */
using UnityEngine;

public class AutoRotation : MonoBehaviour {
	public float xSpeed;
	public float ySpeed;
	public float zSpeed;

	void FixedUpdate ()
	{
		this.transform.Rotate( xSpeed * Time.deltaTime , ySpeed * Time.deltaTime , zSpeed * Time.deltaTime );
	}
}
