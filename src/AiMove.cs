/*
 * Relays movement commands to AiPhysique, scaling each force by coefForce (0.7) on numbered axes 1
 * to 4, and keeps the audio pitch and the two ai_pale objects in step. Update and FixedUpdate run
 * the physics only while updatePhysique is on.
 */
using UnityEngine;

public class AiMove : MonoBehaviour {
	float coefForce=0.7f;
	public bool updatePhysique=true;
	
	AiPhysique aiPhysique;
	AudioSource thisAudio;
	HeliRotateY rotatePale1;
	HeliRotateX rotatePale2;
	
	float rotYPadValue=0;
	float rotYAccValue=0;

	void Start() {
		thisAudio=audio;
	
		aiPhysique = (AiPhysique) gameObject.GetComponent(typeof(AiPhysique));

		// Both objects are found by name, so the scene must contain ai_pale1 and ai_pale2.
		rotatePale1 = ( HeliRotateY ) GameObject.Find("ai_pale1").GetComponent(typeof(HeliRotateY));
		rotatePale2 = ( HeliRotateX ) GameObject.Find("ai_pale2").GetComponent(typeof(HeliRotateX));
	}

	void Update() {
		if(updatePhysique)
			aiPhysique.UpdateMe();
	}

	void FixedUpdate() {
		if(updatePhysique)
			aiPhysique.FixedUpdateMe();
	}
	
	public void Altitude(float force) {
		aiPhysique.setForce(2,force * coefForce);
		// A force of 1 gives pitch 1.5.
		thisAudio.pitch=(force / 2)  +1;
		
		rotatePale1.setSpeed(force);
		rotatePale2.setSpeed(force);
	}

	public void Strafe(float force) {
		aiPhysique.setForce(4, force * coefForce);

		
		// Strafe sets the Y rotation goal only while the last Tourner input is under 0.4, and
		// Tourner overrides it above 0.6.
		if(Mathf.Abs(rotYPadValue) < 0.4f) {
			aiPhysique.setGoalRotY(force * coefForce);
		}
		
		rotYAccValue=force;
	}
	
	public void Avancer(float force) {
		aiPhysique.setForce(3, force * coefForce);
		aiPhysique.setGoalRotZ(force * coefForce);
	}
	
	public void Tourner(float force) {
		aiPhysique.setForce(1, force * coefForce);
		
		rotYPadValue=force;
		
		if(Mathf.Abs(rotYAccValue) < 0.4f || Mathf.Abs(rotYPadValue) > 0.6f) {
			aiPhysique.setGoalRotY(force * coefForce);
		}
	}
	
	public void Uturn(int sens) {
		aiPhysique.fctMakeDemiTour(sens);
	}
	
	public void AllStop() {
		updatePhysique = false;
		
		aiPhysique.setForce(1,0);
		aiPhysique.setForce(2,0);
		aiPhysique.setForce(3,0);
		aiPhysique.setForce(4,0);

		aiPhysique.setGoalRotY(0);
		aiPhysique.setGoalRotZ(0);
	}
}
