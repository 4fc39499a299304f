/*
 * Runs the mission lifecycle: a StartMission trigger begins a mission, the car is moved to its
 * start point, and the mission prefab is loaded from Resources. On start it also swaps in the
 * mission's speed and camera angle. The win, loss, retry and abort handlers undo that and return
 * the player to free roam. State lives in global Config fields (Step, MissionStep, currentMISSION,
 * nbMission, CAR) and in PlayerPrefs keys "mission_<Id>" for stars and "level_completed_<Id>" for
 * completion. The expected order is PreLaunchMission, then onClickLaunchMission, then WinMission
 * or LostMission and one of the end handlers; ClearMission undoes what SetupMission(true) applied.
 */
using System;
using UnityEngine;

public class ManageMission : MonoBehaviour
{
	public Material StarOn;

	public Material StarOff;

	private LoadingMissionGui myLoadingMissionGui;

	private WinGui myWinGui;

	private LostGui myLostGui;

	public StartMission currentMissionStart;

	private GameObject allControl;

	/// <summary>
	/// Where the car stood before a mission. It is recorded in PreLaunchMission and again in
	/// LaunchLoadingMission, and SpawnCar uses it when spawnLastPos is true.
	/// </summary>
	private Quaternion lastRot;

	private Vector3 lastPos;

	private Write myWrite;

	private MapGui myMap;

	private CarControl myCarControl;

	private StarsMain starsMain;

	/// <summary>
	/// Saved star counts, one slot per Config.AllMissions entry in list order. SetStarTab refreshes
	/// it whenever the triggers are reactivated.
	/// </summary>
	public int[] tabStar;

	private GyroManage myGyro;

	private CameraMove myCam;

	public GameObject Radar1;

	public GameObject Radar2;

	public GameObject Radar3;

	[Header("DEBUG")]
	public bool DirectLaunch;

	public StartMission TestMission;

	public bool DontSpawnMission;

	public bool DirectWin;

	public bool DirectLost;

	public StartMission[] allMission;

	[Header("Debug (Readonly")]
	public GameObject skipButton;

	public static ManageMission lastInstance;

	/// <summary>
	/// Holds the trigger passed to PreLaunchMission. It is not cleared when a mission ends, so
	/// later handlers still read its loadCarID and spawnSubVehicle.
	/// </summary>
	public static StartMission lastStartedMission;

	public int maxLevels = 25;

	public int lastCompletedLevelCount;

	/// <summary>
	/// Static copies of the car's maxSpeed and the camera's AngleDefault, taken by
	/// SetupMission(true). Only old_speed is written back on teardown.
	/// </summary>
	public static float old_speed;

	public static float old_CamAngleY;

	/// <summary>
	/// Both properties look up the car through CarCache.cachedCar on every access, so after
	/// CarCache.respawn they follow whatever car is cached. GetComponent also runs each time
	/// playerMove is read.
	/// </summary>
	PlayerMove playerMove
	{
		get
		{
			return myPlayer.GetComponent<PlayerMove>();
		}
	}

	Transform myPlayer
	{
		get
		{
			return CarCache.cachedCar.transform;
		}
	}

	public void showSkipButton()
	{
		Debug.Log("show skip button");
		skipButton.SetActive(true);
	}

	public void hideSkipButton()
	{
		skipButton.SetActive(false);
	}

	public void onClickedSkipIntro()
	{
	}

