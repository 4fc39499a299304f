// Job 8, the mission flow: a mission start, the loading screen, Go, win or loss, retry and abort.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionFlowTests
{
	/// <summary>
	/// Looks up the ManageMission on the "Missions" object on every access, so each test reaches
	/// the instance of the scene it has just loaded.
	/// </summary>
	static ManageMission Manage { get { return Play.Find<ManageMission>("Missions"); } }
	/// <summary>
	/// Counts live objects named "M", the id, then "-prefab" (id 1 gives "M1-prefab"); 1 means the
	/// mission is loaded once and 0 that leaving removed it.
	/// </summary>
	static int Prefabs(int id) { return Engine.AllObjects().Count(o => o.name == "M" + id + "-prefab"); }
	/// <summary>
	/// True only when the object exists and is active in the hierarchy, so an object under an
	/// inactive parent counts as hidden.
	/// </summary>
	static bool Shown(string name) { var go = GameObject.Find(name); return go != null && go.activeInHierarchy; }

	// One timed input, its times counted from now.
	internal static List<TimedInput> Soon(string kind, string what, float from, float to)
	{
		// Both times are absolute realtimeSinceStartup values: called at 10 s with 1f and 1.5f,
		// the input lasts from 11 to 11.5.
		return new List<TimedInput> { new TimedInput { kind = kind, what = what, from = Time.realtimeSinceStartup + from, to = Time.realtimeSinceStartup + to } };
	}
	// The car touches a mission start; the loading screen comes up and its Go button after the loading animation.
	static void Touch(int id, float seconds = 7f) { Game.Run(seconds, Soon("touch", "StartMission" + id, 1f, 1.5f)); }
	static void Go() { Game.Click("GoButton"); Game.Run(0.5f); }
	/// <summary>
	/// The star count is set before WinMission, because the win reads it into the saved and total
	/// stars checked afterwards.
	/// </summary>
	static void Win(int stars) { Config.winNbStar = stars; Manage.WinMission(); Game.Run(1.5f); }

	[Fact]
	public void TouchGoWinAndEndSavesStarsAndXpAndReturnsToFreeRoam()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		// Keeps the car from before Go, so the check after Go can show it was replaced: the old
		// reference compares equal to null while a new car is cached.
		var car = CarCache.cachedCar;
		Touch(1);
		Assert.Equal("Muddy Delivery", Play.Find<Text>("NameMission").text);
		Assert.True(Shown("GoButton"));
		Go();
		Assert.Equal(2, Config.MissionStep);
		Assert.Equal(1, Prefabs(1));
		Assert.True(car == null && CarCache.cachedCar != null);
		Assert.Equal("Reward: 10XP", Play.Find<Text>("XPText").text);
		Win(2);
		Assert.True(Shown("WinEndButton"));
		Assert.Equal(2, PlayerPrefs.GetInt("mission_1"));
		Assert.Equal(2, Config.STARS);
		Assert.Equal(1, PlayerPrefs.GetInt("level_completed_1"));
		Game.Click("WinEndButton");
		Game.Run(0.2f);
		// XP is added only after the end button, not at the win itself.
		Assert.Equal(10, PlayerPrefs.GetInt("totalxp"));
		Assert.Equal("Gained +10XP!", Play.Find<Text>("GainedText").text);
		Assert.Equal(0, Prefabs(1));
		Assert.Equal(0, Config.MissionStep);
		Assert.True(Shown("StartMission1"));
	}

	[Fact]
	public void AWinKeepsTheBestStarsAndRetryLoadsOnePrefab()
	{
		Play.Fresh();
		// Saved best 1 and total 5: a 3-star win adds only the difference, 5 + (3 − 1) = 7, and
		// the later 2-star win changes neither value.
		PlayerPrefs.SetInt("mission_1", 1); PlayerPrefs.SetInt("stars", 5);
		Game.Load("FreeFlight");
		Touch(1); Go();
		Win(3);
		Assert.Equal(3, PlayerPrefs.GetInt("mission_1"));
		Assert.Equal(7, Config.STARS);
		Game.Click("WinRetryButton");
		// Retry reopens the loading screen; 4.5 s lets Go come back before it is pressed.
		Game.Run(4.5f);
		Go();
		Assert.Equal(1, Prefabs(1));
		Win(2);
		Assert.Equal(3, PlayerPrefs.GetInt("mission_1"));
		Assert.Equal(7, PlayerPrefs.GetInt("stars"));
	}

	[Fact]
	public void ALossRetriesWithoutStackingAndAbortReturnsTheCar()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		Touch(1); Go();
		Manage.LostMission();
		Game.Run(0.1f);
		Assert.Equal("Retry Mission", Play.Find<Text>("myRetry").text);
		Game.Click("LostRetryButton");
		Game.Run(4.5f);
		Go();
		Assert.Equal(1, Prefabs(1));
		Manage.LostMission();
		Game.Click("LostAbortButton");
		Game.Run(0.1f);
		Assert.Equal(0, Prefabs(1));
		Assert.Equal(0, Config.MissionStep);
		Assert.Equal(Manage.getMissionByID(1).ReSpawn.position, CarCache.cachedCar.transform.position);
	}

	[Fact]
	public void AbortFromThePauseBoxAndByEscapeOnTheLoadingScreen()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		Touch(1); Go();
		// Escape during play opens the pause box, Step 3; aborting from it must also restore the
		// time scale to 1.
		Game.Run(0.2f, Soon("key", "Escape", 0.05f, 0.1f));
		Assert.Equal(3, Config.Step);
		Game.Click("AbortButton");
		Game.Run(0.1f);
		Assert.Equal(0, Prefabs(1));
		Assert.Equal(0, Config.MissionStep);
		Assert.Equal(1f, Time.timeScale);
		// After only 3 s the loading screen is up, and Escape there closes it without starting the
		// mission, back to Step 1.
		Touch(1, 3f);
		Assert.True(Shown("NameMission"));
		Game.Run(0.2f, Soon("key", "Escape", 0.05f, 0.1f));
		Assert.False(Shown("NameMission"));
		Assert.Equal(0, Config.MissionStep);
		Assert.Equal(1, Config.Step);
	}

	[Fact]
	public void LockedMissionsDoNotStartUntilUnlocked()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		// Loading the scene schedules a notification with id 1 and a delay of 1800 seconds.
		var note = LocalNotification.Notifications.Last();
		Assert.Equal(1, note.id);
		Assert.Equal(1800, note.delaySeconds);
		Touch(14, 6f);
		Assert.Equal(0, Config.MissionStep);
		Assert.True(Shown("levelVehicleBasedUnlockPanel"));
		Touch(21, 3f);
		Assert.Equal(0, Config.MissionStep);
		Assert.True(Shown("levelTimedUnlockPanel"));
		Assert.False(Shown("NameMission"));
		// With finishedLevel_10 set, mission 14 is no longer locked and the same touch reaches the
		// loading screen.
		PlayerPrefs.SetInt("finishedLevel_10", 1);
		Touch(14, 3f);
		Assert.Equal(1, Config.MissionStep);
	}
}
