/*
 * Turns a target point into CarControl inputs on each call, using Param2Point for the XZ distance
 * and angle to the goal.
 */
using UnityEngine;

public class AIMoveToPoint : MonoBehaviour {
	Param2Point myParam2Point;
	Transform aiGame;
	public float FORCE_BREAK = 0.5f;
	public float FORCE_TURN = 1f;

	CarControl m_CarControl;

	void Start () {
			m_CarControl = GetComponent (typeof(CarControl)) as CarControl;
		myParam2Point = new Param2Point();
		aiGame = transform;
	}
	
	public float go(Vector3 vGoal, float addSteering = 0) {
		myParam2Point.calculParam(aiGame.position, vGoal, aiGame.eulerAngles.y);

		float force = 1;

		// Within 10 units the motor input is left as it was, not reset.
		if(myParam2Point.distanceXZ > 10) {
			m_CarControl.motorInput = force;
		}

		// Steering is the angle over 45, clamped to FORCE_TURN either way: 30 gives 0.67, and 90
		// gives 1 and also brakes at FORCE_BREAK.
		float fcTour = Mathf.Clamp(myParam2Point.angleXZ/45, -FORCE_TURN, FORCE_TURN);
		
		m_CarControl.steerInput= fcTour + addSteering;

		float brake = 0f;

		if(Mathf.Abs(myParam2Point.angleXZ) > 45)
			brake = FORCE_BREAK;
		
		m_CarControl.brakeInput= brake;

		return myParam2Point.distanceXZ;
	}

	public void Stop() {
			m_CarControl.motorInput = 0;

			m_CarControl.steerInput = Utils.nbRandomSens() * 0.6f;
		
			m_CarControl.brakeInput= 0.6f;
	}
}