	/// <summary>
	/// Awake finds scene objects by name with GameObject.Find, which only finds active objects.
	/// MapButton, LoadingMissionBox, WinBox, LostBox, AllControls, Main Camera, MainStars and
	/// IASAdvertWinLost must be active when it runs, and CarCache.cachedCar must already be set.
	/// </summary>
	private void Awake()
	{
		lastInstance = this;
		myMap = GameObject.Find("MapButton").GetComponent<MapGui>();
		allMission = GetComponentsInChildren<StartMission>();
		myLoadingMissionGui = GameObject.Find("LoadingMissionBox").GetComponent<LoadingMissionGui>();
		myWinGui = GameObject.Find("WinBox").GetComponent<WinGui>();
		myLostGui = GameObject.Find("LostBox").GetComponent<LostGui>();
		allControl = GameObject.Find("AllControls");
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myCarControl = myPlayer.GetComponent<CarControl>();
		starsMain = GameObject.Find("MainStars").GetComponent<StarsMain>();
		myGyro = myPlayer.GetComponent<GyroManage>();
		myCam = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
		// The DEBUG direct-launch path sets up TestMission immediately. DirectWin and DirectLost
		// schedule WinMission or LostMission five seconds later, and Start completes the launch.
		if (DirectLaunch)
		{
			currentMissionStart = TestMission;
			int missionIndex = Utils.MissionGetPosFromId(currentMissionStart.ID);
			Config.currentMISSION = Config.AllMissions[missionIndex];
			Config.nbMission = currentMissionStart.nbMission;
			SetupMission(true);
			if (DirectWin)
			{
				Invoke("WinMission", 5f);
			}
			if (DirectLost)
			{
				Invoke("LostMission", 5f);
			}
			if (Config.currentMISSION.isGyrophare)
			{
				myGyro.SetForceGyro(true);
			}
		}
		// tabStar's length follows Config.AllMissions.Count, so InitMissions.setAllMissions has to
		// have filled the list first.
		tabStar = new int[Config.AllMissions.Count];
		SetStarTab();
		GameObject.Find("IASAdvertWinLost").SetActive(false);
		foreach (StartMission startMission in allMission)
		{
			if (startMission != null)
			{
				startMission.firstRun();
			}
		}
	}

	/// <summary>
	/// Outside a direct launch, the car is placed at the nearest trigger's respawn point unless
	/// DontSpawnMission is set.
	/// </summary>
	private void Start()
	{
		if (DirectLaunch)
		{
			onClickLaunchMission();
		}
		else if (!DontSpawnMission)
		{
			SpawnCar(null, false);
		}
	}

	private void SetStarTab()
	{
		for (int i = 0; i < Config.AllMissions.Count; i++)
		{
			tabStar[i] = PlayerPrefs.GetInt("mission_" + Config.AllMissions[i].Id, 0);
		}
	}

	public void PreLaunchMission(StartMission inMission)
	{
		// The guard against mstepLoading ignores a second trigger while a mission is already
		// loading.
		if (Config.MissionStep != Config.mstepLoading)
		{
			allControl.SetActive(false);
			Config.showGUI = false;
			Config.MissionStep = Config.mstepLoading;
			Config.Step = Config.stepLoadingMission;
			audio.Play();
			// The trigger is matched to a catalogue entry by its ID. Config.currentMISSION then
			// stays on that entry for the whole mission, and WinMission records completion under
			// its Id.
			currentMissionStart = inMission;
			int missionIndex = Utils.MissionGetPosFromId(inMission.ID);
			Config.currentMISSION = Config.AllMissions[missionIndex];
			Config.nbMission = inMission.nbMission;
			playerMove.Reset(turn: false);
			// The loading screen appears 1.5 seconds later through LaunchLoadingMission, which
			// records the car's pose again at that moment.
			Invoke("LaunchLoadingMission", 1.5f);
			lastRot = myPlayer.rotation;
			lastPos = myPlayer.position;
			lastStartedMission = inMission;
			if (inMission.spawnSubVehicle)
			{
				Deparent.launchedBy = inMission;
			}
		}
	}

	private void LaunchLoadingMission()
	{
		lastRot = myPlayer.rotation;
		lastPos = myPlayer.position;
		myLoadingMissionGui.showLoadingMission(yes: true, 0);
		myWrite.Clear();
	}

	public void onClickLaunchMission()
	{
		GoogleAnalytics.Instance.LogScreen("Mission " + Config.nbMission);
		myPlayer.rotation = currentMissionStart.SpawnStart.rotation;
		myPlayer.position = currentMissionStart.SpawnStart.position;
		myLoadingMissionGui.showLoadingMission(yes: false, 0);
		ActiveAllMissions(yes: false);
		Config.MissionStep = Config.mstepInGame;
		allControl.SetActive(true);
		Config.showGUI = true;
		if (!DirectLaunch)
		{
			// The prefab is loaded from "mission/M<ID>-prefab" and renamed to drop Unity's
			// "(Clone)" suffix, because ClearMission finds it by that exact name to destroy it.
			// For ID 7 the name is "M7-prefab".
			GameObject missionObject = (GameObject)Instantiate(Resources.Load("mission/M" + currentMissionStart.ID + "-prefab"));
			missionObject.name = "M" + currentMissionStart.ID + "-prefab";
		}
		SetupMission(setup: true);
		myMap.isActive = false;
		if (Config.currentMISSION.isGyrophare)
		{
			myGyro.SetForceGyro(true);
		}
		// Config.CAR takes the mission's loadCarID and the car is respawned with it. The abort and
		// win handlers later respawn using this same Config.CAR value.
		Config.CAR = lastStartedMission.loadCarID;
		CarCache.respawn(Config.CAR);
		if (lastStartedMission.spawnSubVehicle)
		{
			foreach (Deparent deparent in CarCache.cachedCar.GetComponents<Deparent>())
			{
				if (deparent != null)
				{
					deparent.payload();
				}
			}
		}
		Config.Step = Config.stepInGameButNotReady;
		StoryCanvas.doYourThing(doOverride: true, overrideValue: true);
	}

