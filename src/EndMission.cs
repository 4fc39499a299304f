/*
 * Acts as a finish-line trigger. When the player (layer 8) enters during play, it waits WaitTime
 * seconds, then calls MissionOK on each mission component found on the Mission object and
 * force-finishes any FollowMeCopter. If play is still going after that, it wins through
 * ManageMission.
 */
using UnityEngine;

public class EndMission : MonoBehaviour {
	
	public float WaitTime = 0.8f;
	
	private bool isFin;
	private ManageMission manageMission;
	private Clignote myWarn;
	
	// Use this for initialization
	void Start () 
	{
		isFin = false;
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		myWarn = GetComponent<Clignote>();
	}
	
	void OnTriggerEnter(Collider check)
	{
	
		if(Config.Step != Config.stepInGame)
			return;
			
		if(check.gameObject.layer==8 && !isFin)
		{
			// When a Clignote is attached, an entry is ignored unless that Clignote is currently
			// warning.
			if(myWarn && !myWarn.isWarning)
				return;
			
			isFin=true;
			// isFin blocks further entries during the delay and is cleared at the end of FIN, so
			// the line can fire again.
			Invoke("FIN",WaitTime);
		}
		
	}
	
	void FIN()
	{
		// Step is checked again because the mission may have ended during the delay.
		if(Config.Step != Config.stepInGame)
			return;
		
		var myMission = GameObject.Find("Mission");
		
		if(myMission!=null && myMission.GetComponent<DodgeMain>()!=null)
		{
			myMission.GetComponent<DodgeMain>().MissionOK();
		}
		
		if(myMission!=null && myMission.GetComponent<DemolitionCount>()!=null)
		{
			myMission.GetComponent<DemolitionCount>().MissionOK();
		}
		
		if(myMission!=null && myMission.GetComponent<ParcoursMain>()!=null)
		{
			myMission.GetComponent<ParcoursMain>().MissionOK();
		}
		
		if(myMission!=null && myMission.GetComponent<ParkingMain>()!=null)
		{
			myMission.GetComponent<ParkingMain>().MissionOK();
		}
		
		if(myMission!=null && myMission.GetComponent<SanglierMain>()!=null)
		{
			myMission.GetComponent<SanglierMain>().MissionOK();
		}
		
		if(FindObjectOfType<FollowMeCopter>() != null) {
		    FindObjectOfType<FollowMeCopter>().forceFinish();
		}
		
		// Wins here unless a mission component's MissionOK has already ended the mission.
		if(Config.Step == Config.stepInGame)
			manageMission.WinMission();
		
		isFin=false;

	}
}
