/*
 * Counts down from the mission's opt1 seconds while the player drives toward Beacon. The mission
 * fails when time runs out and succeeds within 24 units on the XZ plane. Config.levelTime holds
 * the remaining time as text, and Config.currentScore holds the distance in steps of 1.8 units.
 * missionOK reads the time back from levelTime to rate it.
 */
using UnityEngine;

public class RescueMain : MonoBehaviour {
	private float mytime;
	public bool isFinnished;
	private Write myWrite;
    public Transform Beacon;

	private CarPhysics myPlayer;
	private ManageMission manageMission;
    private string Msg1 = "Drive to the plane crash,\nGo fast !!";
	void Awake()
    {
		myPlayer = GameObject.Find("Player").GetComponent<CarPhysics>();
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
	}
	void Start () {
		isFinnished = false;
		Config.currentScore = 0;
		mytime = Config.currentMISSION.opt1;
		Config.levelTime = mytime.ToString("F1");
		isFinnished = false;
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        // opt2 of 1 switches the briefing text.
        if (Config.currentMISSION.opt2 == 1)
        {
            Msg1 = "Drive to the accident\nGo fast !!";
        }
		myWrite.ecrireTopLeft(Msg1, 0, true);
		myWrite.changeBeacon(Beacon);
	}

	// Update is called once per frame
	void Update () {
        if (Config.Step == Config.stepInGame && !isFinnished) {
			mytime = mytime - Time.deltaTime;
			// The clock is clamped to 0 and the mission fails. Later frames still run while Step
			// stays stepInGame.
			if (mytime < 0) {
				mytime = 0;
				missionFailed();
			}
			Config.levelTime = mytime.ToString("F1");
			float distOpponent = Vector2.Distance(new Vector2(Beacon.position.x,Beacon.position.z), new Vector2(myPlayer.transform.position.x,myPlayer.transform.position.z));
			// Example: 90 units away gives RoundToInt(50) = 50.
			Config.currentScore = Mathf.RoundToInt(distOpponent/1.8f);
			if (distOpponent < 24) {
				missionOK();
			}
		}
	}

	void missionFailed(){
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication = "It is too late...";

		manageMission.LostMission();
	}

	public void missionOK(){
		isFinnished = true;
		// Parses the one-decimal string written in Update, so the rating uses 0.1 s precision.
		// More time left earns more stars, since star3 and star2 act as lower bounds.
		float time = float.Parse(Config.levelTime);
		if (time > Config.currentMISSION.star3)
			Config.winNbStar = 3;
		else if (time > Config.currentMISSION.star2)
			Config.winNbStar = 2;
		else
			Config.winNbStar = 1;
		Config.levelTime = time.ToString();
		manageMission.WinMission();
}
}