	public void onClickAbortMission()
	{
		// respawned records whether a respawn has already happened. If neither branch below
		// respawned the car, it is placed at the nearest mission trigger.
		bool respawned = false;
		if (Config.MissionStep != Config.mstepNone)
		{
			SpawnCar(currentMissionStart, false);
			ClearMission();
			respawned = true;
		}
		MapGui.mustUpdateMap = true;
		// On the loading screen or the loss screen, pending Invoke calls are cancelled so
		// LaunchLoadingMission cannot fire after the abort.
		if (Config.Step == Config.stepLoadingMission || Config.Step == Config.stepFinFailed)
		{
			CancelInvoke();
			SpawnCar(null, false);
			myLoadingMissionGui.showLoadingMission(yes: false, 0);
			allControl.SetActive(true);
			Config.showGUI = true;
			Config.Step = Config.stepInGame;
			respawned = true;
		}
		if (lastStartedMission != null && lastStartedMission.spawnSubVehicle)
		{
			CarCache.respawn(Config.CAR);
		}
		if (!respawned)
		{
			SpawnCar(null, false);
		}
	}

	private void ClearMission()
	{
		SetupMission(setup: false);
		Destroy(GameObject.Find("M" + currentMissionStart.ID + "-prefab"));
		myMap.isActive = true;
	}

	public void SpawnCar(StartMission spawn, bool spawnLastPos)
	{
		if (spawnLastPos)
		{
			myPlayer.rotation = lastRot;
			myPlayer.position = lastPos;
			Camera.main.GetComponent<CameraMove>().currentHeight = lastPos.y + 30f;
		}
		else if (spawn)
		{
			myPlayer.rotation = spawn.ReSpawn.rotation;
			myPlayer.position = spawn.ReSpawn.position;
			Camera.main.GetComponent<CameraMove>().currentHeight = spawn.ReSpawn.position.y + 30f;
		}
		else
		{
			// bestDistance starts at 10000, so allMission[0].ReSpawn is kept unless some trigger's
			// DistanceFast value is below that. For example, with values 500, 120 and 900, the
			// trigger at 120 wins.
			float bestDistance = 10000f;
			Transform reSpawn = allMission[0].ReSpawn;
			foreach (StartMission startMission in allMission)
			{
				float distance = Utils.DistanceFast(myPlayer.position, startMission.ReSpawn.position);
				if (distance < bestDistance)
				{
					bestDistance = distance;
					reSpawn = startMission.ReSpawn;
				}
			}
			myPlayer.rotation = reSpawn.rotation;
			myPlayer.position = reSpawn.position;
			GameObject.Find("Main Camera").GetComponent<CameraMove>().currentHeight = reSpawn.position.y + 30f;
			Config.refreshObjectQualityTime = 999f;
		}
		Config.refreshObjectQualityTime = 999f;
		myWrite.Clear();
		// Every spawn path ends in free roam: MissionStep returns to mstepNone, triggers and stars
		// are reactivated, and car velocities and camera overrides are reset.
		Config.MissionStep = Config.mstepNone;
		ActiveAllMissions(yes: true);
		playerMove.Reset(turn: false);
		myPlayer.rigidbody.velocity = Vector3.zero;
		myPlayer.rigidbody.angularVelocity = Vector3.zero;
		CarControl.resetCameraOverrides();
	}

