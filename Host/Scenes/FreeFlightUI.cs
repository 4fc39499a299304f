// The FreeFlight scene's mission starts and dialogs (uGUI), with the buttons wired as the code implies.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Label and Picture each create a child object and return the component added to it rather
	/// than the object.
	/// </summary>
	public static Text Label(string name, GameObject parent) { return Add<Text>(Obj(name, parent)); }
	public static Image Picture(string name, GameObject parent) { return Add<Image>(Obj(name, parent)); }
	/// <summary>
	/// A null parent puts the button at the root, as the skip button below uses; the Image is added
	/// before the Button, and the listener calls onClick only when the button is clicked.
	/// </summary>
	public static GameObject ButtonObj(string name, GameObject parent, Action onClick)
	{
		var go = Obj(name, parent);
		Add<Image>(go);
		Add<Button>(go, b => b.onClick.AddListener(() => onClick()));
		return go;
	}

	// One StartMission a mission of the table, each with its trigger, spawn points and star renderers.
	static void MissionStarts(GameObject missions)
	{
		// The 25 starts lie on a 5 x 5 grid 200 apart: i = 7 (mission 8) gives x = 500 and z =
		// 400.
		for (int i = 0; i < 25; i++)
		{
			int id = i + 1;
			var start = Obj("StartMission" + id, missions, 200f * (i % 5) + 100f, 0f, 200f * (i / 5) + 200f);
			Add<BoxCollider>(start, c => c.isTrigger = true);
			var respawn = Obj("ReSpawn", start, 0f, 1f, -15f);
			var spawnStart = Obj("SpawnStart", start, 0f, 1f, 5f);
			Add<StartMission>(start, s =>
			{
				// loadCarID cycles through the cars: i = 5 gives 1 + 5 % 6 = 6, and i = 6 returns
				// to car 1.
				s.ID = id; s.ReSpawn = respawn.transform; s.SpawnStart = spawnStart.transform; s.loadCarID = 1 + i % CarCount;
				// "Extreme Towing #2" needs the tow truck (car 4); "Special XP #1" opens on a timer and a notification.
				if (id == 14) s.requiresUnlockedVehicle = s.loadCarID = 4;
				if (id == 21) { s.isSpecialXPMission = true; s.eventID = 1; s.timeToUnlockInMinutes = 30; }
				// subVehicleID is 1 on every start, but only missions 9 and 14 spawn a
				// sub-vehicle.
				s.spawnSubVehicle = id == 9 || id == 14; s.subVehicleID = 1; // towing: the buggy
				s.Star1 = Add<MeshRenderer>(Obj("Star1", start)); s.Star2 = Add<MeshRenderer>(Obj("Star2", start)); s.Star3 = Add<MeshRenderer>(Obj("Star3", start));
				s.Text = Add<TextMesh>(Obj("Text", start)); s.xpText = Add<TextMesh>(Obj("xpText", start));
				s.emit1 = Add<ParticleSystem>(Obj("emit1", start)); s.emit2 = Add<ParticleSystem>(Obj("emit2", start));
			});
		}
	}

	// The dialog boxes: the scripts sit on boxes that stay active, their panels inside "Canvas".
	static void Dialogs(ManageMission manage)
	{
		var dialogs = Obj("Dialogs");
		var canvas = Obj("Canvas", dialogs);
		var pauseUI = Obj("PauseUI", canvas);
		var loadingUI = Obj("LoadingMission", canvas);
		var winUI = Obj("WinUI", canvas);
		var lostUI = Obj("LostUI", canvas);
		// All four panels start inactive; ManageDialog receives the canvas and each panel.
		foreach (var panel in new[] { pauseUI, loadingUI, winUI, lostUI }) panel.SetActive(false);
		Add<ManageDialog>(dialogs, d => { d.Canvas = canvas; d.PauseUI = pauseUI; d.WinUI = winUI; d.LostUI = lostUI; d.LoadingMission = loadingUI; });

		var pause = Add<PauseGui>(Obj("PauseBox", dialogs));
		pause.textQuality = Label("TextQuality", pauseUI);
		pause.textControl = Label("TextControl", pauseUI);
		// Each control mode gets a button whose Image is kept so that PauseGui can swap its two
		// sprites below.
		pause.imgCtrlButton = Add<Image>(ButtonObj("CtrlButton", pauseUI, pause.onClick_ControlButton));
		pause.imgCtrlWheel = Add<Image>(ButtonObj("CtrlWheel", pauseUI, pause.onClick_ControlWheel));
		pause.imgCtrlGyro = Add<Image>(ButtonObj("CtrlGyro", pauseUI, pause.onClick_ControlGyro));
		pause.ctrlButton1 = new Sprite { name = "ctrlButton1" }; pause.ctrlButton2 = new Sprite { name = "ctrlButton2" };
		pause.ctrlWheel1 = new Sprite { name = "ctrlWheel1" }; pause.ctrlWheel2 = new Sprite { name = "ctrlWheel2" };
		pause.ctrlGyro1 = new Sprite { name = "ctrlGyro1" }; pause.ctrlGyro2 = new Sprite { name = "ctrlGyro2" };
		pause.sliderQuality = Add<Slider>(Obj("SliderQuality", pauseUI));
		// The slider's new value is dropped; onClick_Quality is called with no argument on every
		// change.
		pause.sliderQuality.onValueChanged.AddListener(v => pause.onClick_Quality());
		pause.myMissions = manage;
		ButtonObj("ResumeButton", pauseUI, pause.onClick_Resume);
		pause.buttonRespawn = ButtonObj("RespawnButton", pauseUI, pause.onClickRespawn);
		pause.buttonGarage = ButtonObj("GarageButton", pauseUI, pause.onClick_Garage);
		ButtonObj("HomeButton", pauseUI, pause.onClick_Home);
		// Retry and abort go to ManageMission, while the other pause buttons call PauseGui.
		pause.buttonRetry = ButtonObj("RetryButton", pauseUI, manage.onClickPauseRetry);
		pause.buttonAbort = ButtonObj("AbortButton", pauseUI, manage.onClickPauseAbort);

		var loading = Add<LoadingMissionGui>(Obj("LoadingMissionBox", dialogs));
		var missionUI = Obj("UILoadingMission", loadingUI);
		// The loading panel holds two sub-panels, one for a mission's briefing and one for
		// refuelling, each with its own go button and loading object.
		var refuelUI = Obj("UIRefuel", loadingUI);
		loading.UILoadingMission = missionUI; loading.UIRefuel = refuelUI;
		loading.NbMission = Label("NbMission", missionUI); loading.NameMission = Label("NameMission", missionUI);
		loading.goalScore1 = Label("goalScore1", missionUI); loading.goalScore2 = Label("goalScore2", missionUI); loading.goalScore3 = Label("goalScore3", missionUI);
		loading.Label1 = Label("Label1", missionUI); loading.Label2 = Label("Label2", missionUI); loading.Label3 = Label("Label3", missionUI);
		loading.Objective = Label("Objective", missionUI); loading.Loading = Label("Loading", missionUI);
		loading.BtGo = ButtonObj("GoButton", missionUI, manage.onClickLaunchMission);
		loading.BtLoading = Obj("BtLoading", missionUI);
		loading.foregroundProgress = Picture("foregroundProgress", missionUI);
		loading.Star1 = Picture("Star1", missionUI); loading.Star2 = Picture("Star2", missionUI); loading.Star3 = Picture("Star3", missionUI);
		loading.StarOn = new Sprite { name = "StarOn" }; loading.StarOff = new Sprite { name = "StarOff" };
		ButtonObj("AbortLoadingButton", missionUI, manage.onClickAbortMission);
		loading.KMtext = Label("KMtext", refuelUI); loading.Speedtext = Label("Speedtext", refuelUI); loading.Startext = Label("Startext", refuelUI);
		loading.BtGoFUEL = ButtonObj("GoFuelButton", refuelUI, manage.onClickLoadingRefuelEnd);
		loading.BtLoadingFUEL = Obj("BtLoadingFUEL", refuelUI);
		loading.LoadingFUEL = Label("LoadingFUEL", refuelUI);

		var win = Add<WinGui>(Obj("WinBox", dialogs));
		win.Star1 = Picture("Star1", winUI); win.Star2 = Picture("Star2", winUI); win.Star3 = Picture("Star3", winUI);
		win.StarOn = new Sprite { name = "StarOn" }; win.StarOff = new Sprite { name = "StarOff" };
		win.audioWin = Add<AudioSource>(Obj("AudioWin", winUI)); win.audioStar = Add<AudioSource>(Obj("AudioStar", winUI));
		win.myScore = Label("myScore", winUI);
		win.goalScore1 = Label("goalScore1", winUI); win.goalScore2 = Label("goalScore2", winUI); win.goalScore3 = Label("goalScore3", winUI);
		ButtonObj("WinEndButton", winUI, manage.onClickWinEndMission);
		ButtonObj("WinRetryButton", winUI, manage.onClickRetryMission);

		var lost = Add<LostGui>(Obj("LostBox", dialogs));
		// The AudioSource sits on the LostBox itself rather than inside the panel.
		Add<AudioSource>(lost.gameObject);
		lost.myRetry = Label("myRetry", lostUI);
		ButtonObj("LostRetryButton", lostUI, manage.onClickLostEndRetry);
		lost.myBTAbortMission = ButtonObj("LostAbortButton", lostUI, manage.onClickLostEndAbort);
		ButtonObj("LostHomeButton", lostUI, lost.onClick_Home);

		var ias = Obj("IASAdvertWinLost");
		Add<GUITexture>(ias);
		// One advert object is shared by the win and lost dialogs.
		win.IASi6 = ias; lost.IASi6 = ias;

		var skip = ButtonObj("SkipButton", null, manage.onClickedSkipIntro);
		// The skip button starts hidden, and ManageMission gets the reference.
		skip.SetActive(false);
		manage.skipButton = skip;

		var gained = Obj("GainedXPCanvas");
		var xpPanel = Obj("XPPanel", gained);
		// The RectTransform and the Image are both added to the same XPPanel object.
		Add<GainedXPCanvas>(gained, g => { g.backgroundPanelTransform = Add<RectTransform>(xpPanel); g.backgroundPanel = Add<Image>(xpPanel); g.foregroundText = Label("GainedText", xpPanel); });

		var story = Obj("panel_story");
		Add<StoryCanvas>(story, s =>
		{
			// The story lists are empty arrays, not null.
			s.stuff_story = new GameObject[0]; s.stuff_notStory = new GameObject[0]; s.missionLabels = new GameObject[0];
			s.levelTimedUnlockPanel = Inactive(Obj("levelTimedUnlockPanel", story));
			s.levelVehicleBasedUnlockPanel = Inactive(Obj("levelVehicleBasedUnlockPanel", story));
			s.xpTextBox = Obj("xpTextBox", story);
			s.XPText = Label("XPText", s.xpTextBox);
		});
	}
}
