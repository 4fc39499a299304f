/*
 * Counts down a time limit while the game is in progress and fails the mission when it runs out.
 * Each TouchObject call during play adds one hit to currentScore, and MissionOK turns that hit
 * count into stars, with fewer hits earning more.
 */
using UnityEngine;

/// <summary>
/// Timed run where each animal hit adds to currentScore.
/// </summary>
public class SanglierMain : MonoBehaviour {
	public float mytime;
	private Write myWrite;
	private ManageMission manageMission;
	private string Msg1 = "Finish quickly and safely!";
	void Start () {
		Config.currentScore = 0f;
		// opt1 is the time limit in seconds.
		mytime = Config.currentMISSION.opt1;
		Config.levelTime = mytime.ToString("F1");
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		myWrite.ecrireTopLeft(Msg1,0,true);
	}
	void Update () {
	if (Config.Step == Config.stepInGame) {
			mytime = mytime - Time.deltaTime;
			// The clock is clamped to 0, so the displayed time never goes negative.
			if (mytime < 0)	{
				mytime = 0;
				missionFAILED(false);
			}
			Config.levelTime = mytime.ToString("F1");
		}
	}
	public void TouchObject(){
		if (Config.Step == Config.stepInGame) {
			Config.currentScore ++;
			audio.Play();
		}
	}
	public void MissionOK(){
		// Fewer hits earn more stars, so star3 is the lowest threshold.
		if (Config.currentScore <= Config.currentMISSION.star3)
			Config.winNbStar = 3;
		else if (Config.currentScore <= Config.currentMISSION.star2)
			Config.winNbStar = 2;
		else
			Config.winNbStar = 1;
		// levelTime holds the hit count, so the result screen shows it in place of a time.
		Config.levelTime = Config.currentScore.ToString();
	}
	/// <summary>
	/// Passing true gives the off-track message. The timer path in Update passes false.
	/// </summary>
	public void missionFAILED(bool border= false){
		myWrite.hasFailedExplication = true;
		if (border)
			myWrite.failedExplication = "Left the track...";
		else
			myWrite.failedExplication = "Time is up...";

		manageMission.LostMission();
	}
}
