/*
 * Runs a mission in which the player must keep contact with one AI car for TimeToArrest seconds.
 * Setup mirrors RadarBoxes: Awake caches components and picks a radar by opt1, Start resets the
 * Config scores and schedules calls, and Update pins the player during waitBeforeStart.
 * RadarCollide reports contact through currentlyCollide, which turns accumulated contact time into
 * a percentage in currentScore2; reaching 100 wins and destroys the AI car. Update also wins when
 * the AI car reports inOUT. RadarStar pickups call getStar to raise currentScore, which sets the
 * star rating.
 */
using UnityEngine;

public class RadarMain : MonoBehaviour {
    private Write myWrite;
    private CarPhysics myPlayer;

    private RadarFlash myRadar;
    private PlayerMove playerMove;

    /// <summary>
    /// Seconds of contact needed to reach 100 percent.
    /// </summary>
    public float TimeToArrest = 5f;

    private float timeArrest;
    private ManageMission manageMission;
    private bool isFinnished;

    public AIMain myAICar;

    private GyroManage myGyro;
    private CameraMove myCameraMove;

    public float waitBeforeStart = 2.4f;

    public float waitCoef = 1.0f;

    public bool doRadarFlash = false;

    public bool isTraficLight = false;

    public float lastTickTime = 0f;

    void Awake()
    {
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        playerMove = (PlayerMove)GameObject.Find("Player").GetComponent(typeof(PlayerMove));

        manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
        myGyro = GameObject.Find("Player").GetComponent(typeof(GyroManage)) as GyroManage;
        myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));

        timeArrest = 0f;
        isFinnished = false;

        if (doRadarFlash)
        {
            if (Config.currentMISSION.opt1 == 1)
                myRadar = manageMission.Radar1.GetComponent<RadarFlash>();
            else if (Config.currentMISSION.opt1 == 2)
                myRadar = manageMission.Radar2.GetComponent<RadarFlash>();
            else
                myRadar = manageMission.Radar3.GetComponent<RadarFlash>();
        }
    }

    void Start()
    {

        Config.levelTime = "0";
        Config.currentScore = 0f;
        Config.currentScore2 = 0f;

        myWrite.ecrireTopLeft("Ram the target!", 0, true);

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
                Invoke("ActiveGyro", 2f * waitCoef);
            }
            myCameraMove.setRotate(new Vector3(0f, 80f, 0f));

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

    public void currentlyCollide()
    {
        if (isFinnished) return;

        // Several OnCollisionStay calls in one frame share one Time.time, so only the first adds
        // to timeArrest.
        if (Time.time < lastTickTime + 0.010488f)
            return;

        lastTickTime = Time.time;
        // Each counted frame adds that frame's deltaTime, so progress grows only while contact
        // lasts.
        timeArrest += Time.deltaTime;

        // Progress is a rounded-up percentage. Example: with TimeToArrest = 5 and 2.1 s of
        // contact, 2.1 / 5 * 100 = 42.
        Config.currentScore2 = Mathf.Ceil((timeArrest / TimeToArrest) * 100f);

        // MissionOK sets isFinnished, so later contacts return at the top.
        if (Config.currentScore2 >= 100f)
        {
            MissionOK();
            myAICar.CarDestroy();
        }
    }

    void Update()
    {

        if (waitBeforeStart >= 0f)
        {
            waitBeforeStart -= Time.deltaTime;
            playerMove.Reset(false);
            myCameraMove.setResetView(false);
        }

        if (!isFinnished)
        {
            if (myAICar.inOUT)
            {
                Config.currentScore2 = 100f;
                MissionOK();
            }
        }
    }
    public void MissionOK()
    {
        isFinnished = true;
        myAICar.ForceFinnish();
        // Stars depend on pickups collected, not on arrest time; star3 and star2 act as lower
        // bounds here.
        if (Config.currentScore >= Config.currentMISSION.star3)
            Config.winNbStar = 3;
        else if (Config.currentScore >= Config.currentMISSION.star2)
            Config.winNbStar = 2;
        else
            Config.winNbStar = 1;

        Config.levelTime = Config.currentScore.ToString();

        manageMission.WinMission();

    }
    public void MissionFailed()
    {
        isFinnished = true;
        myWrite.hasFailedExplication = true;
        myWrite.failedExplication = "The target escaped!";

        manageMission.LostMission();
    }
    /// <summary>
    /// Called by RadarStar; plays this object's AudioSource and counts one pickup.
    /// </summary>
    public void getStar()
    {
        audio.Play();
        Config.currentScore++;
    }
}
