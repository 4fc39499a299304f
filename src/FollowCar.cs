/*
 * Fails the mission when the player's car falls too far behind the target car or hits it, and wins
 * it a short delay after the target's AIMain reports it has finished. Each frame in stepInGame it
 * measures the ground-plane gap, keeps the largest gap seen, and publishes either that gap or
 * boxCount as the score. Stars come from the largest gap compared with star3 and star2, or, when
 * opt3 is 3, from boxCount compared with opt2 and opt1.
 */
using UnityEngine;

public class FollowCar : MonoBehaviour {

	public Transform aiCar;
	private AIMain aimainCar;
	private float distance = 1000;
	public float DistanceFailed = 2;
	
	private float maxDistance;
	
	private Write myWrite;

	void Start () {
		onceFinish = false;
		Config.levelTime = "0";
		Config.currentScore = -1;
		distance = 1000;
		maxDistance = 0;
		aimainCar = (AIMain)aiCar.GetComponent(typeof(AIMain));
		myWrite = (Write) GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myWrite.changeTextNotFin();
		manageMission = GameObject.Find ("Missions").GetComponent<ManageMission> ();
		v2Player = Vector2.zero;
		v2Car = Vector2.zero;
		// opt3 values 1, 2 and 3 pick the second, third and fourth message; any other value keeps
		// the default message.
		if(Config.currentMISSION.opt3 == 1)
			Msg1 = Msg2;
		if(Config.currentMISSION.opt3 == 2)
			Msg1 = Msg3;
		if(Config.currentMISSION.opt3 == 3)
			Msg1 = Msg4;
		myWrite.ecrireTopLeft(Msg1,0,true);
		boxCount = 0;
	}

	private string Msg1 = "Folllow the target!";
	private string Msg2 = "Tail the target vehicle! Don't hit it!";
	private string Msg3 = "Tail the car! Not too close, not too far";
	private string Msg4 = "Follow the truck, don't hit it!";
	public static int boxCount = 0;
	public float waitBegin;
	private float countBegin;
	private ManageMission manageMission;
	private Transform myCar { get { return CarCache.cachedCar.transform; } }
	private bool pushedInitialBoxValue = false;
	private bool hitTruck = false;
	private Vector2 v2Player,v2Car;
	private bool onceFinish = false;
	void Update () {
		// Waits waitBegin seconds in stepInGame before any check. Clamping countBegin to exactly
		// waitBegin makes this block stop running.
		if(waitBegin!=0 && countBegin!=waitBegin && Config.Step==Config.stepInGame)
		{
			countBegin = countBegin + Time.deltaTime;
			if(countBegin>waitBegin)
				countBegin = waitBegin;
			else
				return;
		}

		if(Config.Step!=Config.stepInGame)
			return;
		
		v2Player.x = myCar.position.x;
		v2Player.y = myCar.position.z;
		v2Car.x = aiCar.position.x;
		v2Car.y= aiCar.position.z;
		// Only x and z are used, so height differences are ignored. The gap is floored before
		// scaling: a 4.9 unit gap gives 4 / 1.5 = 2.67, which exceeds the default DistanceFailed
		// of 2, while 3.2 gives 2.0 and passes.
		distance =  Mathf.Floor(Vector2.Distance(v2Player,v2Car)) / 1.5f;
		
		if(distance>DistanceFailed)
		{
			missionFailed("You have been outrun...");
			return;
		}
		// onceFinish makes sure the delayed win is scheduled only once, and it also stops
		// CollisionAi from failing the mission after the target has finished.
		if(aimainCar.aiMainFinished && !onceFinish)
		{
			Debug.Log("aiMainFinished = true");
			onceFinish = true;
			Invoke("missionOK",0.8f);
			return;
		}
		if(distance>maxDistance)
			maxDistance = distance;
		if(Config.currentMISSION != null && Config.currentMISSION.opt3 == 3)
		{
			Config.currentScore = boxCount;
			Config.levelTime = boxCount.ToString();
		}
		else
		{
			Config.currentScore = maxDistance;
			Config.levelTime = distance.ToString("F1");
		}
	}

	private void  missionFailed (string msg){
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication = msg;
		manageMission.LostMission ();
	}

	public void UpdateBoxCount(int inValue)
	{
		boxCount = inValue;
		if(Config.currentMISSION != null && Config.currentMISSION.opt3 == 3)
		{
			Config.currentScore = boxCount;
			Config.levelTime = boxCount.ToString();
		}
	}
	
	private void  missionOK (){
		// The step may have changed during the 0.8 second delay, for example after a loss, and in
		// that case no win is recorded.
		if(Config.Step!=Config.stepInGame)
			return;
		if(Config.currentMISSION.opt3 == 3)
		{
			// opt2 is the three-star box threshold and opt1 the two-star one; any lower count
			// still earns one star.
			if(boxCount>=Config.currentMISSION.opt2)
				Config.winNbStar = 3;
			else if(boxCount>=Config.currentMISSION.opt1)
				Config.winNbStar = 2;
			else
				Config.winNbStar = 1;
			Config.levelTime = Config.currentScore.ToString();
			myWrite.changeTextFin();
		}
		else
		{
			float largestGap = maxDistance;
			if(largestGap<=Config.currentMISSION.star3)
				Config.winNbStar = 3;
			else if(largestGap<= Config.currentMISSION.star2)
				Config.winNbStar = 2;
			else 
				Config.winNbStar = 1;
			Config.levelTime = largestGap.ToString("F1");
			myWrite.changeTextFin();
		}
		manageMission.WinMission();
	}

	public void CollisionAi()
	{
		if(onceFinish)
			return;
		aimainCar.PlayerHitAI();
		audio.Play();
		missionFailed("You have hit the target...");
	}
}
