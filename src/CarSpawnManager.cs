/*
 * Spawns AI vehicles at AIChecks points through a static instance set in Awake, cycling through
 * sourceVehicles in order and giving each new vehicle's AIMain its first check.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarSpawnManager : MonoBehaviour {

	public static CarSpawnManager self = null;
	public List<GameObject> sourceVehicles = new List<GameObject> ();

	public void Awake() 
	{
		self = this;
	}

	public static int spawnCounter;
	public static int lastVehicleType;

	public static void spawnRandomCar(AIChecks sourceCheck,bool forceOverride = false) { 
	
		Debug.Log("SRC " + sourceCheck + "(" + sourceCheck.name + ")");

		spawnCounter++;
		// Unforced calls spawn only when the counter is a multiple of ten, e.g. calls 10, 20 and
		// 30.
		var spawnCondition = forceOverride || spawnCounter % 10 == 0;
		if (!spawnCondition)
			return;

		lastVehicleType++;
		// The type counter is incremented before use, so the first spawn takes index 1 modulo
		// Count.
		var spawnedVehicle = Instantiate (self.sourceVehicles [lastVehicleType % self.sourceVehicles.Count]);

		spawnedVehicle.transform.position = sourceCheck.transform.position + Vector3.up*0.1f;
		spawnedVehicle.transform.eulerAngles = sourceCheck.transform.eulerAngles;

		var spawnedMain = spawnedVehicle.GetComponent<AIMain>();
		spawnedMain.firstCheck = sourceCheck;
	
	}

}
