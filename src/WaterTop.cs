using UnityEngine;

public class WaterTop : MonoBehaviour {
	
	public static float lastActivateTime = 0;
	void OnTriggerEnter (Collider check) {
		
		// Only stepInGame and stepInGameButNotReady fail the car in water; every other step,
		// stepIntroCam included, returns here.
		if (Config.Step == Config.stepIntroCam) {
			return;
		}
		
		if(Config.Step != Config.stepInGame && Config.Step !=Config.stepInGameButNotReady) {
			return;
		}
		
		if (isItAFuckingCar(check.transform))
		{
			CarCache.cachedCar.GetComponent<CarPhysics>().FailedWater();
		}
	}
	/// <summary>
	/// Walks to the root so a hit on any child collider of the car counts.
	/// </summary>
	public bool isItAFuckingCar(Transform inTransform){
		// follow the parent hierarchy up to the root object
		while (inTransform.parent != null){
			inTransform = inTransform.parent;
		}
		if (inTransform == CarCache.cachedCar.transform) {
			return true;
		}
		
		return false;
	}
}
