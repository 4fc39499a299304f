/*
 * Spins about local Z at rotationSpeed degrees per second. setSpeed uses a factor of 150, so force
 * 1 gives 550.
 */
using UnityEngine;

public class HeliRotateZ : MonoBehaviour {
	
	private Transform thisTransform;
	
	public float rotationSpeedInit=400f;
	public float rotationSpeed=400f;
	
	void Start () {
		thisTransform = transform;
		setSpeed(0);
	}
	
	void Update () {
		thisTransform.Rotate(new Vector3(0,0,rotationSpeed*Time.deltaTime));
	}
	
	public void setSpeed (float force) {
		rotationSpeed=rotationSpeedInit+force*150f;
		
	}
	public float getSpeed () {
		
		return rotationSpeed;
	}
	
	public void setSpeedAbs (float speed) {
		rotationSpeed=speed;
		
	}
	
	
	
}
