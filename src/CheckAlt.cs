/*
 * Tracks a cone mission. Awake resets the shared Config score and time, and Start writes the goal
 * chosen by opt1. While the mission runs, Update adds elapsed seconds into Config.levelTime, but
 * only during stepInGame and before finishing. Each cone hit calls TouchCone, which raises both
 * counters.
 */
using UnityEngine;

/// <summary>
/// Cone mission controller: counts cones hit and shows elapsed time while Step is stepInGame.
/// </summary>
public class CheckAlt : MonoBehaviour
{
	[Header("Debug (Readonly)")] 
    public int conesHit;
    private Clignote myWarn;
    private float mytime;
    private Write myWrite;
    private bool isFinnished;
    private bool isCheckpointMainMission;

    private void Awake()
    {
        conesHit = 0;
        isFinnished = false;

        mytime = 0f;
        Config.levelTime = "0";
        Config.currentScore = 0f;

        if (GameObject.Find("EndMission"))
            myWarn = (Clignote)GameObject.Find("EndMission").GetComponent(typeof(Clignote));

        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));

        isCheckpointMainMission = true;
    }

    // Use this for initialization
    private void Start()
    {
        if (isCheckpointMainMission)
            if (Config.currentMISSION.opt1 == 0f)
                myWrite.ecrireTopLeft("Avoid the cones", 0, true);
            else if (Config.currentMISSION.opt1 == 1f)
                myWrite.ecrireTopLeft("Hit the BLUE cones", 0, true);
    }


    private void Update()
    {
        if (isCheckpointMainMission && Config.Step == Config.stepInGame && !isFinnished)
        {
            mytime += Time.deltaTime;
            // Elapsed time is shown with one decimal, e.g. 12.34 seconds becomes "12.3".
            Config.levelTime = mytime.ToString("F1");
        }
    }

    public void TouchCone()
    {
        // Config.currentScore and conesHit both rise by one per call, e.g. a third touch leaves
        // each at 3.
        Config.currentScore++;
        Config.levelTime = Config.currentScore.ToString();
        conesHit++;
    }
}
