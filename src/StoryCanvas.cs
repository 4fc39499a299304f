/*
 * Shows or hides story UI (mission labels, XP reward box, locked-level panels, story and non-story
 * groups) from global Config step and mission state. Static doYourThing finds the "panel_story"
 * canvas if none is cached and calls reInit. showLockedLevel forces an unlock panel visible and
 * starts a 5-second static timer. While the timer runs, Update won't hide the canvas and further
 * showLockedLevel calls return early.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryCanvas : MonoBehaviour {

	public GameObject[] stuff_story;
	public GameObject[] stuff_notStory;
	public GameObject[] missionLabels;

	public GameObject levelTimedUnlockPanel;
	public GameObject levelVehicleBasedUnlockPanel;

	public GameObject xpTextBox;
	public Text XPText;

	/// <summary>
	/// Static, so the no-mission story display is shared by all canvases for the whole run.
	/// </summary>
	public static bool hasShownWelcomeBackAlready = false;

	public static StoryCanvas lastInstance = null;
	
	void Start () {
		xpTextBox.SetActive(false);
	}
	
	public void Update () {
		if (showLockedOverride > 0) {
			showLockedOverride -= Time.deltaTime;

			// Reaching the upgrades step ends the override at once, so the next frame can hide the
			// canvas.
			if (Config.Step == (int)Steps.UPGRADES) {
				showLockedOverride = 0;
			}


			if (showLockedOverride <= 0) {
				showLockedOverride = 0;
			}
		}
		else
		{
			if (Config.Step == (int)Steps.INTRO || Config.Step == (int)Steps.UPGRADES) {
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// doShow is ignored; only a nonzero mission ID shows the box.
	/// </summary>
	public void showXPPanel(bool doShow, int inMissionID) {

		if (inMissionID == 0) {
			xpTextBox.gameObject.SetActive(false);
		}
		else
		{
			xpTextBox.gameObject.SetActive(true);
			XPText.text = "Reward: " + XPManager.getFormattedXPStringForLevel(inMissionID);
		}
	}

	public static int lastStep;

	/// <summary>
	/// Seconds left in the locked-level override.
	/// </summary>
	public static float showLockedOverride = 0;
	public void showLockedLevel(int inLevel, bool vehicleRequired = false) {
		if (showLockedOverride > 0) {
			return;
		}

		// Story mode is forced off, which hides the panels and labels. Then one panel is enabled,
		// and both groups are shown anyway.
		reInit(true, false);
		if (vehicleRequired) {
			levelVehicleBasedUnlockPanel.gameObject.SetActive(true);
			showXPPanel(false, 0);
		}
		else
		{
			levelTimedUnlockPanel.gameObject.SetActive(true);
			showXPPanel(true, inLevel);
		}
		showLockedOverride = 5;
		showStoryStuff(true);
		showNonStoryStuff(true);
	}


	public void reInit(bool doOverride = false, bool overrideValue = false)
	{
		Debug.Log("reinit call " + doOverride + " " + overrideValue);
		bool showStory = Config.showStory;

		if (doOverride) {
			showStory = overrideValue;
		}
				
		int currentMissionID = 0;

		if (showStory) {
			gameObject.SetActive(true);

			levelTimedUnlockPanel.SetActive(false);
			levelVehicleBasedUnlockPanel.SetActive(false);

			if (Config.currentMISSION != null) {
				currentMissionID = Config.currentMISSION.Id;

				//dont show strings unless we're actually in the mission
				if (Config.MissionStep != Config.mstepLoading && Config.MissionStep != Config.mstepInGame) {
					currentMissionID = 0;
				}
			}

			// With no active mission, the story shows only the first time; later calls hide it.
			if (currentMissionID == 0) {
				if (hasShownWelcomeBackAlready){
					showStory = false;
				}
				hasShownWelcomeBackAlready = true;
			}

			for (int i = 0; i < missionLabels.Length; i++)
			{
				// A label's index equals its mission ID, so label 0 is the no-mission label.
				missionLabels[i].SetActive(i == currentMissionID);
			}
		}
		else
		{
			levelTimedUnlockPanel.SetActive(false);
			levelVehicleBasedUnlockPanel.SetActive(false);


			//Hide all main mission hints
			for (int i = 0; i < missionLabels.Length; i++)
			{
				missionLabels[i].SetActive(false);
			}

		}


		showXPPanel((currentMissionID != 0), currentMissionID);
						
		// A no-mission story display calls the last started mission's levelCompleteCallback.
		if (currentMissionID == 0 && showStory && ManageMission.lastStartedMission != null) {
			ManageMission.lastStartedMission.levelCompleteCallback();
		}

		
		showStoryStuff(showStory);
		showNonStoryStuff(showStory);
	}

	public static void doYourThing(bool doOverride = false, bool overrideValue = false) {

		if (lastInstance == null) {
			Debug.Log("No story canvas.. checking manually");
			GameObject go = GameObject.Find("panel_story");
			if (go != null) {
				lastInstance = go.GetComponent<StoryCanvas>();
			}
			Debug.Log("Canvas is now " + lastInstance);
		}

		if (lastInstance != null) {
			lastInstance.reInit(doOverride, overrideValue);
		}
	}
	
	public void showStoryStuff(bool inValue) {
		foreach (GameObject go in stuff_story)
		{
			go.SetActive(inValue);
		}
	}

	public void showNonStoryStuff(bool inValue) {
		foreach (GameObject go in stuff_notStory)
		{
			go.SetActive(inValue);
		}
	}

}
