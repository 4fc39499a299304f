/*
 * Moves an AI-controlled body by turning per-axis forces into speeds that are capped and decay
 * toward zero, then applying them as rigidbody velocity, yawing the transform and tilting a
 * separate visual model. setForce stores an input scaled by an acceleration constant.
 * FixedUpdateMe turns forward (Z) and strafe (XZ) speeds into world X/Z from the current yaw.
 * UpdateMe applies yaw, or a scripted half-turn, plus the model tilt. Neither is a Unity message,
 * so another component must call them each physics step and frame. Start rescales the public
 * limits once, so set them before it runs.
 */
using UnityEngine;

public class AiPhysique : MonoBehaviour {
	private   Rigidbody thisRigidbody;
	private   Transform thisTransform;

	public float forceX;
	public float forceY;
	public float forceZ;
	public float forceXZ;
	
	public float vitesseX;
	public float vitesseY;
	public float vitesseZ;
	public float vitesseXZ;

	public float ratioSpeed=1;

	public float MAXPSEED_ALTITUDE=7.7f;
	public float MAXPSEED_ROTATION=49;
	public float MAXPSEED_TRANSLATION=8.8f;
	public float MAXPSEED_STRAFE=7.2f;
	
	public float ATTENUATION_TRANSLATION=6.25f;
	public float ATTENUATION_ALTITUDE=5.8f;
	public float ATTENUATION_ROTATION=35;
	public float ATTENUATION_ROTATION0=20;

	public float ACCELERATION_TRANSLATION=25;
	public float ACCELERATION_ALTITUDE=15;
	public float ACCELERATION_ROTATION=139;



	public float  MAX_ROTATION_Z=14;
	public float  MAX_ROTATION_Y=13;
	public float  MAX_ACCROTATION_HELIZ=20;
	public float  MAX_ACCROTATION_HELIY=15;

	private Vector3 moveVel=new Vector3();
	private Transform modelHeli;

	private float delatTime;
	

	void Start () {
	
		thisRigidbody=rigidbody;
		thisTransform=transform;
		// An object named "AIModele" must exist when Start runs, because its transform is read
		// straight away.
		modelHeli=GameObject.Find("AIModele").transform;

		// The translation cap gets an extra 2% before the ratioSpeed scaling: 8.8 becomes 8.976,
		// then is multiplied by ratioSpeed.
		MAXPSEED_TRANSLATION*=1.02f;
		MAXPSEED_ALTITUDE*=ratioSpeed;
		MAXPSEED_ROTATION*=ratioSpeed;
		MAXPSEED_TRANSLATION*=ratioSpeed;
		MAXPSEED_STRAFE*=ratioSpeed;

		// The accelerations are reduced once, so setForce works with 10.5, 125.1 and 22.5 rather
		// than the inspector values 15, 139 and 25.
		ACCELERATION_ALTITUDE=ACCELERATION_ALTITUDE*0.7f;
		ACCELERATION_ROTATION=ACCELERATION_ROTATION*0.9f;
		ACCELERATION_TRANSLATION=ACCELERATION_TRANSLATION*0.9f;

	

	}
	
