/*
 * Drives one AI car along a chain of AIChecks. Each Update hands the current goal and any
 * avoidance steering to AIMoveToPoint, and once within a check's minDistanceOK the car moves on
 * through nextId or stops at the end. Awake finds the mission controller on the "Mission" object,
 * and reaching the end or CarDestroy reports back to it. Update runs only while isProcessing is
 * true.
 */
using UnityEngine;

public class AIMain : MonoBehaviour {
	public bool isStoryVehicle = false;
	public bool generalTraffic = false;
	public bool introTraffic = false;
	public bool avoidOtherRacers = false;
	public bool avoidPlayer = false;

    /// <summary>
    /// getGoal treats 0 as a random child, 2 as a coin toss between that and the nearest child, and
    /// any other value as the child nearest the car's position.
    /// </summary>
    public int modeCourse = 1; // 1: sequence, 2: random
	private Vector3 vGoal;
	public AIChecks firstCheck;
	public AIChecks currentCheck;
	public AIMoveToPoint myAIMove;
	public bool aiMainFinished;
	public bool isGoal;
	public float waitBegin;
	private float countBegin;
	public bool isProcessing = true;
	public int nbTour = -1;
	public bool inOUT;
	public bool canExplose;
	public ParticleEmitter Smoke;
	public Transform balloonExplode;

	[Header("Debug (Readonly)")]
	public NoescapeMain myNoEscape;
	public RadarBoxes myBoxes;
	public RadarMain myRadar;
	public DodgeMain myDodge;
	public FollowCar myFollow;
	public CarControl myCarControl;
	
	public float waitBeginDist = 0;
	public float AnglePlayer;
	/// <summary>
	/// Total seconds the forward speed has been under 1. Only Start resets it, so short stops add
	/// up toward the 4 s limit in Update.
	/// </summary>
	private float countArreter;
	private bool onceKinematic;
	public bool DontHit = false;
	public float Speed;
	public bool WaitPlayerStart = true;

	public float steerAvoidanceMultiplier = 1;

	public bool holdBrakesWhileWaiting=false;
	public bool logMe=false;
	
	public float waitPlayerDistance = 0;
	
	// this flag is true when the player has come within waitPlayerDistance of the ai
	// once it is true we are 'free' to go. (thus not checking dist anymore)
	[Header("Debug (Readonly)")]
	public bool playerHasEnteredStartupZone = false;
	
	public bool inGameDebug=false;

	Transform myPlayer {
		get {
			return CarCache.cachedCar.transform;
		}
	}
	/// <summary>
	/// Story, general and intro traffic skip the lookup. Other cars keep only the controller
	/// matching the mission type, so Update's finish code notifies just that one.
	/// </summary>
	void Awake() {
		myAIMove = (AIMoveToPoint) GetComponent (typeof(AIMoveToPoint));
		inOUT = false;
		onceKinematic = false;
		myCarControl=GetComponent<CarControl>();
		
		if ( logMe ) Debug.Log ("A");
		
		if(!isStoryVehicle && !generalTraffic && !introTraffic) {
			if ( logMe ) Debug.Log ("B");
			
			if(Config.currentMISSION.Type == Config.typeRadarBoxes) {
				if ( logMe ) Debug.Log ("CA");
				
				myBoxes = GameObject.Find("Mission").GetComponent<RadarBoxes>();
			}else if(Config.currentMISSION.Type == Config.typeNoEscape) {
				if ( logMe ) Debug.Log ("C");
				
				myNoEscape = (NoescapeMain) GameObject.Find("Mission").GetComponent(typeof(NoescapeMain));
			}else if(Config.currentMISSION.Type == Config.typeDodge) {
				if ( logMe ) Debug.Log ("D");
				
				myDodge = (DodgeMain) GameObject.Find("Mission").GetComponent(typeof(DodgeMain));
			} else if(Config.currentMISSION.Type == Config.typeRadar) {
				if ( logMe ) Debug.Log ("E");
				
				myRadar = GameObject.Find("Mission").GetComponent<RadarMain>();
			} else if(Config.currentMISSION.Type == Config.typeFollowMe) {
				if ( logMe ) Debug.Log ("F");
				myFollow = GameObject.Find("Mission").GetComponent<FollowCar>();
			}		
		}
	}

    Transform player
    {
        get
        {
            return CarCache.cachedCar.transform;
        }
    }
	public void  OnRestored (){
		Start ();	
	}
	
	public bool waitForPlayerToApproach {
		get {	
			
			if ( waitPlayerDistance == 0 ) {
				return false;
			}
			return true;
		}
	}
	
	public bool playerInStartArea {
		get {
			if ( myPlayer != null ) {
				float distance = Utils.DistanceFast ( transform.position, myPlayer.transform.position );
				
				if ( distance < waitPlayerDistance ) {
					return true;
				}
				return false;
			}
			return false;
		}
	}
	
