/*
 * Runs a follow mission that counts ParkingStar pickups in Config.currentScore through getStar.
 * MissionOK converts the score to stars, treating star3 and star2 as inclusive lower bounds.
 */
using UnityEngine;

public class ParkingMain : MonoBehaviour
{
    private Write myWrite;

    private CarPhysics myPlayer;

    private void Awake()
    {
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
    }

    private void Start()
    {
        Config.levelTime = "0";
        Config.currentScore = 0f;
        Config.currentScore2 = 0f;
        myWrite.ecrireTopLeft("Follow your friend", 0, true);
    }

    public void MissionOK()
    {
        if (Config.currentScore >= Config.currentMISSION.star3)
            Config.winNbStar = 3;
        else if (Config.currentScore >= Config.currentMISSION.star2)
            Config.winNbStar = 2;
        else
            Config.winNbStar = 1;
        Config.levelTime = Config.currentScore.ToString();
    }

    public void getStar()
    {
        audio.Play();
        Config.currentScore++;
    }
}
