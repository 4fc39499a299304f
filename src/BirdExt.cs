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



		// Wolves are collected once, so any added later are not tracked.
		allChildren = GameObject.Find("Mission").GetComponentsInChildren<WolfOne>();


		manageMission= GameObject.Find("Missions").GetComponent<ManageMission>();

		// opt1 1 is the dog mission and 2 the sheep mission; the texts hard-code 5 animals.
		if (Config.currentMISSION.opt1==1f) {
		myWrite.ecrireTopLeft("Chase away 5 dogs : "+nbWolfFind.ToString()+" / 5",0,true);}
		else {
			myWrite.ecrireTopLeft("Find and bring back the 5 sheep : "+nbWolfFind.ToString()+" / 5",0,true);
		}

		Invoke("PlayWolf",2f);

	}
	
		void PlayWolf() {

			if (Config.Step==1 || Config.Step==5) {
				if (!isFinished) {

					if (Config.currentMISSION.opt1==2f) {
						int tmpNbWolf=Utils.nbRandom(3);
						if (tmpNbWolf==0) { audio.clip=clip1; }
						else if (tmpNbWolf==1) { audio.clip=clip2; }
						else { audio.clip=clip3; }
					}
					audio.Play();
				 	// Reschedules itself every 7 or more seconds until the mission ends or leaves
				 	// states 1 and 5.
				 	Invoke ("PlayWolf",(7+Utils.nbRandom(5)));
				}
			}
	}

	// Update is called once per frame
	void Update () {


		if (Config.Step==1 || Config.Step==5) {
			if (!isFinished) {

				bool tMp= false;
				refreshDist+=Time.deltaTime;
				// The beacon is retargeted only once per second to limit changes.
				if (refreshDist>=1) {refreshDist=0; tMp=true;}

				float disToCar=1000f;
				float disTowolf=1000f;
				// Calcul de la distance au wolf le plus proche
				foreach (WolfOne child in allChildren)			{
					if (child.isOut || child.isAlmostOut) {continue;}
					float tmpD=Vector3.Distance(myHover.position, child.transform.position);
					
					if  ( tmpD< disToCar) { disToCar=tmpD; }

					if (tMp && !child.isAlmostOut && tmpD<disTowolf) { disTowolf=tmpD;  myWrite.changeBeacon(child.transform); }

					// Within 10 units the animal moves on; between 10 and 25 it attacks.
					if (tmpD<10) // goto next waypoint
					{ child.GoNextCheck(); }
					else if (tmpD<25) // attaque
					{ child.Attack();}
				}
				Config.currentScore2=disToCar/1.8f;

				// In state 5 distances still update, but the timer does not run.
				if (Config.Step==5) {
					return;
				}

				mytime+=Time.deltaTime;
				Config.levelTime=mytime.ToString("F1");
			}

		}
		
			
		
		
		
	}
	

	public void TouchObject() {
		if  (Config.Step==1 && !isFinished)
		{
			if (Config.currentMISSION.opt1	 ==1.0f){
			myWrite.ecrireTopLeft("You hurt a dog!",1,true);
			} else {
				myWrite.ecrireTopLeft("You have hurt a sheep !",1,true);
				
			}
			audioHurt.Play();
			// currentScore counts animals hurt, and a hurt in the dog mission loses the third
			// star.
			Config.currentScore++;
		}
	}
	
	
	public void OneMore() {
		bool tFin=true;
		nbWolfFind++;

			if (Config.currentMISSION.opt1	 ==1f){
				myWrite.ecrireTopLeft("Chase away 5 dogs : "+nbWolfFind.ToString()+" / 5",0,true);} else {
				myWrite.ecrireTopLeft("Find and bring back the 5 sheep : "+nbWolfFind.ToString()+" / 5",0,true);}
		// Finishing depends on every animal being out, not on the counter reaching 5.
		foreach (WolfOne child in allChildren)
		{	if (!child.isOut) {tFin=false; break; }
		}
		if (tFin && !isFinished) {
			audioOk.clip=succes;
			audioOk.Play();
			isFinished=true;
			Config.currentScore2=-1f;

			float tmpS;
			if (Config.currentMISSION.opt1	 ==1f){
				myWrite.ecrireTopLeft("Good Job! The dogs are gone!",2,false);
				tmpS=Mathf.Round(mytime*10)/10;
				// In the dog mission three stars need the star2 time with no animal hurt; star3 is
				// not used here.
				if( tmpS <=Config.currentMISSION.star2 && Config.currentScore==0f) {Config.winNbStar=3;}
				else if( tmpS <=Config.currentMISSION.star2) {Config.winNbStar=2;}
				else { Config.winNbStar=1;}
				Config.levelTime=tmpS.ToString("F1"); }

			else  {
				
					myWrite.ecrireTopLeft("Good !! The Sheep are in the farm",2,false);
				tmpS=Config.currentScore;
					// In the sheep mission fewer hurts is better.
					if( tmpS <=Config.currentMISSION.star3) {Config.winNbStar=3;}
					else if( tmpS <=Config.currentMISSION.star2) {Config.winNbStar=2;}
					else { Config.winNbStar=1;}
				Config.levelTime=tmpS.ToString();
				} 
			Invoke("missionEnd",3.5f);
		} else { // WoofWoof
			audioOk.Play();}
	}

	public void missionFAILED() {

		myWrite.hasFailedExplication=true;
		myWrite.failedExplication="Left the area";
		manageMission.LostMission();
	}

	
	void missionEnd() {
		// The win is dropped if the game has left state 1 during the 3.5 second delay.
		if (Config.Step!=1) { return; }
		manageMission.WinMission();
	}
}