	/// <summary>
	/// True while waiting is on and the player is not yet strictly closer than waitPlayerDistance.
	/// </summary>
	public bool waitingForPlayerToEnterStartArea {
		get {	
			if ( !waitForPlayerToApproach ) {
				return false;
			}
			
			if ( !playerInStartArea ) {
				return true;
			}
			return false;
		}
	}
	
	public void Start () {
		// The first goal is chosen relative to the car's own position, so in nearest mode it is
		// the child of firstCheck closest to the car.
		currentCheck = firstCheck;

		vGoal = currentCheck.getGoal(modeCourse, transform.position);
	
		aiMainFinished = false;
		isGoal = false;
		isProcessing = true;
		countArreter = 0;


		// add me to the avoidance list
		if(RaceCheckpoint.currentRaceCheckpoint != null) {
			RaceCheckpoint.currentRaceCheckpoint.avoidables.Add(this);
			Debug.Log("Adding avoidable: "+gameObject);
		}
	}
	
	void Update () {
		if(!isProcessing) {
			return;
		}
	
		// Mission cars with WaitPlayerStart only drive during stepInGame, stepFin, stepFinFailed and
		// stepWinMission.
		if(!isStoryVehicle && !introTraffic && Config.Step != Config.stepInGame && Config.Step != Config.stepFin && Config.Step != Config.stepFinFailed && Config.Step != Config.stepWinMission && WaitPlayerStart) {
			return;
		}
		
		if ( inGameDebug) {
			Debug.Log ( "wait? " + waitingForPlayerToEnterStartArea + " is? " + playerInStartArea );
			
			
			Debug.Log ( "dist? " + Utils.DistanceFast ( transform.position , myPlayer.transform.position ) );
			
		}
		
		// Once the player gets within range, the flag below latches, so the car keeps driving even
		// if the player moves away again.
		if ( waitingForPlayerToEnterStartArea && !playerInStartArea && !playerHasEnteredStartupZone ) {
			if ( holdBrakesWhileWaiting ) {
				
				myCarControl.brakeInput = 1;
				myCarControl.motorInput = 0;
				myCarControl.handbrakeInput = 1;
				
			}
			return;
		}
		
		playerHasEnteredStartupZone = true;
		
		// Only the first kinematic state seen after the gates is released. If the body is not
		// kinematic here, the check repeats next frame.
		if ( !onceKinematic ) {
			if ( rigidbody.isKinematic ) {
				onceKinematic = true;
				
				rigidbody.isKinematic = false;
			}
		}
		
		// countBegin is clamped to exactly waitBegin, which makes this test false from then on.
		// With waitBegin 3, the car holds for about 3 s of stepInGame and then never waits again.
		if(waitBegin != 0 && countBegin != waitBegin && Config.Step == Config.stepInGame) {
			countBegin += Time.deltaTime;
			
			if(countBegin > waitBegin) {
				countBegin = waitBegin;
			}else {
				return;
			}
		}

		// XZ angle between the player's heading and the line from player to car: 0 when the car is
		// straight ahead, 180 when directly behind. ControlAI uses it above 120.
		if(waitBeginDist > 0) {
			AnglePlayer = Vector2.Angle(new Vector2(myPlayer.forward.x, myPlayer.forward.z) , new Vector2(transform.position.x - myPlayer.transform.position.x, transform.position.z - myPlayer.transform.position.z));
		}

		float steerInput = 0;

		// AI AVOID PLAYER
		if(generalTraffic || avoidPlayer) {
			if(player != null) {
				// A squared distance under 100 means within 10 units. With the player at local x =
				// 3, steering is -7.2 times the multiplier, the opposite sign to the player's
				// side.
				float d = (transform.position - player.transform.position).sqrMagnitude;
				if(d < 100) {
					Vector3 otherPos = transform.InverseTransformPoint(player.transform.position);

					if(Mathf.Abs(otherPos.x) < 10) {
						steerInput = Mathf.Sign(otherPos.x) * -7.2000003f * steerAvoidanceMultiplier;
					}
				}
			}
		}

		// AI AVOID RIVALS
		if(avoidOtherRacers) {
			if(RaceCheckpoint.currentRaceCheckpoint != null && RaceCheckpoint.currentRaceCheckpoint.AIcars != null && RaceCheckpoint.currentRaceCheckpoint.AIcars.Length > 0) {
				// Same test against every other listed car, with a weaker -0.4 factor. Each match
				// overwrites steerInput, so the last close car in the list decides, replacing any
				// player avoidance.
				foreach(AIMain am in RaceCheckpoint.currentRaceCheckpoint.avoidables) {
					if(am != this) {
						float d = (transform.position - am.transform.position).sqrMagnitude;
						if(d < 100) {
							Vector3 otherPos = transform.InverseTransformPoint(am.transform.position);

							if(Mathf.Abs(otherPos.x) < 10) {
								steerInput = Mathf.Sign(otherPos.x) * -0.4f * steerAvoidanceMultiplier;
							}
						}
					}
				}
			}
		}

		float dist = myAIMove.go(vGoal, steerInput);

		// Forward component of velocity, so reversing counts as below 1 and feeds the stall timer.
		Speed = Vector3.Dot(rigidbody.velocity, transform.forward);

		if(Speed < 1f) {
			countArreter += Time.deltaTime;
			if(countArreter > 4) {
				// CarDestroy clears isProcessing, so this fires once.
				CarDestroy();
			}
		}

		if(introTraffic) {
			vGoal = currentCheck.getGoal(modeCourse, transform.position);
		}

		if(dist < currentCheck.minDistanceOK) {
			bool islast = (currentCheck.nextId == null);
			// A non-last check counts as a mission end when the next check has defaultNoMissionEnd
			// off.
			bool isnomissionend = !islast && !currentCheck.nextId.defaultNoMissionEnd;

			if(islast) {
				myAIMove.Stop();
				isProcessing = false;
				if(logMe) {
					Debug.Log("hit end");
				}
			}
			
			// aiMainFinished limits the controller calls below to a single time.
			if(!aiMainFinished) {
				if ( logMe ) Debug.Log ( "not finished" );
			
			    if (islast || isnomissionend) {
					if ( logMe ) Debug.Log ( "calling finished " + myRadar + " ns = " + myNoEscape );
					
					aiMainFinished = true;
	
		            if (myNoEscape != null)
		            {
		                myNoEscape.finishOK();
		            }

                    if (myRadar != null)
                    {
                        myRadar.MissionFailed();
                    }

                    if (myBoxes != null) {
						myBoxes.updateWinCondition();
					}
				}
			}

			// After the last check, currentCheck stays. Otherwise the next goal is chosen from the
			// car's current position.
			if(isProcessing && !islast) {
				currentCheck = currentCheck.nextId;
				vGoal = currentCheck.getGoal(modeCourse, transform.position);
			}
		}
	}

