using UnityEngine;

public class RotateY : MonoBehaviour {
	
	private Transform thisTransform;

	
	private Vector3 rotation;

	
	public float rotationSpeedInit = 400;

	
	// Use this for initialization
	void Start () {
		// Overrides the inspector value, so it always spins at 500 degrees per second about local
		// Y.
		rotationSpeedInit = 500;
		rotation = new Vector3 (0f, rotationSpeedInit, 0f);
		
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.Rotate (rotation*Time.deltaTime);
	}
}