	public void FixedUpdateMe () {

		delatTime=Time.fixedDeltaTime;

		// Vitesse en Y
		moveVel.x=0f;
		moveVel.y=0f;
		moveVel.z=0f;

		// Each step adds force times dt, clamps to the cap, then subtracts the decay. With forceY
		// 10.5 and dt 0.02, the step adds 0.21 and removes 0.116, a net gain of 0.094.
		vitesseY += forceY*delatTime;
		if (vitesseY > MAXPSEED_ALTITUDE) { vitesseY = MAXPSEED_ALTITUDE; };
		if (vitesseY < -MAXPSEED_ALTITUDE) { vitesseY= -MAXPSEED_ALTITUDE;};
		if (vitesseY != 0) {vitesseY=attenuation(vitesseY,ATTENUATION_ALTITUDE*delatTime);}
		moveVel.y=vitesseY;
		
		
		
		
		// Vitesse en Z
		vitesseZ += forceZ*delatTime;
		if (vitesseZ > MAXPSEED_TRANSLATION) { vitesseZ = MAXPSEED_TRANSLATION; };
		if (vitesseZ < -MAXPSEED_TRANSLATION) { vitesseZ= -MAXPSEED_TRANSLATION;};
		if (vitesseZ != 0) {vitesseZ=attenuation(vitesseZ,ATTENUATION_TRANSLATION*delatTime);}


		// Forward speed is projected onto the current heading. At yaw 90°, sin is 1 and cos is 0,
		// so all of it goes along +X.
		moveVel.x=vitesseZ*Mathf.Sin(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		moveVel.z=vitesseZ*Mathf.Cos(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		
		// Vitesse en XZ
		vitesseXZ += forceXZ*delatTime;
		if (vitesseXZ > MAXPSEED_STRAFE) { vitesseXZ = MAXPSEED_STRAFE; };
		if (vitesseXZ < -MAXPSEED_STRAFE) { vitesseXZ= -MAXPSEED_STRAFE;};
		if (vitesseXZ != 0) {vitesseXZ=attenuation(vitesseXZ,ATTENUATION_TRANSLATION*delatTime);}

		
		
		// Strafe is perpendicular to the heading. At yaw 0 it goes along +X, and at yaw 90° along
		// −Z.
		moveVel.x+=vitesseXZ*Mathf.Cos(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		moveVel.z+=-vitesseXZ*Mathf.Sin(thisTransform.eulerAngles.y*Mathf.Deg2Rad);



	
		// Speeds keep integrating while the body is kinematic; only the velocity write is skipped.
		if (!thisRigidbody.isKinematic) {
			thisRigidbody.velocity=moveVel;
		}
		
	}

	public void UpdateMe() {


		if (makeDemiTour==0) {
			vitesseX += forceX*Time.deltaTime;
			if (vitesseX > MAXPSEED_ROTATION) { vitesseX = MAXPSEED_ROTATION; };
			if (vitesseX < -MAXPSEED_ROTATION) { vitesseX= -MAXPSEED_ROTATION;};
			if (vitesseX != 0) {vitesseX=attenuation(vitesseX,ATTENUATION_ROTATION*Time.deltaTime);}
			
			thisTransform.Rotate(new Vector3(0,Time.deltaTime*vitesseX,0));
		}
		else {
			// deltaRot works out to 90·(1−cos c)·sens. The transform is rotated only by the change
			// since the previous frame, so the total turn follows that curve. At c=90 the total is
			// 90°, and at c=165 it is about 177°, reached after about 1.45 s at 114°/s.
			if (demiTourOnce==0) { demiTourOnce=1; lastposition=0f; }
			demiTourCount+=114f*Time.deltaTime; // Demi tour 
			float deltaRot=90f*((Mathf.Cos(demiTourCount*Mathf.Deg2Rad-Mathf.PI )+1))*makeDemiTour;
			// At the end, a yaw speed of 30·sens keeps the turn going while attenuation bleeds it
			// off. After 100°, the pitch goal returns to 0 so the model levels out.
			if (demiTourCount>=165f) { forceX=0f; vitesseX=30*makeDemiTour; makeDemiTour=0;}
			else if (demiTourCount>100f) {goalRotHeliY=0f; }
			thisTransform.Rotate(new Vector3(0,deltaRot-lastposition,0));
			lastposition=deltaRot;


		}


		// rotHeliZ goes into the model's x Euler angle and the negated rotHeliY into z. The y
		// angle is kept.
		Vector3 tmpAngle=modelHeli.eulerAngles;
		tmpAngle.x=rotateHeliZ(Time.deltaTime);
		tmpAngle.z=-rotateHeliY(Time.deltaTime);
		
		modelHeli.eulerAngles=tmpAngle;

	
	}

	/// <summary>
	/// Eases toward the goal by 1.5× the remaining gap per second, capped at MAX_ACCROTATION_HELIZ
	/// per second. A gap of 14 at dt 0.02 gives 0.42, which is capped to 0.4. It only moves while
	/// inside ±MAX_ROTATION_Z.
	/// </summary>
	private float  rotateHeliZ(float delatTime)
	{
		float deltaAngle=Mathf.Abs(goalRotHeliZ-rotHeliZ);
		float maxStep=MAX_ACCROTATION_HELIZ*delatTime;
		float step=deltaAngle*delatTime*1.5f;
		if (step>maxStep) {step=maxStep;}
		if ((rotHeliZ < goalRotHeliZ) && (rotHeliZ<MAX_ROTATION_Z)) { rotHeliZ+=step; }
		else if ((rotHeliZ>goalRotHeliZ) && (rotHeliZ>-MAX_ROTATION_Z)) { rotHeliZ-=step; }
		return rotHeliZ;
	}

	private float rotateHeliY(float delatTime)
	{

		float deltaAngle=Mathf.Abs(goalRotHeliY-rotHeliY);
		float maxStep=MAX_ACCROTATION_HELIY*delatTime;
		float step=deltaAngle*delatTime*1.5f;
		if (step>maxStep) {step=maxStep;}

		if ((rotHeliY < goalRotHeliY) && (rotHeliY<MAX_ROTATION_Y)) { rotHeliY+=step; }
		else if ((rotHeliY>goalRotHeliY) && (rotHeliY>-MAX_ROTATION_Y)) { rotHeliY-=step; }
		return rotHeliY;
	}

	
	/// <summary>
	/// Moves speed toward zero by the given amount and snaps to 0 instead of crossing sign. For
	/// example, 0.1 with an amount of 0.116 returns 0.
	/// </summary>
	private float attenuation(float vitesse,float attenuation) {
		if (vitesse>0) {
			float retour=vitesse-attenuation;
			if (retour<=0) {return 0;}
			else { return retour;}
		}
		else {
			float retour=vitesse+attenuation;
			if (retour>=0) {return 0;}
			else { return retour;}
		}
	}
	
	
	
	/// <summary>
	/// Axis codes: 1 is yaw, 2 is altitude, 3 is forward, 4 is strafe. Any other code is ignored.
	/// </summary>
	public void setForce(int xyz,float force) {
		if (xyz==2) {
			forceY=force*ACCELERATION_ALTITUDE;
		}
		if (xyz==1) {
			forceX=force*ACCELERATION_ROTATION;
		}
		if (xyz==3) {
			forceZ=force*ACCELERATION_TRANSLATION;
		}
		if (xyz==4) {
			forceXZ=force*ACCELERATION_TRANSLATION;
		}
	}
	
	
	public void setGoalRotZ(float tmproll) {
		// An input of 1 gives 25, which is clamped to MAX_ROTATION_Z (14).
		goalRotHeliZ=tmproll*25f;
		if (goalRotHeliZ>MAX_ROTATION_Z) {
			goalRotHeliZ=MAX_ROTATION_Z;
		}
		else if (goalRotHeliZ<-MAX_ROTATION_Z) {
			goalRotHeliZ=-MAX_ROTATION_Z;
		}
	}
	
	
	public void setGoalRotY(float pitch) {
		// During a half-turn, pitch input is ignored so the half-turn's goal stays, though it is
		// still clamped here.
		if (makeDemiTour==0) {
			goalRotHeliY=pitch*19f;
		}
		if (goalRotHeliY>MAX_ROTATION_Y) {
			goalRotHeliY=MAX_ROTATION_Y;
		}
		else if (goalRotHeliY<-MAX_ROTATION_Y) {
			goalRotHeliY=-MAX_ROTATION_Y;
		}
	}
	
	public void fctMakeDemiTour(int sens) {
		// A new half-turn is ignored while one is running. The sign of sens sets the direction.
		if (makeDemiTour==0) {
			makeDemiTour=sens;
			goalRotHeliY=30*makeDemiTour;
			demiTourCount=0f;
			demiTourOnce=0;
		}
	}
	
	
	
	/// <summary>
	/// Nonzero while a half-turn runs, and holds its direction.
	/// </summary>
	int makeDemiTour=0;
	float rotHeliZ=0f;
	float rotHeliY=0f;
	float goalRotHeliZ=0f;
	float goalRotHeliY=0f;
	float demiTourCount=0;
	int demiTourOnce=0;
	float lastposition=0f;
	




	
}
