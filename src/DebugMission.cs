/*
 * Draws an on-screen debug bar that picks a mission number, moves the cached player car to that
 * mission's respawn point, or clears every PlayerPrefs key.
 */
using UnityEngine;

public class DebugMission : MonoBehaviour
{

	private int nbmission;
	private StartMission[] allLevelPositions;

	
	private Transform myPlayer { get { return CarCache.cachedCar.transform; } }
	
	
	void Start()
	{

		nbmission=1;
		// Mission numbers are one-based indices into these StartMission children, so the usable
		// range is 1 to their count.
		allLevelPositions = GameObject.Find("Missions").GetComponentsInChildren<StartMission>();

	}
	
	void OnGUI()
	{
		
		GUI.depth = 2;
		GUI.skin = Config.guiskin;
		
		// Every control is sized from 5% of the screen width. At 1000 pixels wide, each button is
		// 50 by 15 pixels.
		var computeSize = Screen.width*0.05f;
		
		if (GUI.Button(new Rect(Screen.width/2f,0,computeSize,computeSize*0.3f), "--") && nbmission > 1)
			nbmission--;
		
		if (GUI.Button(new Rect(Screen.width/2f+computeSize*1.1f,0,computeSize,computeSize*0.3f), "++") && nbmission < allLevelPositions.Length)
			nbmission++;
			
		GUI.Label (new Rect(Screen.width/2f+computeSize*2.2f,0,computeSize,computeSize*0.3f), nbmission.ToString(),"GameLabelMission");	
		
		
		if (GUI.Button(new Rect(Screen.width/2f+computeSize*3f,0,computeSize,computeSize*0.3f), "GO"))
		{
			myPlayer.rotation = allLevelPositions[nbmission-1].ReSpawn.rotation;	
			myPlayer.position = allLevelPositions[nbmission-1].ReSpawn.position;
			Config.refreshObjectQualityTime=999f;
		}
		
		
		if (GUI.Button(new Rect(Screen.width/2f+computeSize*4.2f,0,computeSize,computeSize*0.3f), "Reset"))
		{
			PlayerPrefs.DeleteAll();	
		}
	}

}
