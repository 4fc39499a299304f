// The effects on the car prefab and in the FreeFlight scene (shadow, dents, wheels, water, rotators,
// billboards, texture scrollers, combined meshes, ...) and the debug tools, shown in debug mode only.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// A box mesh of the given size, centred on its object.
	public static Mesh Cube(Vector3 size)
	{
		var v = new Vector3[8];
		// Bits 0, 1 and 2 of the index choose the sign of x, y and z, so vertex 5 (binary 101) is
		// (+x, -y, +z) times half the size; a zero size component gives a flat shape, as the
		// planes and road use.
		for (int i = 0; i < 8; i++) v[i] = Vector3.Scale(size * 0.5f, new Vector3((i & 1) != 0 ? 1f : -1f, (i & 2) != 0 ? 1f : -1f, (i & 4) != 0 ? 1f : -1f));
		// The 36 indices make 12 triangles, two for each of the six faces.
		return new Mesh { name = "Cube", vertices = v, triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 } };
	}

	static GameObject Shape(string name, GameObject parent, Vector3 pos, Vector3 size, Material material = null)
	{
		var go = Obj(name, parent, pos.x, pos.y, pos.z);
		Add<MeshFilter>(go, f => f.sharedMesh = Cube(size));
		// Without a material, each shape gets a new one of its own named after the object; only
		// shapes handed a shared material, such as the houses' brick, share one.
		Add<MeshRenderer>(go, r => r.sharedMaterial = material ?? new Material((Shader)null) { name = name });
		return go;
	}

	// On every car: the body the mud dents, the wheels KeepUpright reads, a suspension spring, the
	// shadow, the water splash, the towed buggy removed once its car is gone; the six-wheeled Car6
	// mirrors its rear wheels onto the second axle.
	static void CarEffects(GameObject car)
	{
		Shape("Body", car, new Vector3(0f, 0.5f, 0f), new Vector3(2f, 1f, 4f));
		var wheels = new System.Collections.Generic.Dictionary<string, CarWheel>();
		foreach (var w in new[] { "FL", "FR", "RL", "RR", "RL2", "RR2" })
		{
			// The second-axle wheels RL2 and RR2 exist only on Car6, so on every other car the
			// dictionary has just four entries.
			if (w.EndsWith("2") && car.name != "Car6") continue;
			// The second letter gives the side (L is x -1, R is x +1); front wheels sit at z 1.4,
			// the rear axle at -1.2 and the second rear axle at -2.4, so RR2 lands at (1, 0,
			// -2.4).
			float x = w[1] == 'L' ? -1f : 1f, z = w[0] == 'F' ? 1.4f : w.EndsWith("2") ? -2.4f : -1.2f;
			wheels[w] = Add<CarWheel>(Obj("Wheel" + w, car, x, 0f, z));
		}
		// FL is never skipped, so this lookup works on every car.
		Add<SuspensionSpring>(Obj("SpringFL", car, -1f, 0.8f, 1.4f), s => s.targetTransform = wheels["FL"].transform);
		// The mesh and collider lists start empty rather than null.
		Add<MudDamage>(car, m => { m.DeformMeshes = new System.Collections.Generic.List<MeshFilter>(); m.DeformColliders = new System.Collections.Generic.List<MeshCollider>(); m.outerRadius = 1.5f; m.rippleShapeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f)); });
		Add<KeepUpright>(car);
		Add<Ombre>(car);
		var buggy = car.transform.Find("Buggy");
		// Find returns null when the car has no direct child named Buggy, and then no ParentCheck
		// is added.
		if (buggy != null) Add<ParentCheck>(buggy.gameObject, p => p.originalParentRoot = car.transform);
		// GetComponent needs the CarPhysics that Car adds before calling CarEffects; called on an
		// object without one it would return null and this assignment would throw.
		car.GetComponent<CarPhysics>().heliSplash = Engine.Prefab(() => { var s = Obj("Splash"); Add<ParticleSystem>(s); Add<KillInSeconds>(s); return s; }).transform;
		// The lookups below read RL2 and RR2, which the loop above creates only for Car6.
		if (car.name == "Car6")
			Add<WheelClone>(car, c =>
			{
				c.wheelSourceLeft = wheels["RL"]; c.wheelSourceRight = wheels["RR"]; c.wheelTargetLeft = wheels["RL2"]; c.wheelTargetRight = wheels["RR2"];
				c.rotationSourceLeft = c.positionSourceLeft = wheels["RL"].transform; c.rotationSourceRight = c.positionSourceRight = wheels["RR"].transform;
				c.rotationTargetLeft = c.positionTargetLeft = wheels["RL2"].transform; c.rotationTargetRight = c.positionTargetRight = wheels["RR2"].transform;
			});
	}

	/// <summary>
	/// A pulse curve that rises from 0 at time 0 to 1 at time 0.5 and falls back to 0 at time 1.
	/// </summary>
	static AnimationCurve Wave() { return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)); }

	static void Effects()
	{
		var root = Obj("Effects");
		Add<ParticleEmitter>(Obj("WatterPlane", root));
		Shape("OmbrePlane", root, Vector3.zero, new Vector3(3f, 0f, 5f));

		// The lake: a hidden water trigger on layer 4 that fails the run, and its rippling surface.
		var lake = Obj("Lake", root, -60f, -2f, 40f);
		var water = Shape("WaterTrigger", lake, Vector3.zero, new Vector3(40f, 4f, 40f));
		water.layer = 4;
		// The collider size repeats the shape's 40 x 4 x 40, so the trigger volume matches the
		// hidden box.
		Add<BoxCollider>(water, c => { c.isTrigger = true; c.size = new Vector3(40f, 4f, 40f); });
		Add<HideMe>(water);
		Add<WaterTop>(water);
		Add<TextureAnimatorLac>(Shape("LakeSurface", lake, new Vector3(0f, 2f, 0f), new Vector3(40f, 0f, 40f)), t => { t.Speed = new Vector2(0.5f, 0.3f); t.Amplitude = new Vector2(0.1f, 0.05f); });
		var road = Shape("Road", root, new Vector3(0f, 0.01f, 30f), new Vector3(8f, 0f, 60f));
		// The scroller is handed the very material that Shape created for the road, so it acts on
		// what the road's renderer draws.
		Add<TextureScrollerRoads>(road, t => t.targMaterial = road.GetComponent<MeshRenderer>().sharedMaterial);
		Add<TextureBlitter>(Shape("AdBoard", root, new Vector3(15f, 3f, 20f), new Vector3(4f, 2f, 0.1f)), t => t.testTexture = new Texture2D(8, 4) { name = "advert" });

		// Houses joined into one mesh, and props.
		var village = Obj("Village", root, 60f, 0f, -40f);
		var brick = new Material((Shader)null) { name = "brick" };
		// The three houses sit at x 0, 12 and 24 inside the village and share the one brick
		// material.
		for (int i = 0; i < 3; i++) Shape("House" + (i + 1), village, new Vector3(12f * i, 2f, 0f), new Vector3(6f, 4f, 6f), brick);
		// CombineChildren is added only after the houses exist as children of the village.
		Add<CombineChildren>(village);
		var crate = Shape("Crate", root, new Vector3(0f, 1f, 8f), Vector3.one);
		Add<BoxCollider>(crate);
		Add<Rigidbody>(crate, r => r.isKinematic = true);
		Add<BeginKine>(crate);
		Add<Muehlenrad>(Shape("Muehlenrad", root, new Vector3(50f, 3f, -40f), new Vector3(0.5f, 5f, 5f)));
		Add<RotationModel>(Obj("WindmillBlades", village, 30f, 8f, 0f), r => { r.direction = Vector3.forward; r.speed = 45f; });
		Add<RotationWheel>(Obj("CartWheel", village, 5f, 0.5f, 6f));
		Add<RotateMe>(Obj("Fan", village, 0f, 4.5f, 0f));
		Add<RotateY>(Obj("RadarDish", village, 24f, 5f, 0f));
		Add<SinRotate>(Obj("Weathervane", village, 12f, 5f, 0f), s => { s.HzX = 0.5f; s.DistX = 30f; });
		Add<BillBoard>(Obj("TreeBillboard", root, -20f, 3f, 20f));
		Add<BillboardLook>(Obj("Cloud", root, 0f, 80f, 100f));
		var tree = Obj("Tree", root, -25f, 0f, 25f);
		Add<BillboardOne>(tree, b => { b.theMesh = Obj("TreeMesh", tree); b.theBB = Obj("TreeBB", tree); });
		Add<DetailShow>(Obj("Details", root), d => d.allGameObject = new[] { Obj("Grass1", root), Obj("Grass2", root) });
		// Add returns the component, so the pillars below become children of the Ruins object.
		var ruins = Add<WaitSpecificDistance>(Obj("Ruins", root, 0f, 0f, 120f), w => w.enableDistance = 50f);
		Obj("Pillar1", ruins.gameObject); Obj("Pillar2", ruins.gameObject);
		// The AudioSource is added to the same object, after PlaySound.
		Add<PlaySound>(Obj("Birds", root)).gameObject.AddComponent<AudioSource>();

		var hints = Obj("Hints");
		var circle = Obj("TapHint", hints);
		// The RectTransform is added before the Image and gets a 100 x 100 size.
		circle.AddComponent<RectTransform>().sizeDelta = new Vector2(100f, 100f);
		Add<Image>(circle);
		Add<PingPong>(circle, p => { p.opacityForTimeCurve = Wave(); p.sizeForTimeCurve = Wave(); });

		// The debug objects are built last, after all the scene effects.
		DebugTools();
	}

	// The debug tools: switched off at start unless Config.DEBUG is on.
	static void DebugTools()
	{
		var debug = Obj("DebugTools");
		Add<DebugModeOnly>(debug);
		Add<DebugListener>(debug);
		Add<DebugMission>(Obj("DebugMission", debug));
		Add<GenerateMap>(Obj("GenerateMap", debug));
		Add<DebugCar>(Obj("DebugCar", debug));
		var fps = Obj("FPSLabel", debug);
		Add<Text>(fps);
		// The Text is added before FPSLabel on the same object.
		Add<FPSLabel>(fps);
		var unlock = Add<UnlockThings>(Obj("UnlockThings", debug));
		// The button calls debugClicked on this UnlockThings instance.
		ButtonObj("UnlockButton", debug, unlock.debugClicked);
	}
}
