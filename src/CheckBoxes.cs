/*
 * Runs a box delivery mission along a chain of CheckWarn checkpoints. Awake starts the shared
 * score and level text at 4 and points currentCheck at firstCheck, and Start lights that
 * checkpoint and aims the beacon at it. Each validCheckPoint call during stepInGame turns off the
 * current checkpoint and moves to nextCheck. At the end of the chain it instead sets the end
 * warning and shows the success message. UpdateBoxCount copies the remaining box count into Config
 * and fails the mission when it reaches zero.
 */
using UnityEngine;

public class CheckBoxes : MonoBehaviour
{
    private Clignote myWarn;
    public CheckWarn firstCheck;
    private CheckWarn currentCheck;
    private float mytime;
    private Write myWrite;
    private bool isFinnished;
    private bool isCheckpointMainMission;

    private void Awake()
    {
        isFinnished = false;
        mytime = 0f;
        Config.levelTime = "4";
        Config.currentScore = 4f;

        if (GameObject.Find("EndMission"))
            myWarn = (Clignote)GameObject.Find("EndMission").GetComponent(typeof(Clignote));

        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));

        isCheckpointMainMission = true;

        currentCheck = firstCheck;
    }

    // Use this for initialization
    private void Start()
    {
        currentCheck.startClignote();
        if (isCheckpointMainMission)
        {
            myWrite.ecrireTopLeft("Deliver the boxes.", 0, true);
            myWrite.changeBeacon(currentCheck.transform);
        }
    }


    private void Update()
    {
    }

    /// <summary>
    /// The default of 4 matches the starting count set in Awake. A count of 0 calls LostMission on
    /// ManageMission.lastInstance and sets the level text to "Failed!".
    /// </summary>
    public void UpdateBoxCount(int boxCount=4)
    {
        Config.currentScore = boxCount;
        Config.levelTime = Config.currentScore.ToString();
        if (boxCount == 0)
        {
            Debug.Log("Fail - no boxes");
            ManageMission.lastInstance.LostMission();
            Config.levelTime = "Failed!";
        }
    }

    public void validCheckPoint()
    {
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
                var time = Mathf.Round(mytime * 10f) / 10f;
                
            }
        }
    }
}
