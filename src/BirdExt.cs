/*
 * Runs a herding mission over the WolfOne children of "Mission": each OneMore call counts one
 * animal out, and the last one triggers the star rating and a delayed win through ManageMission.
 * Config.currentMISSION.opt1 equal to 1 selects dog text and time scoring; other values select
 * sheep text and scoring by hurts, and 2 also randomizes the bark clip. In both in-game steps,
 * Update finds the nearest remaining animal to the car, moves the HUD beacon once per second,
 * calls GoNextCheck within 10 units or Attack within 25, and stores distance/1.8 in currentScore2.
 * TouchObject counts hurts in Config.currentScore during stepInGame.
 */
using UnityEngine;


public class BirdExt : MonoBehaviour {
	private Write myWrite;
	
	private Transform myHover { get { return CarCache.cachedCar.transform; } }
	
	public bool isFinished=false;
	private float mytime=0;
	private int nbWolfFind=0;
	private float refreshDist=1f;
	
	private WolfOne[] allChildren;
	
	public AudioSource audioHurt;
	public AudioSource audioOk;
	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;
	public AudioClip succes;
	
	private ManageMission manageMission;
	
	// Use this for initialization
	void Start () {
		Config.levelTime="0";
		Config.currentScore=0;
		Config.currentScore2=0;
		isFinished=false;
		nbWolfFind=0;
		myWrite=(Write)(GameObject.Find("Main Camera").GetComponent(typeof(Write)));



		// The animal list is captured once. Animals added later are never tracked.
		allChildren = GameObject.Find("Mission").GetComponentsInChildren<WolfOne>();


		manageMission= GameObject.Find("Missions").GetComponent<ManageMission>();

		if (Config.currentMISSION.opt1==1f) {
		myWrite.ecrireTopLeft("Chase away 5 dogs : "+nbWolfFind.ToString()+" / 5",0,true);}
		else {
			myWrite.ecrireTopLeft("Find and bring back the 5 sheep : "+nbWolfFind.ToString()+" / 5",0,true);
		}

		Invoke("PlayWolf",2f);

	}
	
		void PlayWolf() {

			if (Config.Step==Config.stepInGame || Config.Step==Config.stepInGameButNotReady) {
				if (!isFinished) {

					if (Config.currentMISSION.opt1==2f) {
						int clipIndex=Utils.nbRandom(3);
						// Index 0 and 1 pick clip1 and clip2; any other value picks clip3. In
						// other modes, the source's existing clip plays.
						if (clipIndex==0) { audio.clip=clip1; }
						else if (clipIndex==1) { audio.clip=clip2; }
						else { audio.clip=clip3; }
					}
					audio.Play();
				 	// Reschedules itself every 7 or more seconds until the mission ends or leaves
				 	// stepInGame and stepInGameButNotReady.
				 	Invoke ("PlayWolf",(7+Utils.nbRandom(5)));
				}
			}
	}

	// Update is called once per frame
	void Update () {


		if (Config.Step==Config.stepInGame || Config.Step==Config.stepInGameButNotReady) {
			if (!isFinished) {

				bool retargetBeacon= false;
				// refreshDist starts at 1, so the beacon is retargeted on the first frame.
				refreshDist+=Time.deltaTime;
				if (refreshDist>=1) {refreshDist=0; retargetBeacon=true;}

				float disToCar=1000f;
				float disTowolf=1000f;
				// Calcul de la distance au wolf le plus proche
				foreach (WolfOne child in allChildren)			{
					// Animals that are out or almost out are ignored for distance, beacon and
					// behaviour.
					if (child.isOut || child.isAlmostOut) {continue;}
					float distance=Vector3.Distance(myHover.position, child.transform.position);
					
					if  ( distance< disToCar) { disToCar=distance; }

					// The beacon moves to each closer animal in turn, so it ends on the nearest.
					if (retargetBeacon && !child.isAlmostOut && distance<disTowolf) { disTowolf=distance;  myWrite.changeBeacon(child.transform); }

					if (distance<10) // goto next waypoint
					{ child.GoNextCheck(); }
					else if (distance<25) // attaque
					{ child.Attack();}
				}
				// With no animals left in range, disToCar stays 1000, giving about 555.6.
				Config.currentScore2=disToCar/1.8f;

				// In stepInGameButNotReady distances still update, but the timer does not run.
				if (Config.Step==Config.stepInGameButNotReady) {
					return;
				}

				mytime+=Time.deltaTime;
				Config.levelTime=mytime.ToString("F1");
			}

		}
		
			
		
		
		
	}
	

	public void TouchObject() {
		if  (Config.Step==Config.stepInGame && !isFinished)
		{
			if (Config.currentMISSION.opt1	 ==1.0f){
			myWrite.ecrireTopLeft("You hurt a dog!",1,true);
			} else {
				myWrite.ecrireTopLeft("You have hurt a sheep !",1,true);
				
			}
			audioHurt.Play();
			Config.currentScore++;
		}
	}
	
	
	/// <summary>
	/// The win test uses only isOut, so almost-out animals still block it.
	/// </summary>
	public void OneMore() {
		bool allOut=true;
		nbWolfFind++;

			if (Config.currentMISSION.opt1	 ==1f){
				myWrite.ecrireTopLeft("Chase away 5 dogs : "+nbWolfFind.ToString()+" / 5",0,true);} else {
				myWrite.ecrireTopLeft("Find and bring back the 5 sheep : "+nbWolfFind.ToString()+" / 5",0,true);}
		foreach (WolfOne child in allChildren)
		{	if (!child.isOut) {allOut=false; break; }
		}
		if (allOut && !isFinished) {
			audioOk.clip=succes;
			audioOk.Play();
			isFinished=true;
			// -1 in currentScore2 marks the mission finished.
			Config.currentScore2=-1f;

			float score;
			if (Config.currentMISSION.opt1	 ==1f){
				myWrite.ecrireTopLeft("Good Job! The dogs are gone!",2,false);
				// Time is rounded to 0.1 s: 41.26 becomes 41.3. Three stars need star2 or less
				// with no hurts.
				score=Mathf.Round(mytime*10)/10;
				if( score <=Config.currentMISSION.star2 && Config.currentScore==0f) {Config.winNbStar=3;}
				else if( score <=Config.currentMISSION.star2) {Config.winNbStar=2;}
				else { Config.winNbStar=1;}
				Config.levelTime=score.ToString("F1"); }

			else  {
				
					myWrite.ecrireTopLeft("Good !! The Sheep are in the farm",2,false);
				// Sheep mode scores the hurt count: star3 or less gives 3 stars, star2 or less
				// gives 2.
				score=Config.currentScore;
					if( score <=Config.currentMISSION.star3) {Config.winNbStar=3;}
					else if( score <=Config.currentMISSION.star2) {Config.winNbStar=2;}
					else { Config.winNbStar=1;}
				Config.levelTime=score.ToString();
				} 
			Invoke("missionEnd",3.5f);
		} else { // WoofWoof
			audioOk.Play();}
	}

	public void missionFAILED() {

		// The explanation is set before LostMission so it is available when the loss is handled.
		myWrite.hasFailedExplication=true;
		myWrite.failedExplication="Left the area";
		manageMission.LostMission();
	}

	
	void missionEnd() {
		// The win is dropped if the game has left stepInGame during the 3.5 second delay.
		if (Config.Step!=Config.stepInGame) { return; }
		manageMission.WinMission();
	}
}
