/*
 * Spawns the selected car for the menu: it loads the prefab "carModel/Car" plus Config.CAR (Car3
 * for 3), applies Config.COLORCAR to paintable cars, names it Player and seats it under
 * CarMenuPosition with zero local pose and unit scale.
 */
using UnityEngine;

public class CarMenu : MonoBehaviour {

	void Awake () {
		GameObject car= Instantiate(Resources.Load("carModel/Car"+Config.CAR), transform.position, transform.rotation) as GameObject;
		var info = car.GetComponent<CarInfo>();
		if(info.canColor) {
			info.MainTexture.color = Config.COLORCAR;
		}
		car.transform.localScale = transform.localScale;
		car.name="Player";
		GameObject cposition=GameObject.Find("CarMenuPosition");
		car.transform.parent=cposition.transform;
		car.transform.localPosition=Vector3.zero;
		car.transform.localEulerAngles=Vector3.zero;
		car.transform.localScale=Vector3.one;	
	}
	
}
