// The FreeFlight scene's AI traffic (a ring road of route nodes that spawn cars through the spawner,
// parked cars woken by distance, the show/hide managers, waypoints) and the intro camera.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public const int RouteNodes = 20;
	public static readonly Vector3 RouteCenter = new Vector3(0f, 0f, 160f);
	public const float RouteRadius = 100f;

	// A traffic car prefab: the vehicle plug-in driven by AIMain through AIMoveToPoint; its
	// DistanceObject puts it back at its spawn point (and restarts AIMain) when it stalls.
	static GameObject TrafficCar(string name, float maxSpeed, float waitBeginDist = 0f)
	{
		var car = Obj(name);
		Add<Rigidbody>(car);
		Add<BoxCollider>(car);
		Add<CarControl>(car, c => c.maxSpeed = maxSpeed);
		Add<AIMoveToPoint>(car);
		var ai = Add<AIMain>(car, a => { a.generalTraffic = true; a.WaitPlayerStart = false; a.waitBeginDist = waitBeginDist; });
		Add<MaxSpeedModifier>(car);
		return car;
	}

	static void Traffic(ManageMission manage)
	{
		var root = Obj("Traffic");
		var spawner = Add<CarSpawnManager>(Obj("CarSpawnManager", root));
		for (int i = 1; i <= 2; i++)
		{
			int n = i;
			spawner.sourceVehicles.Add(Engine.Prefab(() =>
			{
				var car = TrafficCar("TrafficCar" + n, 8f + 4f * n);
				var ai = car.GetComponent<AIMain>();
				Add<DistanceObject>(car, d => { d.isTraffic = true; d.notifyComponents = new MonoBehaviour[] { ai }; });
				return car;
			}));
		}

		// The ring road, driven with rising index; each node has two lane markers and a waypoint.
		var route = Obj("Route", root);
		var nodes = new AIChecks[RouteNodes];
		for (int i = 0; i < RouteNodes; i++)
		{
			float a = Mathf.PI * 2f * i / RouteNodes;
			var node = Obj("AICheck" + (i + 1), route, RouteCenter.x + RouteRadius * Mathf.Sin(a), 0f, RouteCenter.z - RouteRadius * Mathf.Cos(a));
			node.transform.eulerAngles = new Vector3(0f, (float)(Math.Atan2(Math.Cos(a), Math.Sin(a)) * 180.0 / Math.PI), 0f);
			Obj("Lane1", node, -2f, 0f, 0f);
			Obj("Lane2", node, 2f, 0f, 0f);
			int index = i;
			Add<Waypoint>(node, w => w.m_Index = index);
			nodes[i] = Add<AIChecks>(node);
		}
		for (int i = 0; i < RouteNodes; i++) nodes[i].nextId = nodes[(i + 1) % RouteNodes];

		// Parked cars that ControlAI wakes when the player comes near.
		var parked = new AIMain[2];
		for (int i = 0; i < 2; i++)
		{
			var node = nodes[10 * i].transform;
			var car = TrafficCar("ParkedCar" + (i + 1), 10f, 40f);
			car.transform.SetParent(root.transform, false);
			car.transform.position = node.position + node.right * 6f;
			car.transform.rotation = node.rotation;
			parked[i] = car.GetComponent<AIMain>();
			parked[i].firstCheck = nodes[1 + 10 * i];
		}
		Add<ControlAI>(Obj("ControlAI", root), c => c.allAI = parked);

		// A fence that the car can knock over; hidden far away, it stands up again.
		var fence = Obj("Fence", root, 20f, 0.5f, 40f);
		Add<BoxCollider>(fence);
		Add<Rigidbody>(fence, r => r.isKinematic = true);
		Add<DistanceObject>(fence, d => { d.isSmashable = true; d.notifyComponents = new MonoBehaviour[0]; });

		var manager = Obj("ManageObject", root);
		Add<ManageObject>(manager, m =>
		{
			m.bumpclip = Add<AudioSource>(manager);
			m.prefab_BumpSparks = Engine.Prefab(() => { var s = Obj("BumpSparks"); Add<ParticleSystem>(s); Add<KillInSeconds>(s, k => k.aliveTime = 1f); return s; });
		});

		var farm = Obj("Farm", root, -150f, 0f, 100f);
		var details = Obj("FarmDetails", farm);
		Add<ManageObjectDetail>(farm, d => d.allActive = new[] { details });

		Intro(manage);
	}

	// The intro camera: it flies a Bezier spline through its CamIntroPos stops, fading in the
	// intro pages, and hands over to the main camera when it ends or is skipped: the intro's objects
	// go and what the intro keeps hidden (a blank placeholder) comes on.
	static void Intro(ManageMission manage)
	{
		var stuff = Obj("IntroStuff");
		var spline = Add<BezierSpline>(Obj("IntroSpline", stuff, 0f, 40f, 0f), s => s.points = new[]
		{
			new Vector3(0f, 0f, -100f), new Vector3(50f, 0f, -80f), new Vector3(80f, 10f, -20f), new Vector3(80f, 10f, 20f),
			new Vector3(80f, 10f, 60f), new Vector3(40f, 0f, 80f), new Vector3(0f, -30f, 40f),
		});
		var stops = new CamIntroPos[spline.CurveCount + 1];
		for (int i = 0; i < stops.Length; i++)
		{
			var p = Obj("CamIntroPos" + i, spline.gameObject);
			p.transform.localPosition = spline.points[3 * i];
			int k = i;
			stops[i] = Add<CamIntroPos>(p, c => { c.triggerObject1 = k == 1; c.unTriggerObject1 = k == 2; });
		}
		for (int i = 0; i + 1 < stops.Length; i++) stops[i].nextPos = stops[i + 1];
		spline.introPositions = stops;
		Add<SplineWalker>(Obj("IntroBird", stuff), w => { w.spline = spline; w.duration = 8f; w.lookForward = true; w.mode = SplineWalkerMode.Loop; });
		var flag = Engine.Prefab(() => Obj("IntroFlag")).transform;
		Add<SplineDecorator>(Obj("IntroFlags", stuff), d => { d.spline = spline; d.frequency = 2; d.items = new[] { flag }; });

		var pages = Obj("IntroPages", stuff);
		var page1 = Inactive(Obj("IntroPage1", pages));
		var cam = Obj("IntroCam", stuff);
		Add<Camera>(cam);
		Add<PointFollow3D>(cam, f => { f.myFuckingSpline = spline; f.firstIntroPosition = stops[0]; f.targetObject = Obj("IntroTarget", stuff); f.triggerObject1 = page1; });
		var intro = Add<IntroCamScript>(cam, s => { s.mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>(); s.stuffToEnable = Inactive(Obj("AfterIntro")); s.stuffToDistableOnExit = stuff; });
		manage.skipButton.GetComponent<Button>().onClick.AddListener(intro.Skip);
	}
}
