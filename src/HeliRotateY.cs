/*
 * Spins about local Y at rotationSpeed degrees per second. setSpeed gives
 * rotationSpeedInit+force·200, for example 600 at force 1.
 */
using UnityEngine;

public class HeliRotateY : MonoBehaviour {
	
	private Transform thisTransform;
	
	public float rotationSpeedInit=400f;
	public float rotationSpeed=400f;
	
	void Start () {
		thisTransform = transform;
		setSpeed(0);
	}
	
	void Update () {
		thisTransform.Rotate(new Vector3(0,rotationSpeed*Time.deltaTime,0));
	}
	
	
	public void setSpeed (float force) {
		rotationSpeed=rotationSpeedInit+force*200f;
		
	}
	public float getSpeed () {
		
		return rotationSpeed;
	}
	
	public void setSpeedAbs (float speed) {
		rotationSpeed=speed;
		
	}
	
	
	
}