	/// <summary>
	/// Walks ids 1 to maxLevels in PlayerPrefs: a stored 0 makes the result false, a 1 is counted,
	/// and any other value does neither. With 24 keys at 1 and one at 0, it returns false and
	/// lastCompletedLevelCount becomes 24.
	/// </summary>
	public bool areAllLevelsComplete()
	{
		bool result = true;
		int completedCount = 0;
		for (int i = 1; i <= maxLevels; i++)
		{
			int levelCompleted = PlayerPrefs.GetInt("level_completed_" + i, 0);
			if (levelCompleted == 0)
			{
				result = false;
			}
			if (levelCompleted == 1)
			{
				completedCount++;
			}
		}
		lastCompletedLevelCount = completedCount;
		return result;
	}

	public void WinMission()
	{
		// Checking completion before and after saving the current Id means "user_completed_game"
		// is logged only on the win that fills the last missing level.
		bool wasComplete = areAllLevelsComplete();
		PlayerPrefs.SetInt("level_completed_" + Config.currentMISSION.Id, 1);
		PlayerPrefs.Save();
		bool isComplete = areAllLevelsComplete();
		if (isComplete && !wasComplete)
		{
			GoogleAnalytics.Instance.LogScreen("user_completed_game");
		}
		GoogleAnalytics.Instance.LogEvent("Level Complete", "NumComplete", string.Empty, lastCompletedLevelCount);
		Config.Step = Config.stepWinMission;
		Config.MissionStep = Config.mstepEnd;
		myWinGui.showWin(yes: true);
		playerMove.Reset(turn: true);
		allControl.SetActive(false);
		Config.showGUI = false;
	}

	public void onClickWinEndMission()
	{
		if (lastStartedMission != null)
		{
			lastStartedMission.levelCompleteCallback();
		}
		MapGui.mustUpdateMap = true;
		// With finishMissionAtNextMission set, a win moves the player to the respawn point of the
		// trigger whose ID is one higher, or leaves the player in place if no trigger has that ID.
		// onClickLostEndAbort uses the trigger's own ID instead.
		if (currentMissionStart != null && currentMissionStart.finishMissionAtNextMission)
		{
			int currentId = currentMissionStart.ID;
			foreach (StartMission startMission in allMission)
			{
				if (startMission.ID == currentId + 1)
				{
					playerMove.transform.position = startMission.ReSpawn.position;
					playerMove.transform.rotation = startMission.ReSpawn.rotation;
					break;
				}
			}
		}
		myWinGui.showWin(yes: false);
		ClearMission();
		myWrite.Clear();
		Config.Step = Config.stepInGameButNotReady;
		Config.MissionStep = Config.mstepNone;
		ActiveAllMissions(yes: true);
		allControl.SetActive(true);
		Config.showGUI = true;
		GainedXPCanvas.showGainedXPStatic();
		if (lastStartedMission != null && lastStartedMission.spawnSubVehicle)
		{
			CarCache.respawn(Config.CAR);
		}
	}

	public void LostMission()
	{
		Config.Step = Config.stepFinFailed;
		Config.showGUI = false;
		allControl.SetActive(false);
		playerMove.Reset(turn: false);
		myLostGui.showLost(yes: true);
	}

	public void onClickLostEndRetry()
	{
		MapGui.mustUpdateMap = true;
		myLostGui.showLost(yes: false);
		// Any MissionStep other than mstepNone means a mission is still set up, so retry reloads
		// it. Otherwise the car just returns to the nearest trigger.
		if (Config.MissionStep != Config.mstepNone)
		{
			sub_retryMission();
			return;
		}
		SpawnCar(null, false);
		Config.showGUI = true;
		Config.Step = Config.stepInGame;
		allControl.SetActive(true);
	}

	public void onClickLostEndAbort()
	{
		MapGui.mustUpdateMap = true;
		if (currentMissionStart != null && currentMissionStart.finishMissionAtNextMission)
		{
			int currentId = currentMissionStart.ID;
			foreach (StartMission startMission in allMission)
			{
				if (startMission.ID == currentId)
				{
					playerMove.transform.position = startMission.ReSpawn.position;
					playerMove.transform.rotation = startMission.ReSpawn.rotation;
					break;
				}
			}
		}
		myLostGui.showLost(yes: false);
		onClickAbortMission();
	}

	public void onClickRetryMission()
	{
		MapGui.mustUpdateMap = true;
		myWinGui.showWin(yes: false);
		sub_retryMission();
	}

