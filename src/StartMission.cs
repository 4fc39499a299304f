/*
 * Runs a mission trigger in the world: when a layer-8 collider stays inside it, the mission is
 * unlocked and no mission step is active, it turns off its particle effects and asks the parent
 * ManageMission to pre-launch it. Unlocking can depend on a required vehicle, on a timer for
 * special XP missions kept in PlayerPrefs under "unlock_time_level_" plus ID, or on a static debug
 * override. firstRun starts that timer if none is stored, and levelCompleteCallback awards scaled
 * XP, marks the level finished and restarts the timer for special missions. OnEnable refreshes the
 * stars and label, and for special missions Update calls it every frame so the countdown stays
 * current.
 */
using UnityEngine;

public class StartMission : MonoBehaviour {

	[Header("Config")]
	public GameObject[] HideObject_M;
	public float Speed_M;
	public bool spawnSubVehicle;
	public int subVehicleID;
	public int loadCarID;
	public int eventID;
	public bool isSpecialXPMission;
	public int requiresUnlockedVehicle;
	public int timeToUnlockInMinutes;
	[Header("ID")]
	public int ID = 1;
	public string Desc = string.Empty;
	public float CamAngleY = 12f;
	public int xp = 1;
	public string notificationString = "Special XP mission #1 is unlocked!";

	[Header("Private")]
	public MinimapData _myMinimapData;
	public ParticleSystem emit1, emit2;
	public Renderer Star1, Star2, Star3;
	public TextMesh Text;
	public TextMesh xpText;
	ManageMission manageMission;
	int nbStar;
	int nbEnter;
	public bool isGoingOn;
	public Transform ReSpawn;
	public Transform SpawnStart;
	public int nbMission;
	public bool finishMissionAtNextMission;

	[Header("Debug (Readonly)")]
	public int initTime;
	public int unlockTime;

	
	/// <summary>
	/// Seconds during which isUnlocked returns true for any mission that reaches that check; each
	/// isUnlocked call subtracts Time.deltaTime, so it drains faster when isUnlocked runs several
	/// times per frame.
	/// </summary>
	public static float debugOverride = 0; // timer


	/// <summary>
	/// Creates the MinimapData on first access, so callers never receive null.
	/// </summary>
	public MinimapData myMinimapData 
	{
		get
		{
			if (_myMinimapData == null)
				_myMinimapData = new MinimapData();

			return _myMinimapData;
		}
	}
	
	public void levelCompleteCallback()
	{
		Debug.Log("level complete callback");

		if (isSpecialXPMission)
		{
			installEvent(false);
		}
		
		// Both lines use getScaledXP; if xp is 3 and the multiplier were 2, the pending message
		// and the added total are each 6.
		GainedXPCanvas.pendingXPMessage = getScaledXP();
		Config.totalXP += getScaledXP();
		
		PlayerPrefs.SetInt("finishedLevel_" + ID, 1);
		PlayerPrefs.Save();

	}
	
	public void installEvent(bool inDoPushNotification)
	{
		Debug.Log("installing event " +inDoPushNotification);
		initTime = Utils.unixTime();
		// Unlock time is in Unix seconds; for example, 90 minutes gives initTime + 5400.
		unlockTime = initTime + (timeToUnlockInMinutes * 60);

		PlayerPrefs.SetInt("unlock_time_level_" + ID, unlockTime);
		PlayerPrefs.Save();
		
		if (inDoPushNotification)
		{
			// The notification delay is the same number of seconds as the stored unlock offset.
			LocalNotification.SendNotification(eventID, timeToUnlockInMinutes*60, "+" + XPManager.getFormattedXPStringForLevel(ID), notificationString, new Color32( 0xff, 0xff, 0xff, 255 ), true, true, true, "", LocalNotification.NotificationExecuteMode.Inexact);
		}
	}
	
	// Use this for initialization
	void Awake ()
	{

		manageMission = GetComponentInParent<ManageMission>();
		// One-based position of this mission.
		nbMission = Utils.MissionGetPosFromId(ID)+1;

	}
	
	public void firstRun()
	{
		if (isSpecialXPMission)
		{
			initTime = Utils.unixTime();
			// A stored value of 0 means no timer exists yet, so the timer is installed with a
			// notification; otherwise the stored time carries over between sessions.
			unlockTime = PlayerPrefs.GetInt("unlock_time_level_" + ID, 0);
			if (unlockTime == 0)
				installEvent(true);
		}
	}

	public int getScaledXP()
	{
		return xp * XPManager.defaultXPMultiplier;
	}
	
