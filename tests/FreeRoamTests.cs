// Jobs 5, 6 and 7 in the FreeFlight scene: driving, the HUD and free roam, pause and settings.
using System.Linq;
using UnityEngine;
using Xunit;

public class FreeRoamTests
{
	// Runs until the given time (seconds since the load) with inputs timed from the load.
	static void RunTo(float t, params string[] inputs) { Input.Axes.Clear(); Game.Run(t - Time.realtimeSinceStartup, inputs.Select(TimedInput.Parse).ToList()); }
	/// <summary>
	/// Read afresh on each use, so after a respawn it returns the new car's CarControl.
	/// </summary>
	static CarControl Control { get { return CarCache.cachedCar.GetComponent<CarControl>(); } }
	/// <summary>
	/// Unlike a plain Find, an object that exists but is inactive in the hierarchy counts as not
	/// shown.
	/// </summary>
	static bool Shown(string name) { var go = GameObject.Find(name); return go != null && go.activeInHierarchy; }
	/// <summary>
	/// Reads MapGui's private Step field by reflection; renaming that field makes this throw.
	/// </summary>
	static int MapStep { get { return (int)typeof(MapGui).GetField("Step", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Play.Find<MapGui>("MapButton")); } }

	[Fact]
	public void KeysDriveSteerAndBrakeTheCarAndTheCameraFollows()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		var car = CarCache.cachedCar.transform;
		var start = car.position;
		// Throttle is held from 1.5 s to 3 s and full right steering from 2.5 s to 3 s.
		RunTo(3f, "axis:Vertical=1@1.5-3", "axis:Horizontal=1@2.5-3");
		Assert.Equal(1, Config.Step);
		Assert.Equal(1f, Control.motorInput);
		// Full Horizontal input gives a steerInput of 0.7, not 1.
		Assert.Equal(0.7f, Control.steerInput, 3);
		Assert.True(Vector3.Distance(start, car.position) > 10f);
		var cam = GameObject.Find("Main Camera").transform;
		// The camera stays between 3 and 12 units from the car after it has moved more than 10.
		Assert.InRange(Vector3.Distance(cam.position, car.position), 3f, 12f);

		var gyro = CarCache.cachedCar.GetComponent<GyroManage>();
		// Brake works as a toggle: the first press turns the gyro lights and siren on, the second
		// turns them off.
		RunTo(3.5f, "key:Brake@3.2");
		Assert.True(gyro.isActive && gyro.gyro1.isActive && gyro.audioSiren.GetComponent<AudioSource>().isPlaying);
		RunTo(4f, "key:Brake@3.7");
		Assert.False(gyro.isActive || gyro.gyro1.isActive);

