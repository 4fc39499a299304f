using UnityEngine;

/// <summary>
/// Runs the five-target mission. The beacon points at the nearest uncollected target. The clock
/// runs only in stepInGame, and the star rating comes from the rounded time.
/// </summary>
public class FindPackages : MonoBehaviour {

	private Write myWrite;
	public bool isFinished = false;
	public static int packagesFound = 0;
	
	void  Start (){
		Config.levelTime = "0";
		Config.currentScore = 0;
		isFinished = false;
		packagesFound = 0;
		myWrite = (Write) GameObject.Find("Main Camera").GetComponent(typeof(Write));
		allChildren = GameObject.Find("Mission").GetComponentsInChildren<PackageOne> ();
		myHover = GameObject.Find ("Player").transform;
		manageMission = GameObject.Find ("Missions").GetComponent<ManageMission> ();
		if(Config.currentMISSION.opt1==1)
		{
			myWrite.ecrireTopLeft("Chase away 5 dogs : " + packagesFound.ToString() + " / 5",0,true);
		}
		else
		{
			myWrite.ecrireTopLeft("Find and bring back the 5 sheep : " + packagesFound.ToString() + " / 5",0,true);	
		}
		packagesFound = 0;
	}

	float beaconRefreshTime = 1;
	PackageOne[] allChildren;
	Transform myHover;
	private float mytime;

	void Update () {
		if(Config.Step==Config.stepInGame || Config.Step==Config.stepInGameButNotReady)
		{
			if(!isFinished)
			{
				bool needUpdateBeacon = false;
				// The beacon is retargeted at most once per second. beaconRefreshTime starts at 1, so
				// the first frame retargets at once.
				beaconRefreshTime = beaconRefreshTime + Time.deltaTime;
				if(beaconRefreshTime>=1)
				{
					beaconRefreshTime = 0;
					needUpdateBeacon = true;
				}
				float minDist = 1000;
				float minDistForBeacon = 1000;
				foreach (PackageOne child in allChildren) {
					if(child.isCollected)
						continue;
					float calDist = Vector3.Distance(myHover.position, child.transform.position);
					if(calDist<minDist)
						minDist = calDist;
					if(needUpdateBeacon && !child.isCollected && calDist<minDistForBeacon)
					{
						minDistForBeacon = calDist;
						myWrite.changeBeacon(child.transform);
					}
				}
				// In stepInGameButNotReady the beacon still follows the nearest target, but the clock is frozen.
				if(Config.Step==Config.stepInGameButNotReady)
					return;
				mytime = mytime + Time.deltaTime;
				Config.levelTime = mytime.ToString("F1");
			}
		}
	}

	public AudioSource audioHurt;
	public AudioSource audioOk;
	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;
	public AudioClip succes;
	private ManageMission manageMission;

	public void  OneMore (){
		bool finished = true;
		packagesFound++;
		Config.currentScore = packagesFound;
		myWrite.ecrireTopLeft("Packages : " + packagesFound.ToString(),0,true);
		// Completion is judged from every PackageOne's isCollected flag, not from packagesFound.
		foreach (PackageOne child in allChildren) {
			if(!child.isCollected)
			{
				finished = false;
				break;
			}
		}
		// The isFinished check stops a second completion from replaying the win.
		if(finished && !isFinished)
		{
			audioOk.clip = succes;
			audioOk.Play();
			isFinished = true;
			Config.currentScore2 = -1;
			myWrite.ecrireTopLeft("Good Job!",2,false);
			// Round to one decimal before rating, e.g. 42.36 becomes 42.4, so the shown time and
			// the stars agree. A lower time is better.
			float roundTime = Mathf.Round(mytime*10.0f)/10.0f;
			if(roundTime <= Config.currentMISSION.star3)
				Config.winNbStar = 3;
			else if(roundTime<= Config.currentMISSION.star2)
				Config.winNbStar = 2;
			else 
				Config.winNbStar = 1;
			Config.levelTime = roundTime.ToString("F1");
			// The win fires after a delay. missionEnd drops it if the step has left stepInGame meanwhile.
			Invoke("missionEnd",3.5f);
		}
		else
		{
			audioOk.Play();
		}
	}

	public void  missionFAILED (){
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication = "Left the area";
		manageMission.LostMission ();
	}
	
	private void  missionEnd (){
		if(Config.Step!=Config.stepInGame)
			return;
		manageMission.WinMission();
	}
}
