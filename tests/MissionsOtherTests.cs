// Job 17: the mission scripts of types that no mission of the table uses, each played to its end
// with its type current, as a launched mission (MissionStep 2, Step 5 until the first throttle).
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MissionsOtherTests
{
	/// <summary>
	/// Skips the mission start and loading screen: after a fresh load it makes a mission with id
	/// 100 plus its type, makes it current, forces MissionStep 2 and Step 5 and builds its objects
	/// through Scenes.OtherMission, returning the root.
	/// </summary>
	static GameObject Launch(int type, float opt1 = 0f, float opt2 = 0f, float star2 = 0f, float star3 = 0f)
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		Game.Run(1.1f);
		Config.currentMISSION = new OneMission { Id = 100 + type, Type = type, opt1 = opt1, opt2 = opt2, star2 = star2, star3 = star3 };
		Config.MissionStep = 2;
		Config.Step = 5;
		return Scenes.OtherMission(Config.currentMISSION);
	}

	static List<TimedInput> Hold(string axis, float seconds)
	{
		// Times come from Time.time here, not from realtimeSinceStartup as in
		// MissionFlowTests.Soon.
		return new List<TimedInput> { new TimedInput { kind = "axis", what = axis, from = Time.time, to = Time.time + seconds } };
	}

	// The first throttle starts play (Step 1).
	static void Throttle()
	{
		// Two steps with the axis held only in the first, so Step is already 1 when checked.
		Game.Run(2 * Game.Step, Hold("Vertical", Game.Step));
		Assert.Equal(1, Config.Step);
	}

	[Fact]
	public void ParkingCountsTheStarsTakenAndWinsAtTheEnd()
	{
		// Two of the stars are taken and a taken star is removed; the win gives 2 stars and
		// levelTime shows the count "2".
		Launch(2, star2: 2f, star3: 3f);
		Throttle();
		Game.Touch("ParkingStar1");
		Game.Touch("ParkingStar2");
		Assert.Null(GameObject.Find("ParkingStar1"));
		Game.Touch("EndMission");
		Game.Run(1f);
		Assert.Equal(9, Config.Step);
		Assert.Equal(2, Config.winNbStar);
		Assert.Equal("2", Config.levelTime);
	}

	[Fact]
	public void DogsChasedOutWinWithAStarLostForTheOneHurt()
	{
		// Wolf2 is hurt by the touch; once both are out the score counts that one hurt dog and the
		// win drops from 3 stars to 2.
		Launch(19, opt1: 1f, star2: 60f);
		Throttle();
		Game.Touch("Wolf2");
		Game.Run(15f);
		Assert.True(Play.Find<WolfOne>("Wolf1").isOut && Play.Find<WolfOne>("Wolf2").isOut);
		Assert.Equal(1f, Config.currentScore);
		Assert.Equal(9, Config.Step);
		Assert.Equal(2, Config.winNbStar);
	}

	[Fact]
	public void NoEscapeWinsWhenOneOpponentFallsAndTheOtherGetsAway()
	{
		Launch(25, opt2: 2f, star2: 1f, star3: 2f);
		Throttle();
		// Opponent1 falls in the water and the other gets away within 6 s; levelTime shows the one
		// fallen.
		Engine.Trigger(GameObject.Find("Opponent1"), GameObject.Find("Water"));
		Game.Run(6f);
		Assert.Equal(9, Config.Step);
		Assert.Equal(2, Config.winNbStar);
		Assert.Equal("1", Config.levelTime);
	}

	[Fact]
	public void BoarsHitCostStarsAtTheEnd()
	{
		Launch(27, opt1: 30f, star2: 1f);
		Throttle();
		Game.Run(1f);
		var boar = GameObject.Find("Boar1");
		// With opt1 30 the boar is placed more than 30 units beyond the mission along z.
		Assert.True(boar.transform.position.z > GameObject.Find("Mission").transform.position.z + 30f);
		Game.Touch("Boar1");
		Game.Touch("EndMission");
		Game.Run(1f);
		Assert.Equal(9, Config.Step);
		Assert.Equal(2, Config.winNbStar);
	}

	[Fact]
	public void RescueWonByDrivingToTheCrashInTime()
	{
		Launch(31, opt1: 20f, star2: 10f, star3: 15f);
		// No separate throttle: holding Vertical both starts play and drives to the crash in time
		// for 3 stars.
		Game.Run(5f, Hold("Vertical", 5f));
		Assert.Equal(9, Config.Step);
		Assert.Equal(3, Config.winNbStar);
	}

	[Fact]
	public void ConesHitAreCountedOnceAndThrownAway()
	{
		var m = Launch(33, opt1: 1f, opt2: 2f);
		Config.currentMISSION.opt3 = 4f; // fewer than 2 is one star
		Throttle();
		Game.Touch("Cone1");
		// The second touch of the same cone is not counted again, and after 3.1 s the hit cone is
		// gone.
		Game.Touch("Cone1");
		Assert.Equal(1, m.GetComponentInChildren<CheckAlt>().conesHit);
		Game.Run(3.1f);
		Assert.Null(GameObject.Find("Cone1"));
		Game.Touch("EndMission");
		Game.Run(1f);
		Assert.Equal(9, Config.Step);
		Assert.Equal(1f, Config.currentScore);
		Assert.Equal(1, Config.winNbStar);
	}

	[Fact]
	public void RadarBoxesKnockedOffCountWhenTheTruckArrives()
	{
		Launch(35);
		var container = GameObject.Find("BoxContainer");
		Game.Run(0.1f);
		// All four boxes settle before play and three are knocked off after it; the truck's
		// arrival within 8 s counts the one left for a 2-star win.
		for (int i = 1; i <= 4; i++) Engine.Trigger(GameObject.Find("CarryBox" + i), container);
		Throttle();
		for (int i = 1; i <= 3; i++) Engine.Trigger(GameObject.Find("CarryBox" + i), container, "Exit");
		Game.Run(8f);
		Assert.Equal(9, Config.Step);
		Assert.Equal(2, Config.winNbStar);
	}

	[Fact]
	public void PackagesAllFoundWinByTime()
	{
		Launch(36, star2: 20f, star3: 10f);
		Throttle();
		// All three packages give a score of 3, found fast enough for 3 stars.
		for (int i = 1; i <= 3; i++) Game.Touch("Package" + i);
		Game.Run(4f);
		Assert.Equal(3f, Config.currentScore);
		Assert.Equal(9, Config.Step);
		Assert.Equal(3, Config.winNbStar);
	}

	[Fact]
	public void CopterFliesItsRouteAndTheFollowerWinsAtTheEnd()
	{
		Launch(8, star2: 60f, star3: 30f);
		Throttle();
		var heli = GameObject.Find("AI");
		var copter = heli.GetComponent<FollowMeCopter>();
		// The copter is moved by hand along its velocity each step; the 2000-step cap ends the
		// loop if it never stops flying.
		for (int i = 0; i < 2000 && copter.stillFlying; i++)
		{
			Game.Run(Game.Step);
			heli.transform.position += heli.rigidbody.velocity * Game.Step;
		}
		Assert.False(copter.stillFlying);
		// The end of the route drops the ropes.
		Assert.True(RopeDrop.dropRopes);
		Game.Touch("EndMission");
		Game.Run(1f);
		Assert.Equal(9, Config.Step);
		Assert.Equal(2, Config.winNbStar);
	}
}
