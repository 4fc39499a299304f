// Jobs 18 (AI traffic) and 20 (intro camera), in the FreeFlight scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficIntroTests
{
	/// <summary>
	/// Traffic cars are the clones that carry an AIMain, in the order Engine.AllObjects returns
	/// them.
	/// </summary>
	static AIMain[] Spawned() { return Engine.AllObjects().Where(o => o.name.EndsWith("(Clone)")).Select(o => o.GetComponent<AIMain>()).Where(a => a != null).ToArray(); }
	/// <summary>
	/// Used where the object may be inactive, where GameObject.Find would return nothing.
	/// </summary>
	static GameObject Named(string name) { return Engine.AllObjects().First(o => o.name == name); }

	[Fact]
	public void RouteNodesSpawnTrafficThatDrivesNodeToNode()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		var cars = Spawned();
		Assert.Equal(new[] { "TrafficCar2(Clone)", "TrafficCar1(Clone)" }, cars.Select(c => c.name));
		var start = cars.Select(c => c.transform.position).ToArray();
		// A car is placed 0.1 units above its first node.
		Assert.Equal(cars[0].firstCheck.transform.position + Vector3.up * 0.1f, start[0]);
		Game.Run(6f);
		for (int i = 0; i < 2; i++)
		{
			Assert.True(cars[i].gameObject.activeSelf && cars[i].isProcessing);
			// After 6 s each car is still driving, has moved more than 40 units past its first
			// node and stays within 10 units of the route radius.
			Assert.True((cars[i].transform.position - start[i]).magnitude > 40f);
			Assert.NotSame(cars[i].firstCheck, cars[i].currentCheck);
			Assert.True(Vector3.Distance(cars[i].transform.position, Scenes.RouteCenter) < Scenes.RouteRadius + 10f);
		}
	}

	[Fact]
	public void ANodeSpawnsOnEveryTenthCallOrWhenForcedAndNotDuringAMission()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		var node = Object.FindObjectOfType<AIChecks>();
		// Nine calls add nothing to the two cars from the load; the tenth spawns TrafficCar2 at
		// this node, and a forced call spawns TrafficCar1 at once.
		for (int i = 0; i < 9; i++) CarSpawnManager.spawnRandomCar(node);
		Assert.Equal(2, Spawned().Length);
		CarSpawnManager.spawnRandomCar(node);
		var car = Spawned().Last();
		Assert.Equal("TrafficCar2(Clone)", car.name);
		Assert.Same(node, car.firstCheck);
		CarSpawnManager.spawnRandomCar(node, true);
		Assert.Equal("TrafficCar1(Clone)", Spawned().Last().name);

		Play.Fresh();
		// Any current mission at load stops all traffic from spawning.
		Config.currentMISSION = new OneMission();
		Game.Load("FreeFlight");
		Assert.Empty(Spawned());
	}

	[Fact]
	public void TrafficHidesDuringAMissionAStalledCarGoesBackAndParkedCarsWakeNearThePlayer()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		var car = Spawned()[0];
		var spawn = car.transform.position;
		// A loading mission hides the traffic within 1.1 s.
		Config.MissionStep = 1; // a mission loading
		Game.Run(1.1f);
		Assert.False(car.gameObject.activeSelf);
		var player = CarCache.cachedCar.transform;
		var fence = Named("Fence");
		// The fence stays hidden when it is far off, and also when it is one unit from the player,
		// where it would show inside the car.
		fence.transform.position = player.position + Vector3.forward * 1000f;
		Game.Run(1.1f);
		Assert.False(fence.activeSelf);
		fence.transform.position = player.position + Vector3.right; // it would show inside the car
		Config.MissionStep = 0;
		Game.Run(1.1f);
		Assert.False(fence.activeSelf);
		Assert.True(car.gameObject.activeSelf);
		car.GetComponent<CarControl>().enabled = false; // stuck
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// A stalled car is put back at its spawn point within 4.5 s.
		Game.Run(4.5f);
		Assert.Equal(spawn, car.transform.position);

		var parked = Named("ParkedCar1");
		Assert.False(parked.activeSelf);
		// The parked car wakes when the player is 30 units behind it, and once the player is 30
		// units past it, it is destroyed within 5.2 s, so it compares equal to null.
		player.position = parked.transform.position - Vector3.forward * 30f;
		player.rotation = Quaternion.identity;
		Game.Run(0.1f);
		Assert.True(parked.activeSelf);
		player.position = parked.transform.position + Vector3.forward * 30f;
		Game.Run(5.2f);
		Assert.True(parked == null);
	}

	[Fact]
	public void TheIntroCamIsFinishedAtLoadSoPlayStartsAtOnce()
	{
		Play.Fresh();
		// With the intro requested, the load finishes it straight away: showIntro cleared, the
		// skip logged and the flags placed, the second one at the spline's end.
		Config.mustShowIntro = true;
		Game.Load("FreeFlight");
		Assert.Equal(0, PlayerPrefs.GetInt("showIntro"));
		Assert.NotEqual(7, Config.Step);
		Assert.Null(GameObject.Find("IntroCam"));
		Assert.False(Named("IntroStuff").activeSelf || Named("SkipButton").activeSelf);
		Assert.True(Named("AfterIntro").activeSelf);
		Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().enabled);
		Assert.Contains("Screen: intro_skipped", GoogleAnalytics.Logged);
		var spline = Named("IntroSpline").GetComponent<BezierSpline>();
		var flags = Named("IntroFlags").transform;
		Assert.Equal(2, flags.childCount);
		Assert.Equal(spline.GetPoint(1f), flags.GetChild(1).localPosition);
	}

	// As the intro would play: step 7, its objects shown with the skip button.
	static PointFollow3D Replay()
	{
		// Puts the scene back into the intro state by hand, since a load finishes the intro at
		// once.
		Play.Fresh();
		Game.Load("FreeFlight");
		Config.Step = 7;
		Play.Find<ManageMission>("Missions").showSkipButton();
		Named("IntroStuff").SetActive(true);
		return Play.Find<PointFollow3D>("nointro");
	}

	[Fact]
	public void TheIntroCamFliesTheSplineToItsEndAndHandsOver()
	{
		var follower = Replay();
		var spline = follower.myFuckingSpline;
		Game.Run(2f);
		Assert.Equal(7, Config.Step);
		Assert.Equal(spline.GetPoint(follower.currentTime), follower.transform.position);
		// At 2 s the bird sits within 0.5 units of the spline point at 2/8.
		Assert.True((spline.GetPoint(2f / 8f) - Named("IntroBird").transform.localPosition).magnitude < 0.5f);
		Game.Run(2f);
		// At 4 s the camera heads for the third intro position and IntroPage1 is shown.
		Assert.Same(spline.introPositions[2], follower.targetIntroPos);
		Assert.True(Named("IntroPage1").activeSelf);
		Game.Run(4f);
		// At 8 s the camera has stopped within 2 units of the spline's end and play has taken
		// over.
		Assert.False(follower.isMoving);
		Assert.True((follower.transform.position - spline.GetPoint(1f)).magnitude < 2f);
		Assert.NotEqual(7, Config.Step);
		Assert.False(Named("IntroStuff").activeSelf || Named("SkipButton").activeSelf);
		Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().enabled);
	}

	[Fact]
	public void TheSkipButtonEndsTheIntroAtOnce()
	{
		var follower = Replay();
		Game.Run(1f);
		Game.Click("SkipButton");
		// Skipping at 1 s leaves the camera short of halfway and sets Step 0 at once.
		Assert.True(follower.currentTime < 0.5f);
		Assert.Equal(0, Config.Step);
		Assert.False(Named("IntroStuff").activeSelf || Named("SkipButton").activeSelf);
	}
}
