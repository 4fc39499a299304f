/*
 * Runs a lap race against AI cars through a linked chain of CheckWarn checkpoints. Awake resets
 * the shared Config score fields and publishes this instance in a static field, and Start makes
 * the first checkpoint blink and points the beacon at it. Each in-game frame, Update recomputes
 * the player's race position into Config.currentScore2 from the per-lap AI records kept on the
 * checkpoints, and fails the mission once every AI car has isGoal set. The public validCheckPoint
 * advances along nextCheck links, wraps to firstCheck while laps remain, and rates the finish in
 * stars.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaceCheckpoint : MonoBehaviour
{
    public CheckWarn firstCheck;
    private CheckWarn currentCheck;
    private Write myWrite;
    public AIMain[] AIcars;
    private AudioSource myAudioOk;
    private ManageMission manageMission;


    public List<AIMain> avoidables = new List<AIMain>();
    
    /// <summary>
    /// Looked up through CarCache on every access rather than stored.
    /// </summary>
    private Transform myPlayer
    {
        get { 
            return CarCache.cachedCar.transform;
        }
    }
    /// <summary>
    /// Set in Awake; a later RaceCheckpoint's Awake overwrites it.
    /// </summary>
    public static RaceCheckpoint currentRaceCheckpoint = null;
    
    void Awake()
    {
        Config.levelTime = "0";
        Config.currentScore = 0f;
        // currentScore counts completed laps and indexes AIPassCheckByTour; currentScore2 holds
        // the player's race position, starting at 4.
        Config.currentScore2 = 4f;

        currentCheck = firstCheck;
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
        myAudioOk = audio;

        currentRaceCheckpoint = this;
    }
    void Start()
    {
        currentCheck.startClignote();
        myWrite.ecrireTopLeft("Don't miss the checkpoints", 0, true);
        myWrite.changeBeacon(currentCheck.transform);
    }

    void Update()
    {
        if (Config.Step != Config.stepInGame) return;

        // Lap index used to pick this lap's record on each checkpoint; validCheckPoint increments
        // currentScore on each wrap to firstCheck.
        int tour = (int)Config.currentScore;
        int nbOtherCarAfter = 0;
        // Distances are taken on the XZ plane, so height differences are ignored.
        float distToCheckPoint = Vector2.Distance(new Vector2(myPlayer.position.x, myPlayer.position.z), new Vector2(currentCheck.transform.position.x, currentCheck.transform.position.z));

        // Cleared by any AI car that has not finished; with an empty AIcars array it stays true.
        bool AreAIDead = true;

        foreach (AIMain car in AIcars)
        {
            //si is fini la course je lance le GameOVer
            if (!car.isGoal)
                AreAIDead = false;

            // Cars already logged at the current checkpoint this lap are counted through
            // listAiCar.Count below, so only the others are compared by distance.
            if (!currentCheck.AIPassCheckByTour[tour].listAiCar.Contains(car))
            {
                // A car that has not yet passed the previous checkpoint on this lap is treated as
                // behind the player. When previousCheck is null, every remaining car is compared.
                if (currentCheck.previousCheck != null && !currentCheck.previousCheck.AIPassCheckByTour[tour].listAiCar.Contains(car))
                    continue;
                float distOtherCar = Vector2.Distance(new Vector2(car.transform.position.x, car.transform.position.z), new Vector2(currentCheck.transform.position.x, currentCheck.transform.position.z));
                // A car nearer the target checkpoint than the player counts as ahead.
                if (distOtherCar < distToCheckPoint)
                    nbOtherCarAfter++;
            }

        }

        // Position is cars already through this checkpoint, plus cars nearer to it, plus 1.
        // Example: 1 car logged and 1 car nearer gives position 3.
        Config.currentScore2 = currentCheck.AIPassCheckByTour[tour].listAiCar.Count + nbOtherCarAfter + 1;

        if (AreAIDead)
            missionFailed();
    }

    /// <summary>
    /// Loss path that does not set the failure text that missionFailed sets.
    /// </summary>
    public void MissionFailed()
    {
        ManageMission missions = GameObject.Find("Missions").GetComponent<ManageMission>();

        missions.LostMission();
    }
    /// <summary>
    /// Has no effect outside stepInGame.
    /// </summary>
    public void validCheckPoint()
    {
        if (Config.Step != Config.stepInGame) return;

        currentCheck.stopClignote();

        if (currentCheck.nextCheck != null)
        {
            myAudioOk.Play();
            currentCheck = currentCheck.nextCheck;
            currentCheck.startClignote();
            myWrite.changeBeacon(currentCheck.transform);
        }
        else
        {
            // opt1 is the lap count. With opt1 = 3, finishing at currentScore 0 or 1 wraps to
            // firstCheck, and finishing at currentScore 2 ends the race.
            if (Config.currentScore < Config.currentMISSION.opt1 - 1)
            {
                myAudioOk.Play();
                currentCheck = firstCheck;
                currentCheck.startClignote();
                myWrite.changeBeacon(currentCheck.transform);
                Config.currentScore++;
            }
            else
            {
                // Starts from opt2 and subtracts each AI car not yet at the goal. Example: opt2 =
                // 5 with two unfinished cars gives 3. star3 and star2 act as upper bounds, so a
                // lower result earns more stars.
                int carsBehindYou = (int)Config.currentMISSION.opt2;
                
                foreach (AIMain car in AIcars)
                {
                    if (!car.isGoal)
                        carsBehindYou--;
                }

                if (carsBehindYou <= Config.currentMISSION.star3)
                    Config.winNbStar = 3;
                else if (carsBehindYou <= Config.currentMISSION.star2)
                    Config.winNbStar = 2;
                else
                    Config.winNbStar = 1;

                // levelTime carries this count rather than a time.
                Config.levelTime = carsBehindYou.ToString();

                manageMission.WinMission();
            }
        }
    } /* end validCheckPoint */
    /// <summary>
    /// Sets the failure text on Write before LostMission; Update calls it once all AI cars have
    /// finished.
    /// </summary>
    void missionFailed()
    {
        myWrite.hasFailedExplication = true;
        myWrite.failedExplication = "Your are the last";
        manageMission.LostMission();
    }
}