	/// <summary>
	/// There is no 1.5 second delay here, unlike PreLaunchMission: the mission is torn down and the
	/// loading screen is shown at once. The car's current pose is recorded as lastPos and lastRot.
	/// </summary>
	private void sub_retryMission()
	{
		ClearMission();
		Config.MissionStep = Config.mstepLoading;
		Config.Step = Config.stepLoadingMission;
		LaunchLoadingMission();
	}

	public void onClickPauseRetry()
	{
		if (PauseGui.lastInstance != null)
		{
			PauseGui.lastInstance.askForPause(areWeReturningToTheGame: false);
		}
		if (myPlayer != null)
		{
			myPlayer.rigidbody.velocity = Vector3.zero;
			myPlayer.rigidbody.angularVelocity = Vector3.zero;
		}
		sub_retryMission();
	}

	public void onClickPauseAbort()
	{
		if (PauseGui.lastInstance != null)
		{
			PauseGui.lastInstance.askForPause(areWeReturningToTheGame: true);
			PauseGui.lastInstance.myMissions.onClickAbortMission();
		}
	}

	/// <summary>
	/// Disables controls and shows a message; 1.8 seconds later LoadingFuelStart replaces it with
	/// loading screen variant 1. onClickLoadingRefuelEnd then returns to play.
	/// </summary>
	public void LoadingRefuel()
	{
		allControl.SetActive(false);
		Config.showGUI = false;
		Config.Step = Config.stepRefuel;
		playerMove.Reset(turn: false);
		myWrite.ecrireLimit(write: true, "Need gas !");
		Invoke("LoadingFuelStart", 1.8f);
	}

	private void LoadingFuelStart()
	{
		myWrite.ecrireLimit(write: false, string.Empty);
		myLoadingMissionGui.showLoadingMission(yes: true, 1);
	}

	public void onClickLoadingRefuelEnd()
	{
		myLoadingMissionGui.showLoadingMission(yes: false, 1);
		Config.Step = Config.stepInGameButNotReady;
		Config.MissionStep = Config.mstepNone;
		allControl.SetActive(true);
		Config.showGUI = true;
	}

	/// <summary>
	/// Passing true first rereads stars with SetStarTab, so tabStar reflects any stars saved during
	/// the mission that just ended.
	/// </summary>
	private void ActiveAllMissions(bool yes)
	{
		if (yes)
		{
			SetStarTab();
			foreach (StartMission startMission in allMission)
			{
				startMission.gameObject.SetActive(value: true);
			}
		}
		else
		{
			foreach (StartMission startMission in allMission)
			{
				startMission.gameObject.SetActive(value: false);
			}
		}
		starsMain.ActiveAllStars(yes);
	}

	/// <summary>
	/// A Speed_M of 0 leaves maxSpeed alone on both setup and teardown; a nonzero value replaces it
	/// and is later undone from old_speed. Objects are hidden only when the array is non-empty but
	/// are reshown whenever it is non-null. Teardown sets the camera to myCam.AngleDefault, not
	/// old_CamAngleY.
	/// </summary>
	private void SetupMission(bool setup)
	{
		if (setup)
		{
			old_speed = myCarControl.maxSpeed;
			old_CamAngleY = myCam.AngleDefault;
			if (currentMissionStart.HideObject_M != null && currentMissionStart.HideObject_M.Length > 0)
			{
				foreach (GameObject hideObject in currentMissionStart.HideObject_M)
				{
					hideObject.SetActive(value: false);
				}
			}
			if (currentMissionStart.Speed_M != 0f)
			{
				myCarControl.maxSpeed = currentMissionStart.Speed_M;
			}
			myCam.SetVerticalAngle(currentMissionStart.CamAngleY);
		}
		else
		{
			if (currentMissionStart.HideObject_M != null)
			{
				foreach (GameObject hideObject in currentMissionStart.HideObject_M)
				{
					hideObject.SetActive(value: true);
				}
			}
			if (currentMissionStart.Speed_M != 0f)
			{
				myCarControl.maxSpeed = old_speed;
			}
			myCam.SetVerticalAngle(myCam.AngleDefault);
		}
	}

	public StartMission getMissionByID(int inID)
	{
		foreach (StartMission startMission in allMission)
		{
			if (startMission != null && startMission.ID == inID)
			{
				return startMission;
			}
		}
		return null;
	}
}
