/*
 * Fail trigger for the player (layer 8) during play. It calls the failure method of each mission
 * handler found at Awake: DodgeMain, SanglierMain, BirdExt, ParcoursMain and CheckMain on the
 * Mission object, and RaceCheckpoint on Parcours.
 */
using UnityEngine;

public class FallBridge : MonoBehaviour 
{

	private DodgeMain myDodgeMain;
	private SanglierMain mySanglierMain;
	private BirdExt myBirdExt;
	private ParcoursMain myParcoursMain;
	private RaceCheckpoint myRaceCheckpoint;
	private CheckMain myCheckMain;

    void Awake()
    {
        // Each lookup gives null when the Mission object lacks that component, and the trigger
        // calls only the handlers that were found.
        myDodgeMain = GameObject.Find("Mission").GetComponent(typeof(DodgeMain)) as DodgeMain;
        mySanglierMain = GameObject.Find("Mission").GetComponent(typeof(SanglierMain)) as SanglierMain;
        myBirdExt = GameObject.Find("Mission").GetComponent(typeof(BirdExt)) as BirdExt;
        myParcoursMain = GameObject.Find("Mission").GetComponent(typeof(ParcoursMain)) as ParcoursMain;

        // Parcours is optional, and without it myRaceCheckpoint stays null.
        if (GameObject.Find("Parcours") != null)
        {
            myRaceCheckpoint = GameObject.Find("Parcours").GetComponent<RaceCheckpoint>();
        }

        myCheckMain = GameObject.Find("Mission").GetComponent<CheckMain>();

        // Logs which handlers were found.
        Debug.Log("myDodgeMain" + myDodgeMain);
        Debug.Log("mySanglierMain" + mySanglierMain);
        Debug.Log("myBirdExt" + myBirdExt);
        Debug.Log("myParcoursMain" + myParcoursMain);
        Debug.Log("myRaceCheckpoint" + myRaceCheckpoint);
        Debug.Log("myCheckMain" + myCheckMain);
    }

    private void OnTriggerEnter(Collider check)
    {        
        Debug.Log("AA");

        // Falls only count while Config.Step is stepInGame.
        if (Config.Step != Config.stepInGame)
            return;

        Debug.Log("BB");

        if (check.gameObject.layer == 8)
        {
            // One entry can fire several handlers if the Mission object carries more than one of
            // these components.
            if (myDodgeMain != null)
            {
                myDodgeMain.MissionFailed();
            }

            if (mySanglierMain != null)
            {
                mySanglierMain.missionFAILED(true);
            }

            if (myBirdExt != null)
            {
                myBirdExt.missionFAILED();
            }

            if (myParcoursMain != null)
            {
                myParcoursMain.MissionFailed();
            }

            if (myRaceCheckpoint != null)
            {
                myRaceCheckpoint.MissionFailed();
            }

            if (myCheckMain != null)
            {
                myCheckMain.MissionFailed();
            }
        }
    }
}