	/// <summary>
	/// Leaves isProcessing set, so Update keeps running.
	/// </summary>
	public void ForceFinnish() {
		aiMainFinished = true;
		myAIMove.Stop();
	}

	/// <summary>
	/// nbTour starts at -1 and is tested before the increment: with opt1 = 3, the fourth call is
	/// the first to set isGoal.
	/// </summary>
	public void passGoal() {
		if(nbTour >= Config.currentMISSION.opt1 - 1f)
			isGoal = true;
		
		nbTour++;
	}
	
	/// <summary>
	/// Only during stepInGame or stepInGameButNotReady and before finish. Layer 4 always knocks the
	/// car out; layer 11 does so only with canExplose set.
	/// </summary>
	void OnTriggerEnter (Collider check) {
		if(Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
			return;

		if(aiMainFinished)
			return;

		if(check.gameObject.layer == 4 || (check.gameObject.layer == 11 && canExplose)) {
			CarDestroy();
		}
	}

	/// <summary>
	/// Only mission cars react. Layer 8 contacts go to the dodge or follow controller by mission
	/// type, and layer 11 knocks the car out when canExplose is set and the relative speed exceeds
	/// 2.
	/// </summary>
	void OnCollisionEnter (Collision check) {
		if(isStoryVehicle || generalTraffic || introTraffic)
			return;

		if(Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
			return;

		if(aiMainFinished)
			return;

		if(Config.currentMISSION.Type == Config.typeDodge && check.gameObject.layer == 8) {
			if(myDodge != null)
				myDodge.CollisionAi(this);
		}else if(Config.currentMISSION.Type == Config.typeFollowMe && DontHit && check.gameObject.layer == 8) {
			if(myFollow != null) {
				myFollow.CollisionAi();
			}
		}else if(canExplose && check.gameObject.layer == 11) {
			if(check.relativeVelocity.magnitude > 2)
				CarDestroy();
		}
	}

	/// <summary>
	/// With a DistanceObjectBase, the car is put back through restorePosition and only isProcessing
	/// is cleared. Otherwise it is marked finished and out, NoEscape is told, smoke shows and
	/// balloonExplode spawns 2 units up.
	/// </summary>
	public void CarDestroy() {
		isProcessing = false;
	
		DistanceObjectBase db = GetComponent<DistanceObjectBase>();
		
		if ( db != null ) {
			db.restorePosition();
		}else {
			aiMainFinished = true;
			inOUT = true;
	
			if(myNoEscape != null) {
				myNoEscape.isOUT(true);
			}
	
			if(Smoke) {
				Smoke.emit = true;
			}
	
			if(balloonExplode) {
				Instantiate(balloonExplode,transform.position + Vector3.up * 2, transform.rotation);
			}
	
			myAIMove.Stop();
		}
	}

	/// <summary>
	/// Unlike CarDestroy, this leaves isProcessing and inOUT unchanged.
	/// </summary>
	public void PlayerHitAI() {
		aiMainFinished = true;
		
		if(Smoke) {
			Smoke.emit = true;
		}

		myAIMove.Stop();
	}
}
