/*
 * Runs the dodge mission. AI cars report contacts through CollisionAi, and Update mirrors the
 * count of distinct hit cars into Config.currentScore and levelTime. MissionOK or MissionFailed
 * then ends the mission through ManageMission. The static current holds the most recently started
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class DodgeMain : MonoBehaviour
{
	[Header("Debug (Readonly)")]
	public Write myWrite;
	
	public List<AIMain> aicars = new List<AIMain>();
	public bool isFinish = false;
	public float lastScore = 0;
	public ManageMission manageMission;
	public Transform balloonExplode;

	private string Msg1 = "Go to the end of the bridge";
	
	public static DodgeMain current = null;
	
	void Start()
	{
		
		Config.currentScore=0;
		Config.levelTime = Config.currentScore.ToString();
		myWrite = GameObject.Find("Main Camera").GetComponent(typeof(Write)) as Write;
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		
		myWrite.ecrireTopLeft(Msg1,0,true);
		
		current = this;
	}
	
	void Update()
	{
		// Hits are tracked only while Config.Step is stepInGame.
		if (Config.Step != Config.stepInGame)
			return;
		
		// The score is recomputed from the list each frame rather than incremented, so a car can
		// never add to it twice.
		Config.currentScore = aicars.Count;
		
		if (lastScore != Config.currentScore)
			Config.levelTime = Config.currentScore.ToString();
		lastScore = Config.currentScore;
		
		
	}
	
	public void CollisionAi(AIMain aicar)
	{
		// Each AI car is counted once, and hits outside stepInGame are ignored.
		if (Config.Step == Config.stepInGame && !aicars.Contains (aicar)) {
			aicars.Add(aicar);

			Instantiate(balloonExplode, aicar.transform.position + Vector3.up * 2, aicar.transform.rotation);
			audio.Play();

		}
	}
	
	public void MissionOK()
	{
		// isFinish lets only the first of MissionOK or MissionFailed take effect.
		if (isFinish)
			return;
		
		isFinish = true;
		
		var finalscore = Mathf.Round(Config.currentScore);
		
		// Fewer hits is better here. With star3 at 0 and star2 at 2, 0 hits gives 3 stars, 2 hits
		// gives 2, and 3 hits gives 1.
		if(finalscore <= Config.currentMISSION.star3)
			Config.winNbStar=3;
		else
		if(finalscore <= Config.currentMISSION.star2)
			Config.winNbStar=2;
		else
			Config.winNbStar=1;

		Config.levelTime=finalscore.ToString();
		
		manageMission.WinMission();
	}
	
	public void MissionFailed()
	{
		if (isFinish)
			return;
		
		isFinish = true;
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication = "Out of bounds!";

		manageMission.LostMission();
	}
}
