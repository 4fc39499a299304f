// Jobs 10, 11, 13 and 14, the missions with opponents: race, chase, dodge and ram jam, played from
// their mission start with the AI cars driving.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts from Play.Fresh, and Play turns off parallel runs, because all tests share the
/// game's statics such as Config.
/// </summary>
public class MissionsAITests
{
	// FreeFlight, the car into the mission's start, Go on the loading screen, then the first throttle.
	static void Launch(int id)
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		Run(7f, "touch:StartMission" + id + "@1-1.5");
		Game.Click("GoButton");
		Run(1f, "axis:Vertical=1@0.5-0.9");
		// Step stays at 1 while a mission runs, as the ram jam test also checks midway, and the
		// losing tests wait for 6.
		Assert.Equal(1, Config.Step);
	}

	// Runs for the given time, the inputs' times counted from now.
	static void Run(float seconds, params string[] inputs)
	{
		var list = inputs.Select(TimedInput.Parse).ToList();
		// Parse gives times counted from zero, so both ends are shifted to absolute game time; at
		// Time.time 8, "@0.5" starts at 8.5.
		foreach (var i in list) { i.from += Time.time; i.to += Time.time; }
		Game.Run(seconds, list);
	}

	static void RunUntil(Func<bool> done, float most = 40f)
	{
		// The game advances 0.1 s at a time and done is checked before each step, so the default
		// 40 s allows at most 400 steps; the assert fails the test if time runs out first.
		for (float t = 0f; t < most && !done(); t += 0.1f) Game.Run(0.1f);
		Assert.True(done());
	}

	static AIMain Car(string name) { return Play.Find<AIMain>(name); }
	/// <summary>
	/// The text that a lost mission leaves on the Write component of the main camera.
	/// </summary>
	static string Failed { get { return Play.Find<Write>("Main Camera").failedExplication; } }

	[Fact]
	public void RaceThroughTheCheckpointsAheadOfTheRivalsWinsThreeStars()
	{
		Launch(2);
		Assert.Equal(2, Play.Find<RaceCheckpoint>("Mission").AIcars.Length);
		// The checkpoints are touched in order, half a second apart, ahead of both rivals.
		Run(3f, "touch:Check1@0.5", "touch:Check2@1", "touch:Check3@1.5", "touch:Finish@2");
		Assert.Equal(3, Config.MissionStep);
		Assert.Equal(3, Config.winNbStar);
		// In the race, levelTime holds the finishing place as text: "1" here, and "2" when one
		// rival has finished ahead.
		Assert.Equal("1", Config.levelTime);
		Assert.True(GameObject.Find("WinUI").activeSelf);
	}

	[Fact]
	public void RacePositionCountsTheRivalsPastTheCheckpointAndOneFinishedAheadCostsAStar()
	{
		Launch(2);
		// Both rivals past Check1 while the player is still at the grid.
		RunUntil(() => Play.Find<CheckWarn>("Check1").AIPassCheckByTour[0].listAiCar.Count == 2);
		// One more frame lets the position update; with both rivals past Check1, the player counts
		// as third.
		Game.Run(0.1f);
		Assert.Equal(3f, Config.currentScore2);
		RunUntil(() => Car("Racer1").isGoal);
		Assert.False(Car("Racer2").isGoal);
		Run(1f, "touch:Check1@0.1", "touch:Check2@0.3", "touch:Check3@0.5", "touch:Finish@0.7");
		Assert.Equal(3, Config.MissionStep);
		Assert.Equal(2, Config.winNbStar);
		Assert.Equal("2", Config.levelTime);
	}

	[Fact]
	public void RaceWarnsTheWrongWayAndIsLostWhenEveryRivalHasFinished()
	{
		Launch(25);
		Assert.Equal(3, Play.Find<RaceCheckpoint>("Mission").AIcars.Length);
		// The car is turned to face backwards, so driving on goes against the course.
		CarCache.cachedCar.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		Run(2.5f);
		Assert.Contains(GUI.Drawn, d => d.Contains("!! Wrong Way !!"));
		RunUntil(() => Config.Step == 6);
		Assert.True(new[] { "Racer1", "Racer2", "Racer3" }.All(n => Car(n).isGoal));
		Assert.Equal("Your are the last", Failed);
		Assert.True(GameObject.Find("LostUI").activeSelf);
	}

	[Fact]
	public void ChaseIsLostWhenTheTargetIsHit()
	{
		Launch(3);
		Run(1f, "touch:Target@0.5");
		Assert.Equal(6, Config.Step);
		Assert.Equal("You have hit the target...", Failed);
		Assert.True(Car("Target").aiMainFinished);
	}

	[Fact]
	public void ChaseIsLostWhenTheTargetGetsAway()
	{
		Launch(15);
		RunUntil(() => Config.Step == 6);
		Assert.Equal("You have been outrun...", Failed);
		// The chase is lost only once the gap has reached at least 90.
		Assert.True(Vector3.Distance(CarCache.cachedCar.transform.position, Car("Target").transform.position) >= 90f);
	}

	// Full throttle to close up, then one more push as the truck pulls away.
	static void FollowTheTarget() { Run(14f, "axis:Vertical=1@0-1.1", "axis:Vertical=1@5-5.4"); }

	[Fact]
	public void ChaseKeptCloseToTheTargetToItsEndWinsThreeStars()
	{
		Launch(3);
		FollowTheTarget();
		Assert.True(Car("Target").aiMainFinished);
		Assert.Equal(3, Config.MissionStep);
		Assert.Equal(3, Config.winNbStar);
		Assert.InRange(Config.currentScore, 10f, 35f);
	}

	[Fact]
	public void ChaseWithCargoIsRatedByTheBoxesKept()
	{
		Launch(11);
		// The score starts at the number of boxes carried; moving two boxes out of the container
		// drops it from 4 to 2, and the win then gives two stars instead of three.
		Assert.Equal(4f, Config.currentScore);
		// Two boxes fall out of the container.
		foreach (var n in new[] { "carrybox1", "carrybox2" }) GameObject.Find(n).transform.localPosition = new Vector3(10f, 0f, 0f);
		Game.Run(0.1f);
		Assert.Equal(2f, Config.currentScore);
		FollowTheTarget();
		Assert.Equal(3, Config.MissionStep);
		Assert.Equal(2, Config.winNbStar);
	}

	[Fact]
	public void DodgeCountsEachCarHitOnceAndTheEndOfTheBridgeWins()
	{
		Launch(5);
		// The first oncoming car drives into the player's car at the start, then one more is hit twice.
		RunUntil(() => Config.currentScore == 1f);
		// The same car is touched twice, yet the score rises only from 1 to 2.
		Run(1f, "touch:Oncoming2@0.1-0.2", "touch:Oncoming2@0.5-0.6");
		Assert.Equal(2f, Config.currentScore);
		Run(2f, "touch:EndMission@0.1");
		Assert.Equal(3, Config.MissionStep);
		Assert.Equal(2, Config.winNbStar);
		Assert.Equal("2", Config.levelTime);
	}

	[Fact]
	public void DodgeIsLostOffTheBridge()
	{
		Launch(17);
		Run(1f, "touch:FallBridge@0.5");
		Assert.Equal(6, Config.Step);
		Assert.Equal("Out of bounds!", Failed);
		Assert.True(GameObject.Find("LostRetryButton").activeInHierarchy);
	}

	[Fact]
	public void RamJamFillsTheGaugeOnContactAndCountsTheStarsPickedUp()
	{
		Launch(6);
		// RadarStar2 is touched twice but counts once, giving 2; the 1.2 s of contact with the
		// target, from 1.5 to 2.7, leaves the gauge between 24 and 25.
		Run(3f, "touch:RadarStar1@0.1", "touch:RadarStar2@0.5", "touch:RadarStar2@1", "touch:Target@1.5-2.7");
		Assert.Equal(2f, Config.currentScore);
		Assert.InRange(Config.currentScore2, 24f, 25f);
		Assert.Equal(1, Config.Step);
		Run(5f, "touch:Target@0-4.5");
		// A further 4.5 s of contact would overshoot at that rate, yet the gauge reads exactly
		// 100, so it stops there.
		Assert.Equal(100f, Config.currentScore2);
		Assert.Equal(3, Config.MissionStep);
		Assert.Equal(3, Config.winNbStar);
		Assert.True(Car("Target").inOUT);
	}

	[Fact]
	public void RamJamIsLostWhenTheTargetEscapes()
	{
		Launch(18);
		RunUntil(() => Config.Step == 6);
		Assert.False(Car("Target").isProcessing);
		Assert.Equal("The target escaped!", Failed);
	}
}
