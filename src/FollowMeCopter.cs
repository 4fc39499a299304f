/*
 * Flies an AI helicopter along a chain of ParcoursInit waypoints and scores how far the player's
 * car falls behind it. Each Update passes the current goal to AiPointToPointMove.go. Within
 * minDistanceOK it moves to one successor, chosen at random when several exist, or at a chain end
 * drops ropes and stops once within a quarter of that radius. The gap is measured in the XZ plane.
 * After a 3 s grace period in stepInGame, exceeding DistanceFailed fails the mission, and the
 * largest gap becomes levelTime and sets the stars in stopScoring. A dummy chopper flies the route
 * without touching score or HUD.
 */
using UnityEngine;

public class FollowMeCopter : MonoBehaviour {

	public  string defaultParcoursString="ParcoursPos1";
	public bool isDummyChopper=false;
	public bool buzzAroundFirstPoint=false;
	
	private ParcoursInit currentPos;

	private AiPointToPointMove myPointToPointMove;
	private AiMove aiMove;
	private   Transform myPlayer { get { return CarCache.cachedCar.transform; } }
	private Vector3 vGoal;
	public  Transform aiHeli;
	public float DistanceFailed=2f;

	private bool _stillFlying = true;
	public bool  stillFlying {
	get {
			return _stillFlying;
		}
	set  {
			_stillFlying =value;
		}
	}

	private bool isFinnished=false;
	private Write myWrite;
	private bool once=false;
	private float waitBeforeScoring=0f;
	private Vector2 v2Player=new Vector2();
	private Vector2 v2Ai=new Vector2();

	public AudioClip heliStop;
	private HeliRotateY rotatePale1;
	private HeliRotateX rotatePale2;
	
	private bool _stillScoring = true;
	public bool  stilLScoring {
	get {
			return _stillScoring;
		}
	set  {
			_stillScoring =value;
		}
	}
	float pale1Velocity=0.0F;
	float pale2Velocity=0.0F;

	private string Msg10="Nobody can outrun you !";
	private string Msg1="Follow the chopper!";

	public float waitBegin=0f;
	private float countBegin;

	private ManageMission manageMission;

	[Header ("Debug (Readonly-ish)")]
	public 	float distance=1000.0f;
	public 	float 	maxDistance=0f;

	void Start () {
		waitBeforeScoring=0f;
		_stillScoring=true;
		stillFlying=true;
		if (!isDummyChopper) {
		Config.levelTime="0";
		Config.currentScore=-1f;}
		distance=1000.0f;
		isFinnished=false;
		maxDistance=0f;
		audio.volume=0.8f;
		once=false;
		currentPos=(ParcoursInit)(GameObject.Find(defaultParcoursString).GetComponent(typeof(ParcoursInit)));
		aiHeli=GameObject.Find("AI").transform;
		myPointToPointMove = (AiPointToPointMove)gameObject.GetComponent(typeof(AiPointToPointMove));
		aiMove = (AiMove)gameObject.GetComponent(typeof(AiMove));
		vGoal=currentPos.transform.position;
		myWrite=(Write)(GameObject.Find("Main Camera").GetComponent(typeof(Write)));
		v2Player=Vector2.zero;
		v2Ai=Vector2.zero;
		
		rotatePale1=(HeliRotateY)(GameObject.Find("ai_pale1").GetComponent(typeof(HeliRotateY)));
		rotatePale2=(HeliRotateX)(GameObject.Find("ai_pale2").GetComponent(typeof(HeliRotateX)));
		if (!isDummyChopper) {
		myWrite.ecrireTopLeft(Msg1,0,true);
		myWrite.changeTextNotFin();}
		manageMission= GameObject.Find("Missions").GetComponent<ManageMission>();
	}
	
