/*
 * Swings the local yaw sinusoidally, by up to DistX degrees either side of the world yaw read at
 * Start.
 */
using UnityEngine;

public class SinRotate : MonoBehaviour {
	
	private Transform thisTransform;
	private float timeX;
	private float Init;
	public float HzX=1;
	public float DistX=45;
	
	
	void Start(){
		
		thisTransform = transform;
		Init = transform.eulerAngles.y;
	}
	
	// Update is called once per frame
	void Update () {
		timeX += Time.deltaTime*HzX;
		// The phase wraps at 2π, so the swing period is 2π / HzX seconds; HzX 1 gives about 6.28
		// s.
		if(timeX > Mathf.PI*2){
			timeX -= Mathf.PI*2;
		}
		
		float yaw = Mathf.Sin(timeX)*DistX + (Init);
		Vector3 angles = thisTransform.localEulerAngles;
		angles.y = yaw;
		thisTransform.localEulerAngles = angles;
		
	}
}
