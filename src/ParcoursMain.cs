/*
 * Runs a star-collecting mission. Start clears the shared scores and writes the goal text, and
 * each ParcoursStar pickup calls getStar to play a sound and add one to Config.currentScore.
 * MissionOK then turns that score into stars.
 */
using UnityEngine;

public class ParcoursMain : MonoBehaviour
{
    public GameObject ActiveThisone;
    private Write myWrite;
	public Transform Airplane;

    private void Awake()
    {
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        if (ActiveThisone)
            ActiveThisone.SetActive(true);
    }

    private void Start()
    {
        Config.levelTime = "0";
        Config.currentScore = 0f;
        Config.currentScore2 = 0f;
        myWrite.ecrireTopLeft("Go to the parking space", 0, true);

        if (Config.currentMISSION != null)
        {
            // When a mission is set, an opt1 of 0 or 1 writes a further goal message after the
            // default one.
            if (Config.currentMISSION.opt1 == 0f)
                myWrite.ecrireTopLeft("Find the hiding spot", 0, true);
            if (Config.currentMISSION.opt1 == 1f)
                myWrite.ecrireTopLeft("Locate the wreckage", 0, true);
        }
    }

    public void MissionOK()
    {
        // Thresholds are inclusive: with star3 of 5 and star2 of 3, a score of 4 gives 2 stars and
        // a score of 5 gives 3.
        if (Config.currentScore >= Config.currentMISSION.star3)
            Config.winNbStar = 3;
        else if (Config.currentScore >= Config.currentMISSION.star2)
            Config.winNbStar = 2;
        else
            Config.winNbStar = 1;
        Config.levelTime = Config.currentScore.ToString();
    }

    public void MissionFailed()
    {
        var manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
        manageMission.LostMission();
    }

    public void getStar()
    {
        audio.Play();
        Config.currentScore++;
    }
}
