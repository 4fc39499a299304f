// Mission prefabs with opponents: race (24), chase (8), dodge (29), ram jam (32). Each is laid out
// from its mission's SpawnStart (the car faces +z there): the AI cars, their routes of AIChecks and
// the pieces the mission's script looks up. An AI car is a body (Rigidbody, a solid collider for the
// player to hit, CarControl, AIMoveToPoint, AIMain) with its layer-12 collider two levels down, as
// CheckWarn reads it.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void Race(GameObject mission, OneMission data)
	{
		AtSpawnStart(mission, data);
		var race = Add<RaceCheckpoint>(mission);
		// The lap: three checkpoints and the finish line just ahead of the grid, which the AI cars cross
		// first to start their lap 0.
		var at = new[] { new Vector3(0f, 0f, 90f), new Vector3(60f, 0f, 90f), new Vector3(60f, 0f, 10f), new Vector3(0f, 0f, 10f) };
		var checks = new CheckWarn[at.Length];
		for (int i = 0; i < at.Length; i++)
		{
			var go = Obj(i < 3 ? "Check" + (i + 1) : "Finish", mission, at[i].x, at[i].y, at[i].z);
			Add<MeshRenderer>(go, r => r.sharedMaterial = new Material((Shader)null) { name = "check" });
			Add<SphereCollider>(go, c => { c.isTrigger = true; c.radius = 10f; });
			checks[i] = Add<CheckWarn>(go, c => c.StayActive = true);
		}
		for (int i = 0; i < at.Length; i++)
		{
			if (i + 1 < at.Length) checks[i].nextCheck = checks[i + 1];
			if (i > 0) checks[i].previousCheck = checks[i - 1];
		}
		race.firstCheck = checks[0];
		// The AI cars' way round, through the checkpoints and on past the finish line.
		var route = Route(mission, "Route", at[0], at[1], at[2], new Vector3(-15f, 0f, 10f));
		// opt2 counts the player's rivals and one more: the cars behind when none has finished.
		var cars = new List<AIMain>();
		var grid = new[] { new Vector3(-5f, 0f, -2f), new Vector3(5f, 0f, -2f), new Vector3(-5f, 0f, -10f) };
		for (int i = 0; i < (int)data.opt2 - 1; i++) cars.Add(AICar(mission, "Racer" + (i + 1), grid[i], 0f, route, 18f - 2f * i));
		race.AIcars = cars.ToArray();
	}

	static void Chase(GameObject mission, OneMission data)
	{
		AtSpawnStart(mission, data);
		var route = Route(mission, "Route", new Vector3(0f, 0f, 100f), new Vector3(20f, 0f, 140f));
		var target = AICar(mission, "Target", new Vector3(0f, 0f, 15f), 0f, route, 12f);
		target.DontHit = true;
		Add<FollowCar>(mission, f => { f.aiCar = target.transform; f.DistanceFailed = 60f; });
		if (data.opt3 != 3) return;
		// The cargo: a container that moves onto the player's "pos_boxtrigger", its four boxes off
		// until it lets them in.
		var container = Obj("BoxContainer", mission);
		Add<BoxCollider>(container, c => c.isTrigger = true);
		Add<BoxContainer>(container);
		for (int i = 1; i <= 4; i++) { var box = Inactive(Obj("carrybox" + i, container, 0f, 0.5f, i - 2.5f)); Add<BoxCollider>(box); Add<Rigidbody>(box); }
	}

	static void Dodge(GameObject mission, OneMission data)
	{
		AtSpawnStart(mission, data);
		Add<DodgeMain>(mission, d => d.balloonExplode = Inactive(Obj("BalloonExplode", mission)).transform);
		// Oncoming cars on the bridge, each driving straight down its lane to past the start.
		var lanes = new[] { new Vector3(0f, 0f, 50f), new Vector3(-4f, 0f, 80f), new Vector3(4f, 0f, 110f), new Vector3(0f, 0f, 140f) };
		for (int i = 0; i < lanes.Length; i++)
			AICar(mission, "Oncoming" + (i + 1), lanes[i], 180f, Route(mission, "Lane" + (i + 1) + "-", new Vector3(lanes[i].x, 0f, -60f)), 10f);
		var end = Obj("EndMission", mission, 0f, 0f, 160f);
		Add<SphereCollider>(end, c => { c.isTrigger = true; c.radius = 8f; });
		Add<EndMission>(end);
		GoalBeacon(end);
		Add<FallBridge>(SoloPiece("FallBridge", mission, new Vector3(0f, -20f, 80f), true)); // off the bridge: out of bounds
	}

	static void RamJam(GameObject mission, OneMission data)
	{
		AtSpawnStart(mission, data);
		var route = Route(mission, "Route", new Vector3(0f, 0f, 150f), new Vector3(60f, 0f, 250f));
		var target = AICar(mission, "Target", new Vector3(0f, 0f, 25f), 0f, route, 12f);
		var radar = Add<RadarMain>(mission, r => { r.myAICar = target; r.doRadarFlash = true; });
		Add<RadarCollide>(target.gameObject, c => c.myMission = radar);
		for (int i = 1; i <= 2; i++)
		{
			var star = Obj("RadarStar" + i, mission, 0f, 0f, 40f * i);
			Add<SphereCollider>(star, c => { c.isTrigger = true; c.radius = 2f; });
			Add<RadarStar>(star);
		}
	}

	// The "Mission" object at its mission's SpawnStart (FreeFlightUI's StartMission layout), with the
	// mission's sound and the Host's contacts for its AI cars.
	static void AtSpawnStart(GameObject mission, OneMission data)
	{
		mission.transform.position = new Vector3(200f * ((data.Id - 1) % 5) + 100f, 1f, 200f * ((data.Id - 1) / 5) + 205f);
		Add<AudioSource>(mission);
		Add<PhysicsContacts>(mission);
	}

	// A chain of AIChecks, the last one ending the drive.
	static AIChecks Route(GameObject mission, string name, params Vector3[] points)
	{
		AIChecks next = null;
		for (int i = points.Length - 1; i >= 0; i--)
		{
			var p = points[i];
			var n = next;
			next = Add<AIChecks>(Obj(name + (i + 1), mission, p.x, p.y, p.z), c => { c.nextId = n; c.minDistanceOK = 8f; });
		}
		return next;
	}

	static AIMain AICar(GameObject mission, string name, Vector3 at, float heading, AIChecks route, float maxSpeed)
	{
		var car = Obj(name, mission, at.x, at.y, at.z);
		car.transform.localEulerAngles = new Vector3(0f, heading, 0f);
		car.layer = 12;
		Add<Rigidbody>(car);
		Add<BoxCollider>(car);
		Add<CarControl>(car, c => c.maxSpeed = maxSpeed);
		Add<AIMoveToPoint>(car);
		Add<BoxCollider>(Obj("Collider", Obj("Body", car))).gameObject.layer = 12;
		return Add<AIMain>(car, a => a.firstCheck = route);
	}

	// The speed cameras of the FreeFlight scene that a ram jam flashes (ManageMission.Radar1..3, picked
	// by opt1), beside the ram jam missions' starts.
	static void RadarFlashes(ManageMission manage)
	{
		var radars = new GameObject[3];
		var ids = new[] { 6, 18, 23 };
		for (int i = 0; i < 3; i++)
		{
			radars[i] = Obj("Radar" + (i + 1), null, 200f * ((ids[i] - 1) % 5) + 110f, 0f, 200f * ((ids[i] - 1) / 5) + 240f);
			Add<AudioSource>(radars[i]);
			var white = Add<LensFlare>(Obj("white", radars[i], 0f, 3f, 0f));
			Add<RadarFlash>(radars[i], r => r.white = white);
		}
		manage.Radar1 = radars[0]; manage.Radar2 = radars[1]; manage.Radar3 = radars[2];
	}
}

