// Mission prefabs of the types that no mission of the table uses: parking (2), animals (19),
// no escape (25), wild boars (27), rescue (31), cones (33), radar boxes (35), packages (36), and
// the helicopter to follow (as a follow-me, 8). Laid out around the player's car, facing +z as the car spawns.
using System;
using UnityEngine;

public static partial class Scenes
{
	// Builds "M<Id>-prefab" with its "Mission" object, woken once complete, as an instantiated prefab.
	public static GameObject OtherMission(OneMission data)
	{
		GameObject root;
		using (Engine.DeferAwake())
		{
			root = Obj("M" + data.Id + "-prefab");
			root.transform.position = CarCache.cachedCar.transform.position;
			var m = Obj("Mission", root);
			Add<AudioSource>(m);
			switch (data.Type)
			{
				case 2: Add<ParkingMain>(m); Pieces<ParkingStar>(m, "ParkingStar", 3, true); EndPoint(m); break;
				case 19: Animals(m); break;
				case 25: Add<NoescapeMain>(m); Opponent(m, "Opponent1", -6f); Opponent(m, "Opponent2", 6f); Add<BoxCollider>(Obj("Water", m, 0f, -5f, 0f)).gameObject.layer = 4; break;
				case 27: Add<SanglierMain>(m); Boar(m); EndPoint(m); break;
				case 31: Add<RescueMain>(m, r => r.Beacon = Obj("CrashSite", m, 0f, 0f, 80f).transform); break;
				case 33: Add<CheckAlt>(m); Pieces<ConeTouched>(m, "Cone", 2, false); EndPoint(m); break;
				case 35: RadarTarget(m); break;
				case 36: Add<FindPackages>(m, f => { f.audioHurt = Add<AudioSource>(Obj("AudioHurt", m)); f.audioOk = Add<AudioSource>(Obj("AudioOk", m)); }); Pieces<PackageOne>(m, "Package", 3, true); break;
				case 8: Copter(m); EndPoint(m); break;
			}
			Art(root);
		}
		return root;
	}

	// Pieces 10 m apart ahead of the car, each with its collider (a trigger or a solid) and a sound.
	static void Pieces<T>(GameObject m, string name, int n, bool trigger) where T : Component
	{
		for (int i = 1; i <= n; i++)
		{
			var p = Obj(name + i, m, 0f, 0f, 10f * i);
			Add<BoxCollider>(p, c => c.isTrigger = trigger);
			Add<AudioSource>(p);
			Add<T>(p);
		}
	}

	static void EndPoint(GameObject m)
	{
		var end = Obj("EndMission", m, 0f, 0f, 60f);
		Add<BoxCollider>(end, c => c.isTrigger = true);
		Add<EndMission>(end);
	}

	// Two animals near the car: one close enough to run off to the way out, one to attack first.
	static void Animals(GameObject m)
	{
		Add<BirdExt>(m, b => { b.audioHurt = Add<AudioSource>(Obj("AudioHurt", m)); b.audioOk = Add<AudioSource>(Obj("AudioOk", m)); });
		var pen = Obj("Pen", m, 0f, 0f, -40f).transform;
		var w1 = Obj("Wolf1", m, 0f, 0f, 8f);
		var w2 = Obj("Wolf2", m, 20f, 0f, 0f);
		Add<WolfOne>(w1, w => w.checks = new[] { pen });
		Add<WolfOne>(w2, w => w.checks = new[] { Obj("Wolf2Check", m, 14f, 0f, 0f).transform, pen });
		Add<BoxCollider>(w1); Add<BoxCollider>(w2);
	}

	// A mission car driving to its last check 40 m ahead.
	static GameObject Opponent(GameObject m, string name, float x)
	{
		var car = Obj(name, m, x, 0f, 0f);
		Add<Rigidbody>(car); Add<BoxCollider>(car); Add<CarControl>(car); Add<AIMoveToPoint>(car);
		var check = Add<AIChecks>(Obj(name + "End", m, x, 0f, 40f));
		Add<AIMain>(car, a => a.firstCheck = check);
		return car;
	}

	static void Boar(GameObject m)
	{
		var boar = Obj("Boar1", m, 0f, 0f, 30f);
		Add<Animation>(boar); Add<Rigidbody>(boar); Add<BoxCollider>(boar);
		Add<SkinnedMeshRenderer>(Obj("Body", boar));
		Add<SanglierOne>(boar, s => { s.typeMoveFast = true; s.ActiveDist = 40f; s.maxSpeed = 0.1f; });
	}

	// The truck to ram, carrying four boxes in its container.
	static void RadarTarget(GameObject m)
	{
		var target = Opponent(m, "Target", 0f);
		var container = Obj("BoxContainer", target, 0f, 1f, -2f);
		Add<BoxCollider>(container, c => c.isTrigger = true);
		Add<BoxContainer>(container, b => b.isAiVehicle = true);
		for (int i = 1; i <= 4; i++) { var box = Obj("CarryBox" + i, container); Add<BoxCollider>(box); Add<Rigidbody>(box); }
		Add<RadarBoxes>(m, r => r.myAICar = target.GetComponent<AIMain>());
	}

	// The helicopter "AI" ahead of the car, its rotors, and its route of three points.
	static void Copter(GameObject m)
	{
		var ai = Obj("AI", m, 0f, 10f, 15f);
		Add<Rigidbody>(ai);
		Add<HeliScratch>(ai, h => h.myAudio = Add<AudioSource>(ai));
		var model = Obj("AIModele", ai);
		Add<HeliRotateY>(Obj("ai_pale1", model, 0f, 2f, 0f));
		Add<HeliRotateX>(Obj("ai_pale2", model, 0f, 1f, -6f));
		Add<HeliRotateZ>(Obj("ai_pale3", model, 0f, 1f, -6f));
		var p3 = Obj("ParcoursPos3", m, 30f, 10f, 70f);
		var p2 = Obj("ParcoursPos2", m, 0f, 15f, 60f);
		var p1 = Obj("ParcoursPos1", m, 0f, 10f, 40f);
		Add<ParcoursInit>(p3, p => p.nextId = new GameObject[0]);
		Add<ParcoursInit>(p2, p => { p.nextId = new[] { p3 }; p.dropRopes = true; });
		Add<ParcoursInit>(p1, p => p.nextId = new[] { p2 });
		Add<AiPhysique>(ai); Add<AiMove>(ai); Add<AiPointToPointMove>(ai);
		Add<FollowMeCopter>(ai, f => f.DistanceFailed = 60f);
	}
}
