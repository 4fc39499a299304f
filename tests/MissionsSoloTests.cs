// Jobs 9, 12, 15 and 16: delivery, checkpoints and towing, obstacle course and smash, played through
// the FreeFlight scene from the mission start to a win or a loss.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionsSoloTests
{
	// Touch the mission start, wait for Go, press it, then a touch of throttle starts play (Step 1).
	static void Start(int id)
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		// Input text is "kind:name@from-to" with times from Time.time; the start is touched from 1
		// to 1.5 s and 7 s leaves time for Go to appear.
		Game.Run(7f, new List<TimedInput> { TimedInput.Parse("touch:StartMission" + id + "@" + (Time.time + 1f) + "-" + (Time.time + 1.5f)) });
		Game.Click("GoButton");
		// A throttle from 0.1 to 0.2 s after Go must move play to Step 1.
		Game.Run(0.5f, new List<TimedInput> { TimedInput.Parse("axis:Vertical=1@" + (Time.time + 0.1f) + "-" + (Time.time + 0.2f)) });
		Assert.Equal(1, Config.Step);
	}
	/// <summary>
	/// Each touch is followed by 0.1 s so it is handled before the next.
	/// </summary>
	static void Touch(params string[] names) { foreach (var n in names) { Game.Touch(n); Game.Run(0.1f); } }
	/// <summary>
	/// The three checkpoints in order, then the end, then 2.5 s for the result screen.
	/// </summary>
	static void Finish() { Touch("Check1", "Check2", "Check3", "EndMission"); Game.Run(2.5f); }
	static bool Shown(string name) { var go = GameObject.Find(name); return go != null && go.activeInHierarchy; }
	// The logs settling on the truck bed, or falling off it, as the physics would report them.
	static void Logs(string phase, params int[] boxes)
	{
		// The box names are lowercase "carrybox", and each is triggered against BoxContainer with
		// phase "Enter" or "Exit".
		foreach (var i in boxes) Engine.Trigger(GameObject.Find("carrybox" + i), GameObject.Find("BoxContainer"), phase);
	}

	[Fact]
	public void DeliveryOfThreeLogsAlongTheCheckpointsWinsTwoStars()
	{
		Start(1);
		var bed = GameObject.Find("BoxContainer");
		Assert.Same(CarCache.cachedCar.transform.Find("pos_boxtrigger"), bed.transform.parent);
		// Four logs settle and one falls, leaving a score of 3, no warning at the end, 2 stars and
		// levelTime "3".
		Logs("Enter", 1, 2, 3, 4);
		Logs("Exit", 4);
		Assert.Equal(3f, Config.currentScore);
		Assert.False(Play.Find<Clignote>("EndMission").isWarning);
		Finish();
		Assert.True(Shown("WinEndButton"));
		Assert.Equal(2, PlayerPrefs.GetInt("mission_1"));
		Assert.Equal("3", Config.levelTime);
	}

	[Fact]
	public void DeliveryIsLostWhenEveryLogFalls()
	{
		Start(13);
		Logs("Enter", 1, 2, 3, 4);
		// When every log has fallen the mission is lost at once, Step 6 with "Failed!".
		Logs("Exit", 1, 2, 3, 4);
		Game.Run(0.1f);
		Assert.Equal(6, Config.Step);
		Assert.True(Shown("LostRetryButton"));
		Assert.Equal("Failed!", Config.levelTime);
	}

	[Fact]
	public void TowingHitchesTheBuggyAndAConeCostsTheThirdStar()
	{
		Start(9);
		var buggy = GameObject.Find("Buggy");
		Assert.Null(buggy.transform.parent);
		Assert.Same(buggy.GetComponent<Rigidbody>(), CarCache.cachedCar.GetComponent<ConfigurableJoint>().connectedBody);
		// The same cone twice counts once and Grass not at all, leaving a score of 2 and 2 stars.
		Touch("Cone1", "Cone1", "Grass");
		Assert.Equal(2f, Config.currentScore);
		Finish();
		Assert.True(Shown("WinEndButton"));
		Assert.Equal(2, PlayerPrefs.GetInt("mission_9"));
	}

	[Fact]
	public void CheckpointsPassedOnlyInOrderAndTooSlowGivesOneStar()
	{
		Start(4);
		// Check2 is absent before Check1 is passed and gone again once it has been passed.
		Assert.Null(GameObject.Find("Check2"));
		Touch("Check1", "Check2");
		Assert.Null(GameObject.Find("Check2"));
		// 45 s before the last checkpoint makes the finish too slow for more than one star.
		Game.Run(45f);
		Touch("Check3", "EndMission");
		Game.Run(2.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("mission_4"));
	}

	[Fact]
	public void ObstacleCourseStarsCountAtTheEnd()
	{
		Start(8);
		Touch("ParcoursStar1", "EndMission");
		Game.Run(2.5f);
		Assert.True(Shown("WinEndButton"));
		Assert.Equal(2, PlayerPrefs.GetInt("mission_8"));
		Assert.Equal("1", Config.levelTime);
	}

	[Fact]
	public void ObstacleCourseFallFails()
	{
		Start(8);
		// The fall fails the mission even though the end is then touched, so no stars are saved.
		Touch("ParcoursStar1", "ParcoursStar2", "FallBridge", "EndMission");
		Game.Run(2.5f);
		Assert.Equal(6, Config.Step);
		Assert.True(Shown("LostRetryButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("mission_8"));
	}

	[Fact]
	public void SmashCountsEachPropOnceAndWinsOnce()
	{
		Start(10);
		// Only events logged after this point are counted, so a single "Level Complete" is shown
		// for this win.
		int logged = GoogleAnalytics.Logged.Count;
		Touch("Prop1", "Prop1", "Prop2", "Prop3", "Prop4", "Prop5", "Prop6", "Prop7", "EndMission");
		Game.Run(2.5f);
		Assert.Equal(7f, Config.currentScore);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_10"));
		Assert.Equal(1, GoogleAnalytics.Logged.Skip(logged).Count(l => l.StartsWith("Event: Level Complete")));
	}
}
