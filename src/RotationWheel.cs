/*
 * Spins the object around its local x axis at a fixed 60 degrees per second, scaled by
 * Time.deltaTime.
 */
using UnityEngine;

public class RotationWheel : MonoBehaviour {
	private Transform thisTransform;

	
	private Vector3 direction = new Vector3 (1f,0f,0f);
	
	
	private float speed = 60;

	
	void Awake()
	{
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.Rotate (direction, speed * Time.deltaTime);
	}
}
