/*
 * Steers the AI toward a point by comparing the remaining yaw angle, height gap and horizontal
 * distance with the distance each current speed needs to decay to zero. go gets its geometry from
 * Param2Point, then sends Tourner, Altitude or Avancer to AiMove only when the wanted command
 * differs from the current AiPhysique force. It returns maxDistance for the caller's arrival test.
 * Call it only after Start.
 */
using UnityEngine;

public class AiPointToPointMove : MonoBehaviour {
	
	private const float minDistance = 2.0f;
	private const float minAngle = 2.0f;
	
	float distanceRotationForDcc;
	float distanceTransForDcc;
	float distanceAltitudeForDcc;
	
	private AiMove aiMove;
	private AiPhysique physiqueAi;
	private Transform aiHeli;

	private Param2Point myParam2Point;
	float tmpSign;

	void Start () {
		aiHeli=GameObject.Find("AI").transform;
		aiMove = (AiMove)gameObject.GetComponent(typeof(AiMove));
		physiqueAi = (AiPhysique)gameObject.GetComponent(typeof(AiPhysique));
		myParam2Point=new Param2Point();

	}
	
	public float go (Vector3 vGoal) {

		myParam2Point.calculParam(aiHeli.position,vGoal,aiHeli.eulerAngles.y);
		
		float tmpAttenuataion=physiqueAi.vitesseX/physiqueAi.ATTENUATION_ROTATION;
		// Stopping distance v²/(2a), written as a·(v/a)²/2. With vitesseX 30 and attenuation 35
		// this gives about 12.9°.
		distanceRotationForDcc=physiqueAi.ATTENUATION_ROTATION*tmpAttenuataion*tmpAttenuataion/2f;
		
		tmpAttenuataion=physiqueAi.vitesseZ/physiqueAi.ATTENUATION_TRANSLATION;
		distanceTransForDcc=physiqueAi.ATTENUATION_TRANSLATION*tmpAttenuataion*tmpAttenuataion/2f;
		
		tmpAttenuataion=physiqueAi.vitesseY/physiqueAi.ATTENUATION_ALTITUDE;
		distanceAltitudeForDcc=physiqueAi.ATTENUATION_ALTITUDE*tmpAttenuataion*tmpAttenuataion/2f;
		
		
		// Turning starts only beyond the stopping distance and at least 2° away. Repeating the
		// same command is avoided by checking the sign of the force.
		if (Mathf.Abs(myParam2Point.angleXZ)>distanceRotationForDcc && Mathf.Abs(myParam2Point.angleXZ)>=minAngle) { 
			tmpSign=Mathf.Sign(myParam2Point.angleXZ); 
			if ((physiqueAi.forceX==0 ) ||  (Mathf.Sign(physiqueAi.forceX)!=tmpSign) ) {
				aiMove.Tourner(tmpSign);
			}
		} else if ((Mathf.Abs(myParam2Point.angleXZ)<=distanceRotationForDcc) && physiqueAi.forceX!=0) {
			aiMove.Tourner(0);
		}



		if ((Mathf.Abs(myParam2Point.distanceY)>distanceAltitudeForDcc) && Mathf.Abs(myParam2Point.distanceY)>=minDistance ) { 
			tmpSign=Mathf.Sign(myParam2Point.distanceY);
			if ((physiqueAi.forceY==0 ) || (Mathf.Sign(physiqueAi.forceY)!=tmpSign)  ) { 
				aiMove.Altitude(tmpSign); 
			}
		} else if ((Mathf.Abs(myParam2Point.distanceY)<=distanceAltitudeForDcc) && physiqueAi.forceY!=0) {
			aiMove.Altitude(0);

		}
		
		
		
		// Forward thrust is only managed while the target lies within 70° of the heading, and it
		// has no minimum-distance threshold.
		if ((Mathf.Abs(myParam2Point.angleXZ)<70) ) {
			if (myParam2Point.distanceXZ>distanceTransForDcc) { 
				if (physiqueAi.forceZ==0 ) { 
					aiMove.Avancer(1f); 
				}
			}
			else if (physiqueAi.forceZ!=0) {
				aiMove.Avancer(0); 
			}
		}

		return myParam2Point.maxDistance();
	}
}
