/*
 * Tracks a clear-the-road mission. DemolitionOne objects call touchObject once each when hit, and
 * MissionOK turns the hit count into a star rating before reporting a win to ManageMission.
 */
using UnityEngine;

public class DemolitionCount : MonoBehaviour {

	
	public bool isFinnished;
	private Write myWrite;
	
	private string Msg1 = "Clear the road : Remove all of the\nobjects on the road !";
	private float refreshDist;
	
	private ManageMission manageMission;
	
	// Use this for initialization
	void Start () 
	{
		isFinnished = false;
		Config.currentScore=0;
		myWrite = GameObject.Find("Main Camera").GetComponent(typeof(Write)) as Write;
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		
		myWrite.ecrireTopLeft(Msg1,0,true);
	}
	

	
	
	public void touchObject()
	{
		Config.currentScore++;
	}
	
	public void MissionOK()
	{
		isFinnished=true;
		
		// A higher score is better here. With star3 at 10 and star2 at 5, a score of 7 gives 2
		// stars, and anything below star2 still gives 1.
		if(Config.currentScore >= Config.currentMISSION.star3)
			Config.winNbStar=3;
		else
		if(Config.currentScore >= Config.currentMISSION.star2)
			Config.winNbStar=2;
		else
			Config.winNbStar=1;

		
					
		Config.levelTime=Config.currentScore.ToString();
		
		manageMission.WinMission();
	}
}