	void Update () 
	{
	
		// While in stepInGame, Update returns until waitBegin seconds have passed. countBegin is
		// then clamped equal to waitBegin, so this test stays false afterwards.
		if (waitBegin!=0 && countBegin!=waitBegin && Config.Step==Config.stepInGame ) { countBegin+=Time.deltaTime; if (countBegin>waitBegin) {countBegin=waitBegin;} else {return; } }
	
		if (Config.Step==Config.stepInGameButNotReady) { return; }
		if (Config.Step==Config.stepInGame && !isFinnished) { 
			// The rotor sound starts once, on the first active in-game frame.
			if (!once) { once=true;  aiHeli.audio.Play(); }
			} 
		else {
			if (isFinnished || !stillFlying) {
			// After finishing or stopping, both blades ease toward 20 with a SmoothDamp time of
			// 1.8 s.
			rotatePale1.setSpeedAbs(Mathf.SmoothDamp(rotatePale1.getSpeed(),20f,ref pale1Velocity, 1.8f));
			rotatePale2.setSpeedAbs(Mathf.SmoothDamp(rotatePale2.getSpeed(),20f,ref pale2Velocity, 1.8f));
			}
		
		}
		
	
		
		v2Player.x=myPlayer.position.x;
		v2Player.y=myPlayer.position.z;
		v2Ai.x=aiHeli.position.x;
		v2Ai.y=aiHeli.position.z;
		
		// A gap of 10.7 units floors to 10, which divided by 1.5 gives 6.67.
		distance=Mathf.Floor(Vector2.Distance(v2Player,v2Ai))/1.5f;
		
		if (!isDummyChopper  && _stillScoring) {
			if (waitBeforeScoring<3f) { waitBeforeScoring+=Time.deltaTime; } else {
				
				if (Config.Step==Config.stepInGame) { //do not update if not in GameState
					if (distance > DistanceFailed) {
						missionFailed();
					}
					if(distance > maxDistance ){
						maxDistance=distance;
						Config.levelTime=maxDistance.ToString("F1");
					}
					Config.currentScore=distance;
				}
				
			}
		}
		
		
		float goalDistance=myPointToPointMove.go (vGoal);
		// With buzzAroundFirstPoint set, the first waypoint is never left.
		if (!buzzAroundFirstPoint && goalDistance < currentPos.minDistanceOK) { 
			if (currentPos.nextId.Length>1) { 
				if (currentPos.isLastScoring) { stopScoring(); }
				if (currentPos.dropRopes) { RopeDrop.dropRopes=true; }
				// The integer Range excludes its upper bound, so any successor can be picked.
				int nextIndex=Random.Range(0,currentPos.nextId.Length);
				currentPos=(ParcoursInit)(currentPos.nextId[nextIndex].GetComponent(typeof(ParcoursInit)));
			} else if (currentPos.nextId.Length==1) {
				if (currentPos.isLastScoring) { stopScoring(); }
				if (currentPos.dropRopes) { RopeDrop.dropRopes=true; }
				currentPos=(ParcoursInit)(currentPos.nextId[0].GetComponent(typeof(ParcoursInit)));}
			else { // fin atteinte 
				// At a chain end the goal stays on the same point. The chopper stops only within a
				// quarter of minDistanceOK, while ropes drop as soon as it is within
				// minDistanceOK.
				if (goalDistance<(currentPos.minDistanceOK/4)) { stopTheChopper(); }
				RopeDrop.dropRopes=true;}
			vGoal=currentPos.transform.position; } 

	
	}
	
	/// <summary>
	/// Runs once: it ends scoring, freezes the body and plays heliStop a single time.
	/// </summary>
	public void stopTheChopper() {
		if (!stillFlying) { return; }
		Debug.Log ("Stop called");
		stopScoring();
		stillFlying=false;
		aiMove.AllStop();
		rigidbody.isKinematic=true;
		audio.clip=heliStop;
		audio.volume=0.8f;
		audio.loop=false;
		audio.pitch=1f;
		audio.Play();
	}
	
	/// <summary>
	/// Once finished, Update winds the blades down instead of starting the rotor sound.
	/// </summary>
	public void forceFinish() {
		Debug.Log ("forcefinish "+isFinnished);
		if (isFinnished) { return; }
		stopScoring();
		isFinnished=true;
	}
	
	public void stopScoring() {
		if (!_stillScoring) { return; }
		_stillScoring=false;
		myWrite.ecrireTopLeft(Msg10,0,false);
		float largestGap=maxDistance;
		// With star3 2, star2 4 and a largest gap of 3, the rating is 2 stars.
		if( largestGap <=Config.currentMISSION.star3) {Config.winNbStar=3;}
		else if( largestGap <=Config.currentMISSION.star2) {Config.winNbStar=2;}
		else { Config.winNbStar=1;}
		myWrite.changeTextFin();
		
	}

	private void missionFailed() {
		// The explanation is set before LostMission so it is available when the loss is handled.
		myWrite.hasFailedExplication=true;
		myWrite.failedExplication="You have been outrun...";
		manageMission.LostMission();

	}
}