	public bool isUnlocked()
	{
		// A non-special mission whose requiresUnlockedVehicle is 0 or 1 is unlocked at once,
		// before the debug override is touched.
		if (!isSpecialXPMission)
			if (requiresUnlockedVehicle == 0 || requiresUnlockedVehicle == 1)
			{
				return true;
			}

		if (debugOverride > 0)
		{
			debugOverride -= Time.deltaTime;
			if (debugOverride < 0)
				debugOverride = 0;
			
			return true;
		}

		// When a vehicle is required, its unlock state alone decides, so the timer check below is
		// skipped.
		if (requiresUnlockedVehicle > 0)
		{
			if (CarInfo.getCarDetails(requiresUnlockedVehicle).isUnlocked())
				return true;
			else 
				return false;
		}


		if (isSpecialXPMission)
		{
			int unixTime = Utils.unixTime();
			if (unixTime < unlockTime)
				return false;
		}
		
		
		return true;
	}
	
	// Beginning of trigger
	void OnTriggerEnter(Collider check)
	{
		if(check.gameObject.layer == 8)
		{
			nbEnter ++;
		}
	}
	
	// In the trigger
	void OnTriggerStay(Collider check)
	{
		// The lock panel appears on every stay callback for any collider, since the layer is not
		// checked until later.
		if (isUnlocked() == false)
		{
			if (StoryCanvas.lastInstance != null)
			{
				StoryCanvas.lastInstance.showLockedLevel(ID, (requiresUnlockedVehicle > 0));
				FindUnlockedLevel.requiredvehicle = loadCarID;
			}
			return;
		}

		// Launching is only allowed while the global step is stepInGame or stepInGameButNotReady.
		if(Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
			return;


		// isGoingOn blocks a relaunch while the player stays inside; OnTriggerExit or OnEnable
		// clears it.
		if(check.gameObject.layer == 8 && Config.MissionStep == Config.mstepNone && isGoingOn == false)
		{
			emit1.enableEmission = false;
			emit2.enableEmission = false;
			
			// Launches immediately, not through the 0.2 second startDelayed path.
			startDelayed_Invoke();
		}


	}

	void Update()
	{
		// has constantly updating timer
		if (isSpecialXPMission)
			OnEnable();
	}
	
	void OnEnable()
	{
		nbEnter = 0;
		emit1.enableEmission = true;
		emit2.enableEmission = true;
		isGoingOn = false;
		
		// Stars are indexed by mission position; any count above 2 lights all three.
		nbStar = manageMission.tabStar[Utils.MissionGetPosFromId(ID)];
		
		if(nbStar == 0)
		{
			Star1.material = manageMission.StarOff;
			Star2.material = manageMission.StarOff;
			Star3.material = manageMission.StarOff;
		}
		else if(nbStar == 1)
		{
			Star1.material = manageMission.StarOn;
			Star2.material = manageMission.StarOff;
			Star3.material = manageMission.StarOff;
		}
		else if(nbStar == 2)
		{
			Star1.material = manageMission.StarOn;
			Star2.material = manageMission.StarOn;
			Star3.material = manageMission.StarOff;
		}
		else
		{
			Star1.material = manageMission.StarOn;
			Star2.material = manageMission.StarOn;
			Star3.material = manageMission.StarOn;
		}


		xpText.text = "+"+XPManager.getFormattedXPStringForLevel(ID);

		if (isUnlocked() == true)
		{
			Text.text = Config.getMissionNumber(ID).line1;
		}
		else
		{
			if (isSpecialXPMission)
			{
				// For example, 3725 seconds left shows "01h 02m 05s"; TimeSpan.Hours excludes
				// whole days.
				System.TimeSpan remaining = System.TimeSpan.FromSeconds(unlockTime - Utils.unixTime());
				string answer = string.Format("{0:D2}h {1:D2}m {2:D2}s", 
				                              remaining.Hours, 
				                              remaining.Minutes, 
				                              remaining.Seconds);
				
				Text.text = answer;
			}

			// When a vehicle is required, this label replaces the countdown text.
			if (requiresUnlockedVehicle > 0)
			{
				Text.text = "Not yet!";

			}

		}
	}

	
	// Going out of the trigger
	void OnTriggerExit(Collider check)
	{
		if(check.gameObject.layer == 8)
		{
			nbEnter --;
			
			// Clamped to zero so extra exits cannot leave a negative count.
			if(nbEnter <= 0)
			{
				nbEnter = 0;
				emit1.enableEmission = true;
				emit2.enableEmission = true;
				isGoingOn = false;
			}
		}
	}

	public void startDelayed()
	{
		Invoke ("startDelayed_Invoke", 0.2f);
	}

	public void startDelayed_Invoke() 
	{
		GetComponentInParent<ManageMission>().PreLaunchMission(this);

		isGoingOn = true;
		
		if (spawnSubVehicle)
		{
			// Records this mission as the launcher for the sub-vehicle logic.
			Deparent.launchedBy = this;
		}
	}
}
