/*
 * Runs a ram-the-target mission against one AI car, with a timed intro and a separate box-count
 * scoring path. Awake caches scene components and, when doRadarFlash is set, picks Radar1, Radar2
 * or Radar3 from the mission's opt1. Start resets the Config scores and uses Invoke to schedule
 * the radar flash, the camera release and the gyro. Update holds the player and camera until
 * waitBeforeStart runs out, then wins when the AI car reports inOUT. UpdateBoxCount and
 * updateWinCondition turn a saved-box count into stars and a win or a loss.
 */
using UnityEngine;
public class RadarBoxes : MonoBehaviour {
	private Write myWrite;
	private CarPhysics myPlayer;

	private RadarFlash myRadar;
	private PlayerMove playerMove;

	private ManageMission manageMission;
	private bool isFinnished;

	public AIMain myAICar;

    private GyroManage myGyro;
    private CameraMove myCameraMove;

    /// <summary>
    /// Countdown in seconds during which Update keeps resetting the player; Awake sets it to 2.4
    /// when doRadarFlash is on.
    /// </summary>
    private float waitBeforeStart = 5.0f;

    /// <summary>
    /// Scales the Invoke delays in Start. With waitCoef = 1, the flash fires at 2 s, the camera
    /// returns at 2.5 s and the gyro turns on at 3 s.
    /// </summary>
    public float waitCoef = 1.0f;

    public bool doRadarFlash = true;

    public bool isTraficLight = false;

    public float lastTickTime = 0f;

	void Awake(){
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		playerMove = (PlayerMove)GameObject.Find("Player").GetComponent(typeof(PlayerMove));
		
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
        myGyro = GameObject.Find("Player").GetComponent(typeof(GyroManage)) as GyroManage;
        myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
        isFinnished = false;

        if (doRadarFlash)
        {
            waitBeforeStart = 2.4f;

            // opt1 of 1 or 2 picks the matching radar; any other value falls through to Radar3.
            if (Config.currentMISSION.opt1 == 1)
                myRadar = manageMission.Radar1.GetComponent<RadarFlash>();
            else if (Config.currentMISSION.opt1 == 2)
                myRadar = manageMission.Radar2.GetComponent<RadarFlash>();
            else
                myRadar = manageMission.Radar3.GetComponent<RadarFlash>();
        }
    }

	void Start(){

		Config.levelTime = "0";
		Config.currentScore = 0f;
		Config.currentScore2 = 0f;

		myWrite.ecrireTopLeft("Ram the target!",0,true);

        if (doRadarFlash)
        {
            if (!isTraficLight)
            {
                Invoke("FlashRadar", 2f * waitCoef);
                Invoke("RetourCam", (2f * waitCoef) + 0.5f);
                Invoke("ActiveGyro", (2f * waitCoef) + 1f);
            }
            else
            {
                Invoke("RetourCam", (2f * waitCoef) + 0.5f);
                // A traffic light gets no flash, and the gyro turns on half a second before the
                // camera is released.
                Invoke("ActiveGyro", 2f * waitCoef);
            }
            // The view stays rotated until the scheduled RetourCam call resets it.
            myCameraMove.setRotate(new Vector3(0f,80f,0f));

        }
        else RetourCam();
	}

    private void FlashRadar()
    {
        myRadar.activeFlash();
    }

    private void RetourCam()
    {
        myCameraMove.setResetView(true);
    }

    private void ActiveGyro()
    {
        myGyro.SetForceGyro(true);
    }

	void Update(){

		// During the countdown, both resets are re-applied on every frame.
		if (waitBeforeStart >= 0f){
			waitBeforeStart-= Time.deltaTime;
			playerMove.Reset(false);
            myCameraMove.setResetView(false);
		}

		if (!isFinnished){
            // isFinnished makes sure WinMission runs only once from here.
            if (myAICar.inOUT)
            {
                Config.currentScore2 = 0f;
                MissionOK();
            }
		}
	}
    public void MissionOK()
    {
        isFinnished = true;
        myAICar.ForceFinnish();
        manageMission.WinMission();

    }
    public void updateWinCondition()
    {
        // currentScore is the saved-box count set by UpdateBoxCount. A count of 4 gives 3 stars, 3
        // gives 2 stars, and anything else gives 1. A count of 3 or more wins; fewer loses.
        if (Config.currentScore == 4)
            Config.winNbStar = 3;
        else if (Config.currentScore == 3)
            Config.winNbStar = 2;
        else
            Config.winNbStar = 1;

        if (Config.currentScore >= 3)
        {
            ManageMission.lastInstance.WinMission();
        }
        else
        {
            ManageMission.lastInstance.LostMission();
        }

    }
	public void UpdateBoxCount(int inBoxesSaved){
        Config.currentScore = inBoxesSaved;

		Config.levelTime = Config.currentScore.ToString();

		// Only a full count of 4 settles the mission here; lower counts only update levelTime.
		if (inBoxesSaved == 4){
			updateWinCondition();
		}
	}

	public void MissionFailed(){

		isFinnished = true;
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication = "The target escaped!";

		manageMission.LostMission();
	}
}
