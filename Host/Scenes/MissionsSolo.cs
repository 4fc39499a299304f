// Mission prefabs without opponents: delivery (34), checkpoints and towing (5), obstacle course (22), smash (30).
// The pieces lie along +z from the mission's SpawnStart, under the "Mission" object.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void Delivery(GameObject mission, OneMission data)
	{
		Add<AudioSource>(mission);
		var main = Add<CheckBoxes>(mission);
		main.firstCheck = SoloChecks(mission, data, 3);
		SoloEnd(mission, data, 160f, false);
		// The logs ride in the container, which moves onto the truck's "pos_boxtrigger".
		var o = SoloOrigin(data);
		var container = SoloPiece("BoxContainer", mission, o, true);
		Add<BoxContainer>(container);
		for (int i = 1; i <= 4; i++)
		{
			var box = SoloPiece("carrybox" + i, container, o + new Vector3(0f, 1f, i - 2.5f), false);
			Add<Rigidbody>(box);
			Add<CarryBox>(box);
		}
	}

	static void Checkpoints(GameObject mission, OneMission data)
	{
		Add<AudioSource>(mission);
		var main = Add<CheckMain>(mission);
		main.firstCheck = SoloChecks(mission, data, 3);
		SoloEnd(mission, data, 160f, false);
		var o = SoloOrigin(data);
		for (int i = 1; i <= 3; i++) Add<ConeTouched>(SoloPiece("Cone" + i, mission, o + new Vector3(6f, 0f, 40f * i - 20f), false));
		Add<GrassTouched>(SoloPiece("Grass", mission, o + new Vector3(-10f, 0f, 60f), true));
	}

	static void ObstacleCourse(GameObject mission, OneMission data)
	{
		Add<AudioSource>(mission);
		Add<ParcoursMain>(mission);
		var o = SoloOrigin(data);
		for (int i = 1; i <= 2; i++) Add<ParcoursStar>(SoloPiece("ParcoursStar" + i, mission, o + new Vector3(0f, 1f, 40f * i), true));
		Add<FallBridge>(SoloPiece("FallBridge", mission, o + new Vector3(0f, -20f, 60f), true));
		SoloEnd(mission, data, 120f, true);
	}

	static void Smash(GameObject mission, OneMission data)
	{
		Add<DemolitionCount>(mission);
		var o = SoloOrigin(data);
		for (int i = 1; i <= (int)data.opt1; i++)
		{
			var prop = SoloPiece("Prop" + i, mission, o + new Vector3(i % 3 * 4f - 4f, 0f, 15f * i), true);
			Add<AudioSource>(prop);
			Add<Rigidbody>(prop, r => r.isKinematic = true);
			Add<DemolitionOne>(prop);
		}
		SoloEnd(mission, data, 160f, true);
	}

	// The world position of the mission's SpawnStart (see MissionStarts).
	static Vector3 SoloOrigin(OneMission data)
	{
		int i = data.Id - 1;
		return new Vector3(200f * (i % 5) + 100f, 1f, 200f * (i / 5) + 205f);
	}

	// A visible piece with its own material and a box collider.
	static GameObject SoloPiece(string name, GameObject parent, Vector3 at, bool trigger)
	{
		var go = Obj(name, parent, at.x, at.y, at.z);
		Add<MeshRenderer>(go, r => r.sharedMaterial = new Material((Shader)null) { name = name });
		Add<BoxCollider>(go, c => c.isTrigger = trigger);
		return go;
	}

	// A chain of checkpoints, 40 units apart; returns the first.
	static CheckWarn SoloChecks(GameObject mission, OneMission data, int count)
	{
		var o = SoloOrigin(data);
		CheckWarn first = null, last = null;
		for (int i = 1; i <= count; i++)
		{
			var check = Add<CheckWarn>(SoloPiece("Check" + i, mission, o + new Vector3(0f, 0f, 40f * i), true));
			if (last != null) { last.nextCheck = check; check.previousCheck = last; } else first = check;
			last = check;
		}
		return first;
	}

	// The finish; where a script sets its warning at the last checkpoint, it starts off.
	static void SoloEnd(GameObject mission, OneMission data, float z, bool warning)
	{
		var end = SoloPiece("EndMission", mission, SoloOrigin(data) + new Vector3(0f, 0f, z), true);
		Add<Clignote>(end, c => { c.isWarning = warning; c.colorWarn = Color.red; });
		Add<EndMission>(end);
		GoalBeacon(end);
	}

	// The sinking rings over a mission's finish, which the objective arrow points at.
	static void GoalBeacon(GameObject end)
	{
		float y = end.transform.position.y;
		var beacon = Add<Beacon>(Obj("Beacon", end), b => { b.Speed = 2f; b.minY = y; b.maxY = y + 6f; });
		for (int i = 0; i < 3; i++) Add<BeaconRing>(Obj("Ring" + (i + 1), beacon.gameObject, 0f, 2f * i, 0f));
	}

	// On every car: the truck bed the delivery container sits on, and the towed buggy (sub vehicle 1)
	// that Deparent frees and hinges to the car when a mission spawns it.
	public static void SoloCarParts(GameObject car)
	{
		Obj("pos_boxtrigger", car, 0f, 1f, -1.5f);
		var buggy = Inactive(Obj("Buggy", car, 0f, 0f, -6f));
		Add<Rigidbody>(buggy);
		Add<BoxCollider>(buggy);
		Add<CameraDistance>(car, c => c.myCameraDistance = 0f);
		Add<Deparent>(car, d => { d.myVehicleID = 1; d.deparentTransforms.Add(buggy.transform); d.joinMeTo = buggy.transform; d.overrideCameraDistance = 12f; });
	}
}
