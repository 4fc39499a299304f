/*
 * Controls one animal that wakes once when the player comes within ActiveDist. It then walks or
 * runs forward, turns in a circle or a zigzag, and dies when hit by a layer-8 object. FixedUpdate
 * also shows its skinned mesh only within 240 units of the player, whatever the game step. On the
 * first hit it calls TouchObject on the SanglierMain found on "Mission" and plays its death
 * animation.
 */
using UnityEngine;

public class SanglierOne : MonoBehaviour {
	public int ID;
	private Animation myAnim;
	private Rigidbody thisRigidbody;
	private Transform thisTransform;
	public float ActiveDist = 100f;
	public bool typeMoveSlow;
	public bool typeMoveFast;
	public bool typeTurnCircle;
	public bool typeTurnZigZag;
	public float distMove = 20f;
	public float maxSpeed = 1f;
	public float accMove = 1f;
	public float accRot = 0.1f;
	public float aRot = 0.1f;
	private bool isActivate;
	private bool isOnceActivate;
	private Transform player;
	private float vitesseXZ;
	private float distTotal;
	private bool isDead;
	private SanglierMain myMission;

	private bool meshActive = false;
	private float distActiveMesh = 240f;
	private SkinnedMeshRenderer myRenderer;

	void Awake(){		
		myMission = (SanglierMain)GameObject.Find("Mission").GetComponent(typeof(SanglierMain));
		player = GameObject.Find("Player").transform;
		myAnim = animation;
		// Uses ID as a start offset into the idle clip, so animals with different IDs idle out of
		// step.
		animation["idle1"].time = ID; //au pif entre 0 et 6             
		myAnim.Play("idle1");
		isActivate = false;
		isOnceActivate = false;
		thisRigidbody = rigidbody;
		thisTransform = transform;
		distTotal = 0f;
		myRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		myRenderer.enabled = false;
		meshActive = false;
}
	void FixedUpdate () {
		float dist =Utils.DistanceFast(thisTransform.position, player.position);

		// The mesh is toggled only on a change of state; at exactly 240 units neither branch runs.
		if (dist < distActiveMesh && !meshActive)
		{
			meshActive = true;
			myRenderer.enabled = true;
		}
		else if (dist > distActiveMesh && meshActive)
		{
			meshActive = false;
			myRenderer.enabled = false;
		}

		if (Config.Step != Config.stepInGame) return;
		// isOnceActivate limits activation to one time; once distMove is covered, the animal stays
		// idle.
		if (dist < ActiveDist && !isOnceActivate) {
			isActivate = true;
			isOnceActivate = true;
			if (typeMoveSlow)
				myAnim.CrossFade("walk");
			else if (typeMoveFast)		
				myAnim.CrossFade("run");
		}

	if (isActivate) {
			if (typeMoveSlow || typeMoveFast){
				// Speed grows by accMove per physics step up to maxSpeed and is applied as
				// distance per step along local forward. Example: with accMove = 1, maxSpeed = 1
				// and distMove = 20, the animal moves 1 unit per step and stops when distTotal
				// passes 20, after 21 steps.
				vitesseXZ = vitesseXZ + accMove;
				vitesseXZ = Mathf.Clamp(vitesseXZ, -maxSpeed,maxSpeed);
				thisRigidbody.MovePosition(thisTransform.position + thisTransform.TransformDirection(new Vector3(0,0,vitesseXZ)));
				distTotal = distTotal + vitesseXZ;
				if(distTotal > distMove)
				{
					isActivate = false;
					myAnim.CrossFade("idle1");
				}
			}
	
		// Turning runs only while the animal is active. A circle turns by accRot degrees per step;
		// a zigzag turns by a sine of time scaled by aRot.
		if (typeTurnCircle){
		Vector3 rota = thisTransform.eulerAngles;
		rota.y = rota.y + accRot;
		thisRigidbody.MoveRotation(Quaternion.Euler(rota));
		}

		else if (typeTurnZigZag){
			Vector3 rota = thisTransform.eulerAngles;
			rota.y = rota.y + Mathf.Sin(Time.time * accRot) * aRot;
			thisRigidbody.MoveRotation(Quaternion.Euler(rota));
		}

	}
}

	void Death()
	{
		isDead = true;
		isActivate = false;
		animation["death"].speed = 2f;
		myAnim.CrossFade("death");
	}

    void OnCollisionEnter(Collision check)
    {
        // isDead keeps the mission from counting the same animal twice.
        if (Config.Step != Config.stepInGame || isDead) return;

        if (check.gameObject.layer == 8 && !isDead)
        {
            myMission.TouchObject();
            Death();
        }
    }
}
