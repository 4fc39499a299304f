// What the Unity project's scenes and Resources folder hold, laid out in code: the objects the
// scripts look up by name, with the components and inspector links that the code implies. Art is
// a blank placeholder.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// carNames, carStars and the quick-buy setCar array each hold six entries, one for each car.
	/// </summary>
	public const int CarCount = 6;

	public static void Register()
	{
		Engine.Scenes["FreeFlight"] = FreeFlight;
		Engine.Scenes["Menu"] = Menu; Engine.Scenes["Garage"] = Garage; RegisterCarModels();
		Engine.Resources["MainGui"] = () => new GUISkin { name = "MainGui" };
		Engine.Resources["img/break0"] = () => new Texture2D(1, 1) { name = "break0" };
		Engine.Resources["img/break1"] = () => new Texture2D(1, 1) { name = "break1" };
		Engine.Resources["img/fleche"] = () => new Texture2D(1, 1) { name = "fleche" };
		Engine.Resources["ClicButton"] = () => { var go = Obj("ClicButton"); Add<AudioSource>(go); Add<DontDestroy>(go); return go; };
		Engine.Resources["IASController"] = () => { var go = Obj("IASController"); Add<IAS_Manager>(go); Add<DontDestroy>(go); return go; };
		Engine.Resources["GoogleAnalytics"] = () => { var go = Obj("GoogleAnalytics"); Add<GoogleAnalytics>(go); Add<DontDestroy>(go); return go; };
		Engine.Resources["Admob"] = () => { var go = Obj("Admob"); Add<AdmobController>(go); Add<DontDestroy>(go); return go; };
		RegisterMissions();
		for (int i = 1; i <= CarCount; i++)
		{
			int id = i;
			Engine.Resources["car/Car" + id] = () => Car(id);
		}
		// The keys are copied first, so the dictionary is not enumerated while its entries are
		// rewritten.
		foreach (var key in new System.Collections.Generic.List<string>(Engine.Resources.Keys))
		{
			var build = Engine.Resources[key];
			// Each factory is wrapped so that a GameObject it builds goes through Art; a resource
			// registered after this loop is not wrapped.
			Engine.Resources[key] = () => { var o = build(); if (o is GameObject go) Art(go); return o; };
		}
		foreach (var key in new System.Collections.Generic.List<string>(Engine.Scenes.Keys))
		{
			var build = Engine.Scenes[key];
			// After a scene is built, Art runs on each root object.
			Engine.Scenes[key] = () => { build(); foreach (var go in Engine.AllObjects()) if (go.transform.parent == null) Art(go); };
		}
	}

	// The player's car: the vehicle physics plug-in and the game's driving scripts, on layer 8.
	public static GameObject Car(int id)
	{
		var car = Obj("Car" + id);
		car.layer = 8;
		Add<Rigidbody>(car);
		Add<BoxCollider>(car);
		Add<AudioSource>(car);
		Add<CarCache>(car);
		// CarControl is added first, so CarPhysics can be linked to it.
		var control = Add<CarControl>(car);
		Add<CarPhysics>(car, p => { p.m_CarControl = control; p.bodyColor = new Material((Shader)null); });
		// Two light objects at the same point, each with six lens flares as children.
		var gyros = new Gyrophare[2];
		for (int g = 0; g < 2; g++)
		{
			var light = Obj("Gyrophare" + (g + 1), car, 0f, 1.5f, 0f);
			gyros[g] = Add<Gyrophare>(light, gy =>
			{
				gy.blue = Add<LensFlare>(Obj("blue", light)); gy.red = Add<LensFlare>(Obj("red", light)); gy.white = Add<LensFlare>(Obj("white", light));
				gy.blue2 = Add<LensFlare>(Obj("blue2", light)); gy.red2 = Add<LensFlare>(Obj("red2", light)); gy.white2 = Add<LensFlare>(Obj("white2", light));
			});
		}
		var siren = Add<Siren>(Obj("Siren", car), s => s.a = new[] { new AudioClip { name = "siren1" }, new AudioClip { name = "siren2" } });
		// The siren's AudioSource is added to its object after Siren.
		Add<AudioSource>(siren.gameObject);
		Add<GyroManage>(car, g => { g.gyro1 = gyros[0]; g.gyro2 = gyros[1]; g.audioSiren = siren; });
		Add<PlayerMove>(car);
		Add<InputClavier>(car);
		Add<InputTactil>(car);
		Add<InputGyro>(car);
		// CarEffects comes after CarPhysics is added, because it reads that component.
		SoloCarParts(car);
		CarEffects(car);
		return car;
	}

	static GameObject Pad<T>(string name, GameObject parent, bool mobilePad) where T : Component
	{
		var go = Obj(name, parent);
		// Every pad gets a GUITexture with a 1 x 1 texture before its component T is added.
		Add<GUITexture>(go, t => t.texture = new Texture2D(1, 1));
		Add<T>(go);
		// Only the left and right pads get a child MobilePad with its own GUITexture.
		if (mobilePad) Add<GUITexture>(Obj("MobilePad", go));
		return go;
	}

	public static void FreeFlight()
	{
		Obj("SpawnStart_Main", null, 0f, 0f, 0f);
		var game = Obj("Game");
		Add<StartUp>(game, s => s.initCAR = true);
		Add<MyGame>(game);

		var cam = Obj("Main Camera", null, 0f, 5f, -10f);
		// Tagged MainCamera, so lookups of the main camera find this object.
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<AudioListener>(cam);
		Add<Write>(cam);
		Add<ControlSettings>(cam, c =>
		{
			// Keyframes (0, 0) and (1, 1) with slopes of 1 make each curve the identity: an input
			// of 0.5 gives 0.5.
			c.TURN_CURVE_STICK = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
			c.TURN_CURVE_WHEEL = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
			c.TURN_CURVE_TILT = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
			c.FORWARD_CURVE = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
		});
		Add<CameraMove>(cam);

		Add<Light>(Obj("Directional light", null, 0f, 50f, 0f));
		var terrain = Obj("Terrain_Imported");
		Add<Terrain>(terrain);

		var fps = Obj("Fps");
		Add<Fps>(fps);
		Add<ManageQuality>(fps, q => { q.shader_low = new Shader { name = "low" }; q.shader_high = new Shader { name = "high" }; q.mat_terrain = new Material((Shader)null); });

		var gui = Obj("GuiControl");
		Add<ManageGUI>(gui);
		Add<ToolBoard>(gui);

		var controls = Obj("AllControls");
		Pad<GuiPadVertical>("LeftPad", controls, true);
		Pad<GuiPadHorizontale>("RightPad", controls, true);
		Pad<GuiSteerWheel>("SteerPad", controls, false);
		Pad<GuiPad>("CenterPad", controls, false);
		Pad<GuiButton>("BreakButton", controls, false);
		var map = Obj("MapButton", controls);
		Add<GuiButtonRect>(map);
		Add<MapGui>(map, m => { m.texSingleStarOn = new Texture2D(1, 1); m.texSingleStarOff = new Texture2D(1, 1); m.txt_iconMissions = new Texture2D(1, 1); m.txtMap = new Texture2D(64, 64) { name = "map" }; });

		var stars = Obj("MainStars");
		Add<StarsMain>(stars);

		var missions = Obj("Missions");
		Add<AudioSource>(missions);
		// The mission starts are built before ManageMission is added to the same object, and that
		// one ManageMission is then handed to the radar flashes, the dialogs and the traffic.
		MissionStarts(missions);
		var manage = Add<ManageMission>(missions, m => { m.StarOn = new Material((Shader)null); m.StarOff = new Material((Shader)null); });
		RadarFlashes(manage);

		Dialogs(manage);
		QuickBuy();
		Traffic(manage); Effects();
		FreeRoam();
	}
}
