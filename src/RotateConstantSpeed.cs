/*
 * Spins its object in place about the chosen world axis by speed degrees on every frame, so the
 * turn rate follows the frame rate.
 */
using UnityEngine;

public class RotateConstantSpeed : MonoBehaviour {
	public enum axis
	{
		up,
		right,
		forward
	}
	public axis rotateAxis = axis.up;
	public float speed = 1f;
	// Update is called once per frame
	void Update () {
		
		Vector3 axisVector = Vector3.up;
		
		if (rotateAxis == axis.forward) {
			axisVector = Vector3.forward;
		} else if (rotateAxis == axis.right) {
			axisVector = Vector3.right;
		}
		
		transform.RotateAround (transform.position, axisVector, speed);
	}
}
