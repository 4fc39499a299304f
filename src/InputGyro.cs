using UnityEngine;

/// <summary>
/// Tilt input: pitch and roll from the accelerometer scaled to -1..1 against limits of 35 and 20
/// degrees.
/// </summary>
public class InputGyro : MonoBehaviour {
	public float defaultRoll=0.0f;	
	public float pitch=0.0f;
	public float roll=0.0f;
	private float pitchReal=0.0f;
	
	private float maxPitch=35.0f;
	private float maxRoll=20.0f;
	
	
	//For pitch compute
	private float rollReal=0.0f;
	
	//For GUI
	public static InputGyro self;
	
	void Awake(){
		self=this;
	}
	
	public void StartMe () {
		
	}
	
	
	
	public void UpdateMe () {
		getNormalizeGyroValue();
		// stepInGameButNotReady makes the current roll the new zero on every frame.
		if(Config.Step==Config.stepInGameButNotReady){
			ResetRoll();
		}
		roll=rollReal-defaultRoll;
		// Brings roll back into -180..180 after the offset is taken away.
		if(roll>180)roll=-360+roll;
		else if(roll<-180)roll=360+roll;
		
		pitch=pitchReal;
		
		pitch=Mathf.Clamp(pitch,-maxPitch,maxPitch);
		roll=Mathf.Clamp(roll,-maxRoll,maxRoll);
		
		pitch=pitch/maxPitch;
		roll=roll/maxRoll;
	
	}
	
	private void getNormalizeGyroValue(){
		Vector3 gyroVectorGravity=Input.acceleration;
		// Each acceleration axis, about -1..1 in g, is scaled to roughly degrees.
		gyroVectorGravity*=90;
		pitchReal=gyroVectorGravity.x;
		
		rollReal=-gyroVectorGravity.y;
		// When z is positive the device faces away, so roll is mirrored past ±90 to keep one
		// continuous range.
		if(rollReal>0&&gyroVectorGravity.z>0){
			rollReal=180-rollReal;
		}else if(rollReal<0&&gyroVectorGravity.z>0){
			rollReal=-180-rollReal;
		}
	}
	
	
	// Should be called after a step of the game
	public void ResetRoll(){
		defaultRoll=rollReal;
	}
}