		var miniMap = Play.Find<MapGui>("MapButton")._updatedMap;
		// Opening the map sets the private Step to 3 and builds a new map texture.
		RunTo(4.5f, "gui:1270,10@4.1"); // the map button, top right
		Assert.Equal(3, MapStep);
		RunTo(5f, "gui:640,400@4.6"); // any click closes the whole map
		Assert.Equal(0, MapStep);
		Assert.True(miniMap == null && Play.Find<MapGui>("MapButton")._updatedMap != null); // each rebuilt map replaces the last
	}

	[Fact]
	public void OnAndroidTheThrottlePadAndTiltDriveTheCar()
	{
		Play.Fresh();
		// Pad 0 selects the throttle-pad layout; the tap point is at the pad's centre x, one pixel
		// below its top edge.
		PlayerPrefs.SetInt("pad", 0);
		Application.platform = RuntimePlatform.Android;
		Game.Load("FreeFlight");
		var pad = Play.Find<ManageGUI>("GuiControl").guiLeftPad.pixelInset;
		string top = pad.center.x + "," + (pad.yMax - 1f);
		// A short tap from 1.2 s to 1.3 s is enough to start play.
		RunTo(1.5f, "tap:" + top + "@1.2-1.3");
		Assert.Equal(1, Config.Step);
		// The tilt sets steering while the pad gives throttle; steerInput is checked as 18/35
		// times the same 0.7 scale the keys use.
		Input.acceleration = new Vector3(0.2f, -0.5f, -0.8f);
		RunTo(2.5f, "tap:" + top + "@1.6-2.5");
		Assert.True(Control.motorInput > 0.9f);
		Assert.Equal(18f / 35f * 0.7f, Control.steerInput, 3);
		Assert.True(CarCache.cachedCar.GetComponent<CarPhysics>().Speed > 1f);
	}

	[Fact]
	public void HudShowsSpeedFuelAndXpAndABonusStarGivesThreeSavedStars()
	{
		Play.Fresh();
		// Starting from 4 stars, one bonus star adds 3, so 7 is expected in Config and in saved
		// prefs.
		PlayerPrefs.SetInt("stars", 4);
		Game.Load("FreeFlight");
		var board = Play.Find<ToolBoard>("GuiControl");
		RunTo(4f, "axis:Vertical=1@1.5-4");
		Assert.Contains(GUI.Drawn, d => d.StartsWith("Label \"") && d.EndsWith(" km/h\"") && d != "Label \"0 km/h\"");
		Assert.Contains("Label \"0xp\"", GUI.Drawn);
		Assert.True(board.FillFuelCL < 1f && Config.DistanceKM > 0f && Config.MaxSpeed > 0f);

		RunTo(4.5f, "touch:BonusStar1@4.1");
		Assert.Equal(7, Config.STARS);
		Assert.Equal(7, PlayerPrefs.GetInt("stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("findstars"));
		Assert.Equal(1, PlayerPrefs.GetInt("star-1"));
		Assert.False(Shown("BonusStar1"));
		Assert.Contains("Label \"You found 3 Bonus Stars ! (1 / 10)\"", GUI.Drawn);
		// Touching the same star again adds nothing once it is taken.
		RunTo(5f, "touch:BonusStar1@4.6"); // taken: no more stars
		Assert.Equal(7, Config.STARS);
	}

	[Fact]
	public void PauseByEscapeOrButtonSavesPadAndQualityResumesAndRespawns()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		// Escape at 2.4 s pauses: Step becomes 3 and timeScale 0.
		RunTo(2.5f, "axis:Vertical=1@1.5-2.5", "key:Escape@2.4");
		Assert.Equal(3, Config.Step);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("ResumeButton") && !Shown("AllControls"));
		Assert.True(PlayerPrefs.GetFloat("distancekm") > 0f); // progress saved as the dialog opens
		var car = CarCache.cachedCar.transform;
		var stopped = car.position;
		RunTo(3f, "axis:Vertical=1@2.5-3");
		Assert.Equal(stopped, car.position); // the paused car stands still
		Game.Click("CtrlWheel");
		// Choosing the wheel control saves pad 2, which shows SteerPad and hides RightPad after
		// resuming.
		Assert.Equal(2, PlayerPrefs.GetInt("pad"));
		Play.Find<UnityEngine.UI.Slider>("SliderQuality").value = 0f;
		// Quality slider at 0 saves quality -1 and sets the terrain tree distance to 400.
		Assert.Equal(-1, PlayerPrefs.GetInt("quality"));
		Assert.Equal(400f, Play.Find<Terrain>("Terrain_Imported").treeDistance);
		Game.Click("ResumeButton");
		Assert.Equal(1, Config.Step);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("SteerPad") && !Shown("RightPad"));

		RunTo(3.5f, "gui:10,10@3.1"); // the pause button, top left
		Assert.Equal(3, Config.Step);
		// The car is moved far away first to show Respawn puts it at StartMission13's respawn
		// point whatever its position.
		car.position = new Vector3(500f, 1f, 600f);
		Game.Click("RespawnButton");
		Assert.Equal(GameObject.Find("StartMission13").GetComponent<StartMission>().ReSpawn.position, car.position);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("AllControls") && !Shown("ResumeButton"));
	}

	[Theory]
	[InlineData("GarageButton", "Garage")]
	[InlineData("HomeButton", "Menu")]
	public void PauseLeavesForTheGarageOrHome(string button, string scene)
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		RunTo(1.5f, "key:Escape@1.3");
		Game.Click(button);
		// timeScale is restored before leaving; the short run afterwards lets the scene change
		// happen.
		Assert.Equal(1f, Time.timeScale);
		Game.Run(0.02f);
		Assert.Equal(scene, Engine.CurrentScene);
	}

	[Fact]
	public void ControlsComeAfterASecondAndOnlyTheFirstThrottleInStep5StartsPlay()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		// Before one second passes, throttle input does nothing: Step stays 0 and controls stay
		// hidden.
		RunTo(0.9f, "axis:Vertical=1@0.2-0.9");
		Assert.Equal(0, Config.Step);
		Assert.False(Shown("AllControls"));
		Assert.Equal(0f, Control.motorInput);
		RunTo(1.2f);
		Assert.Equal(5, Config.Step);
		Assert.True(Shown("AllControls"));
		// The frame that starts play keeps motor at 0 and brake at 1.
		RunTo(1.3f, "axis:Vertical=1@1.28-1.3"); // one frame of throttle: play starts, the car stays braked
		Assert.Equal(1, Config.Step);
		Assert.Equal(0f, Control.motorInput);
		Assert.Equal(1f, Control.brakeInput);
	}

	[Fact]
	public void AnEmptyTankShowsNeedGasThenTheRefuelScreenWhoseButtonGivesControlBack()
	{
		Play.Fresh();
		// A tiny fuel amount lets play start, then runs out within the next seconds.
		PlayerPrefs.SetFloat("fuel", 0.0005f);
		Game.Load("FreeFlight");
		RunTo(1.4f, "axis:Vertical=1@1.1-1.4");
		Assert.Equal(1, Config.Step); // a little fuel left: still driving
		RunTo(3f, "axis:Vertical=1@1.4-3");
		// Step 10 is the out-of-fuel state; the tank is saved full again at once and the refuel
		// screen is shown by 9 s.
		Assert.Equal(10, Config.Step);
		Assert.Contains("Label \"Need gas !\"", GUI.Drawn);
		Assert.False(Shown("AllControls"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("fuel"));
		RunTo(9f);
		Assert.True(Shown("UIRefuel") && Shown("GoFuelButton"));
		Game.Click("GoFuelButton");
		RunTo(9.5f, "axis:Vertical=1@9.2-9.5");
		Assert.Equal(1, Config.Step);
		Assert.True(Shown("AllControls") && Control.motorInput > 0f);
	}

	[Fact]
	public void ARespawnedCarStillTakesInput()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		RunTo(1.2f);
		var old = CarCache.cachedCar;
		// Respawning replaces the car object: the old reference becomes null and the new car is
		// named Player.
		CarCache.respawn(3);
		RunTo(1.6f, "axis:Vertical=1@1.3-1.6", "key:Brake@1.5");
		Assert.True(old == null && CarCache.cachedCar.name == "Player");
		Assert.Equal(1f, Control.motorInput);
		Assert.True(CarCache.cachedCar.GetComponent<GyroManage>().isActive);
	}
}
