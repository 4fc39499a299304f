using UnityEngine;

public class WaterTop : MonoBehaviour {
	
	public static float lastActivateTime = 0;
	void OnTriggerEnter (Collider check) {
		
		// Only steps 1 and 5 fail the car in water; every other step, 7 included, returns here.
		if (Config.Step == 7) {
			return;
		}
		
		if(Config.Step != 1 && Config.Step !=5) {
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
