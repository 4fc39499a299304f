/*
 * Spins the object each frame around direction by speed degrees per second, scaled by
 * Time.deltaTime so the rate doesn't depend on frame rate.
 */
using UnityEngine;

public class RotationModel : MonoBehaviour
{	
	private Transform thisTransform;
	
	public Vector3 direction = new Vector3(0,1,0);
	public float speed=1;
	
	void Awake () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.Rotate(direction, speed * Time.deltaTime);
	}
}
