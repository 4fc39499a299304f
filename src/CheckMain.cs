/*
 * Runs a checkpoint race through a linked chain of CheckWarn objects, starting at firstCheck. Only
 * missions of Config.typeCheckpoint set isCheckpointMainMission, which gates the start message,
 * the timer in Update and the star scoring at the end. CheckWarn calls validCheckPoint when the
 * player enters the lit checkpoint, GrassTouched calls TouchCone, and UpdateBoxCount receives the
 * carried box count. Reaching the last checkpoint stops the timer and writes Config.winNbStar.
 */
using UnityEngine;

/// <summary>
/// Checkpoint race for typeCheckpoint missions, optionally counting boxes carried and penalising
/// touched cones.
/// </summary>
public class CheckMain : MonoBehaviour
{
    public CheckWarn firstCheck;
    private CheckWarn currentCheck;

    private Clignote myWarn;
    private float mytime;
    private Write myWrite;
    public bool allBoxes = true;
    /// <summary>
    /// Static, so the value is shared by every CheckMain and keeps its value until Start clears it
    /// to 0.
    /// </summary>
    public static int boxCount = 0;
    private bool isFinnished;
    private bool isTouchCone;
    private bool isCheckpointMainMission;

    private void Awake()
    {
        isTouchCone = false;
        isFinnished = false;

        mytime = 0f;
        Config.levelTime = "0";
        Config.currentScore = 0f;

        currentCheck = firstCheck;

        if (GameObject.Find("EndMission"))
            myWarn = (Clignote)GameObject.Find("EndMission").GetComponent(typeof(Clignote));

        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));

        // Only typeCheckpoint missions drive timing, messages and star scoring here.
        if (Config.currentMISSION.Type == Config.typeCheckpoint)
            isCheckpointMainMission = true;
    }

    // Use this for initialization
     private void Start()
    {
    	currentCheck.startClignote();
        if (isCheckpointMainMission)
        {
            if (Config.currentMISSION.opt1 == 0f)
                myWrite.ecrireTopLeft("Get to the site.", 0, true);
            else if (Config.currentMISSION.opt1 == 1f)
                myWrite.ecrireTopLeft("Get to the finish\nHigh speed!", 0, true);

            myWrite.changeBeacon(currentCheck.transform);
        }

        boxCount = 0;
    }

    private void Update()
    {
        if (isCheckpointMainMission && Config.Step == Config.stepInGame && !isFinnished)
        {
            mytime += Time.deltaTime;
            // With opt2 set to 1 the level text shows the carried box count instead of the time,
            // while mytime keeps counting.
            if (Config.currentMISSION.opt2 == 1f)
                Config.levelTime = boxCount.ToString();
            else
                Config.levelTime = mytime.ToString("F1");
        }
    }

    public void TouchCone()
    {
        Config.currentScore++;
        isTouchCone = true;
    }

    public void UpdateBoxCount(int inValue)
    {
        // allBoxes is false while fewer than opt3 boxes are carried, e.g. opt3 of 3 and inValue of
        // 2 gives false.
        if (inValue < Config.currentMISSION.opt3)
            allBoxes = false;
        else
            allBoxes = true;

        boxCount = inValue;
    }

    public void MissionFailed()
    {
        GameObject.Find("Missions").GetComponent<ManageMission>().LostMission();
    }

    public void validCheckPoint()
    {
        // Checkpoint triggers are ignored unless Config.Step is stepInGame.
        if (Config.Step != Config.stepInGame)
            return;
        currentCheck.stopClignote();

        //next check point
        if (currentCheck.nextCheck != null)
        {
            audio.Play();
            currentCheck = currentCheck.nextCheck;
            currentCheck.startClignote();
            myWrite.changeBeacon(currentCheck.transform);
        }

        //stop mission
        else
        {
            if (myWarn != null)
                myWarn.setWarning(true);

            isFinnished = true;
            audio.Play();
            myWrite.ecrireTopLeft("Good Work!", 2, false);

            if (isCheckpointMainMission)
            {
                // Rounds to tenths, e.g. 42.26 seconds becomes 42.3.
                var time = Mathf.Round(mytime * 10f) / 10f;

                if (Config.currentMISSION.opt2 == 1f)
                {
                    // Box missions start at 3 stars and lose one for missing boxes and one for any
                    // cone touch, so the result stays between 1 and 3.
                    var nbStar = 3;
                    if (!allBoxes)
                        nbStar--;
                    if (isTouchCone)
                        nbStar--;
                    Config.winNbStar = nbStar;
                }
                else if (Config.currentMISSION.opt1 == 0f || Config.currentMISSION.opt1 == 1f)
                {
                    // Only star2 is compared here. A time within it with no cone touch gives 3,
                    // within it with a cone touch gives 2, and otherwise 1. For example, star2 of
                    // 45, a time of 42.3 and one cone touch give 2.
                    if (!isTouchCone && time <= Config.currentMISSION.star2)
                        Config.winNbStar = 3;
                    else if (time <= Config.currentMISSION.star2)
                        Config.winNbStar = 2;
                    else
                        Config.winNbStar = 1;

                    Config.levelTime = time.ToString("F1");
                }
            }
        }
    }
}