// Unity's physics between a mission's AI cars and what they meet, which the Host delivers as Unity
// would: an AI car's collider entering a trigger sphere (a checkpoint), an AI car touching the
// player's car (Enter, Stay while they stay within reach, Exit), and cargo boxes in their container.
public class PhysicsContacts : MonoBehaviour
{
	public float reach = 3.5f;
	readonly HashSet<(GameObject, GameObject)> inside = new HashSet<(GameObject, GameObject)>();

	void FixedUpdate()
	{
		var player = CarCache.cachedCar;
		foreach (var ai in GetComponentsInChildren<AIMain>())
		{
			var body = ai.transform.GetChild(0).GetChild(0).gameObject;
			foreach (var t in GetComponentsInChildren<SphereCollider>())
				if (t.isTrigger) Meet(body, t.gameObject, t.radius, (a, b, phase) => Engine.Trigger(a, b, phase));
			if (player != null) Meet(player, ai.gameObject, reach, (a, b, phase) => Engine.Collide(a, b, a.GetComponent<Rigidbody>().velocity - b.GetComponent<Rigidbody>().velocity, phase));
		}
		// The cargo boxes inside a container's trigger.
		foreach (var c in FindObjectsOfType<BoxContainer>())
			foreach (Transform box in c.transform)
				if (box.gameObject.activeInHierarchy) Meet(box.gameObject, c.gameObject, 3f, (a, b, phase) => Engine.Trigger(a, b, phase));
	}

	void Meet(GameObject a, GameObject b, float within, System.Action<GameObject, GameObject, string> deliver)
	{
		bool was = inside.Contains((a, b));
		if (Vector3.Distance(a.transform.position, b.transform.position) < within) { deliver(a, b, was ? "Stay" : "Enter"); inside.Add((a, b)); }
		else if (was) { inside.Remove((a, b)); deliver(a, b, "Exit"); }
	}
}
