// Jobs 21 (effects), 22 (debug tools) and 23 (data pieces).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests
{
	/// <summary>
	/// Enumerable.First throws when no object has the name, so a missing scene object fails the
	/// test on this line.
	/// </summary>
	static GameObject Named(string name) { return Engine.AllObjects().First(o => o.name == name); }

	[Fact]
	public void MudDentsTheCarHousesAreCombinedAndTheLakeFailsTheRun()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		Game.Run(1f);
		var car = CarCache.cachedCar;
		var body = car.transform.Find("Body").GetComponent<MeshFilter>();
		var before = body.mesh.vertices;
		var crate = Named("Crate");
		// The crate is put 2.5 units ahead so the collision lands on the car's front.
		crate.transform.position = car.transform.position + car.transform.forward * 2.5f;
		Engine.Collide(car, crate, car.transform.forward * 10f);
		var after = body.mesh.vertices;
		// Only the first eight vertices are compared; at least one of them must have moved.
		var dented = Enumerable.Range(0, 8).Where(i => after[i] != before[i]).ToArray();
		Assert.NotEmpty(dented);
		// Each moved vertex went up and was already on the front half (z above zero), matching a
		// hit from straight ahead.
		Assert.All(dented, i => Assert.True(after[i].y > before[i].y && before[i].z > 0f));
		var normals = body.mesh.normals;
		// Recalculating gives the same normals only if the dent code already recalculated them
		// after moving the vertices.
		body.mesh.RecalculateNormals();
		Assert.Equal(normals, body.mesh.normals); // lit from the dented shape
		Assert.False(crate.GetComponent<Rigidbody>().isKinematic);

		var village = Named("Village");
		// The houses are drawn through one combined Village mesh, which is why House1's own
		// renderer is off.
		Assert.Equal(24, village.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
		Assert.Equal("brick", village.GetComponent<MeshRenderer>().sharedMaterial.name);
		Assert.False(Named("House1").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(8, Named("AdBoard").GetComponent<MeshRenderer>().sharedMaterial.mainTexture.width);
		// The wheel turns 10 degrees per second of game time; precision 1 compares to one decimal
		// place.
		Assert.Equal(10f * Time.time, Named("Muehlenrad").transform.localEulerAngles.z, 1);

		// Step is set to 1 first, so the water trigger fires during play; it moves Step to 6 with
		// the failure text and a retry button.
		Config.Step = 1;
		Engine.Trigger(car, Named("WaterTrigger"));
		Assert.Equal(6, Config.Step);
		Assert.Equal("Don't fall in the water !", Play.Find<Write>("Main Camera").failedExplication);
		Assert.NotNull(GameObject.Find("LostRetryButton"));
	}

	[Fact]
	public void DebugToolsTeleportDrawTheMapUnlockAndSwitchTestModesOnlyInDebug()
	{
		Play.Fresh();
		Game.Load("FreeFlight");
		Assert.Null(GameObject.Find("DebugMission"));

		Play.Fresh();
		Config.DEBUG = true;
		DebugListener.isTesting = true;
		// A fresh temp folder per run keeps Minimap.png writes apart; the map is written one level
		// above dataPath, as the assert below checks.
		Application.dataPath = Path.Combine(Path.GetTempPath(), "offroad-map-" + System.Guid.NewGuid().ToString("N"), "Data");
		Directory.CreateDirectory(Application.dataPath);
		Game.Load("FreeFlight");
		// Three GUI clicks a tenth of a second apart; the asserts check their effects: the car at
		// StartMission2's respawn point and the minimap file written.
		Game.Run(0.5f, new List<TimedInput> { TimedInput.Parse("gui:740,10@0.1"), TimedInput.Parse("gui:860,10@0.2"), TimedInput.Parse("gui:95,45@0.3") });
		Assert.Equal(Named("StartMission2").GetComponent<StartMission>().ReSpawn.position, CarCache.cachedCar.transform.position);
		Assert.True(File.Exists(Path.Combine(Application.dataPath, "..", "Minimap.png")));
		Game.Click("UnlockButton");
		Assert.Equal(5f, StartMission.debugOverride);

		// The first test mode turns the main camera off and the FPS label ends with the mode count
		// and "No Camera".
		DebugListener.incrementTestMode();
		Game.Run(0.1f);
		Assert.False(GameObject.Find("Main Camera").GetComponent<Camera>().enabled);
		Assert.EndsWith("MODE: 0/11INFO: No Camera", Play.Find<Text>("FPSLabel").text);
		// No Game.Run follows, so switching to the next mode takes effect at once: the camera
		// comes back and ManageGUI is disabled.
		DebugListener.incrementTestMode();
		Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().enabled);
		Assert.False(Play.Find<ManageGUI>("GuiControl").enabled);
	}

	[Fact]
	public void DataPiecesComputeAnglesTableValuesAndRotations()
	{
		var p = new Param2Point();
		// From the origin to (1, 2, 1), x and z are equal, so angleXZ is 45 degrees.
		p.calculParam(Vector3.zero, new Vector3(1f, 2f, 1f), 0f);
		Assert.Equal(45f, p.angleXZ, 3);
		Assert.True(p.angleXY < 0f);
		Assert.Equal(2f, p.maxDistance());
		// A point straight along negative x gives angleXZ 180 degrees.
		p.calculParam(Vector3.zero, new Vector3(-1f, 0f, 0f), 90f);
		Assert.Equal(180f, p.angleXZ, 3);

		// InitTab must run before Sine and Cose; Cose(5π) = -1 shows inputs past 2π are handled,
		// and the loose precision allows for table lookup.
		CosSinFast.InitTab();
		Assert.Equal(1f, CosSinFast.Sine(Mathf.PI / 2f), 4);
		Assert.Equal(-1f, CosSinFast.Cose(5f * Mathf.PI), 3);

		var t = new PrinoDex.QuickRopes.TransformSettings { rotation = Quaternion.Euler(0f, 90f, 0f) };
		Assert.Equal(90f, t.eulerRotation.y, 3);
		var tile = new tile_class(3, 4);
		// reset brings the tile from (3, 4) back to zero in both coordinates.
		tile.reset();
		Assert.Equal(0, tile.x + tile.y);
		// A null source gives an empty slotInts, not an exception.
		Assert.Empty(new AdJsonFileData(null).slotInts);
	}
}
