/*
 * Runs the scoring for a mission where opponents are knocked out. Awake clears the score counters,
 * and Start shows the objective chosen by opt3. isOUT and finishOK add to the counters and call
 * missionFin once currentScore2 reaches opt2. missionFin then grades the number of knockouts.
 */
using UnityEngine;

public class NoescapeMain : MonoBehaviour {

	Write myWrite;
	ManageMission manageMission;
	
	void Awake () {
		Config.levelTime = "0";
		Config.currentScore = 0;
		Config.currentScore2 = 0;
		myWrite = (Write) GameObject.Find("Main Camera").GetComponent(typeof(Write));

		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
	}
	
	void Start() {
		if (Config.currentMISSION.opt3 == 1) {
			myWrite.ecrireTopLeft("Crash all the gangsters !", 0, false);
		} else {
			myWrite.ecrireTopLeft("Push the opponents off the bridge !", 0, false);
		}
	}
	
	/// <summary>
	/// Only counts while Config.Step is stepInGame. Each opponent knocked out adds to both counters,
	/// while finishOK adds only to currentScore2, so both paths move toward the opt2 total.
	/// </summary>
	public void isOUT(bool playMusic) {
		if (Config.Step != Config.stepInGame)
			return;
		Config.currentScore2 ++;
		Config.currentScore ++;
		if (playMusic) {
			audio.Play();
		}
		if (Config.currentScore2 >= Config.currentMISSION.opt2) {
			 missionFin();
		}
	}
	
	public void finishOK() {
		if (Config.Step != Config.stepInGame)
			return;
		Config.currentScore2 ++;
		if (Config.currentScore2 >= Config.currentMISSION.opt2) {
			missionFin();
		}
	}
	
	void missionFin() {
		// Zero knockouts loses the mission. Otherwise the count sets the stars; for example, with
		// star2 3 and star3 5, four knockouts earn 2 stars. The count is also stored in levelTime
		// as text.
		if (Config.currentScore == 0) {
			myWrite.hasFailedExplication = true;
			myWrite.failedExplication = "All opponents escaped...";
			manageMission.LostMission();
		} else {
			int knockouts = (int) (Config.currentScore);
			if (knockouts >= Config.currentMISSION.star3) {
				Config.winNbStar = 3;
			} else
			if (knockouts >= Config.currentMISSION.star2) {
				Config.winNbStar = 2;
			} else {
				Config.winNbStar = 1;
			} 
			Config.levelTime = "" + knockouts;
			manageMission.WinMission();
		}
	}
}
