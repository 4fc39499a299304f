/*
 * Each time this component is enabled, it saves distance, max speed, the car's position and the
 * toolboard's fuel value to PlayerPrefs. StartUp reads the position keys back to respawn the car.
 */
using UnityEngine;

public class UIActive : MonoBehaviour {
	
	public ToolBoard myTool;
	
	
	Transform myPlayer{
		get{ return CarCache.cachedCar.transform; }
	}
	
	void OnEnable()
	{
		if (Config.DEBUG)
		{
			Debug.Log("Save PlayerPrefs : Kilometer - Maxspeed - LastPos - Fuel" );
		}
		PlayerPrefs.SetFloat ("distancekm", Config.DistanceKM);
		PlayerPrefs.SetFloat ("maxspeed", Config.MaxSpeed);
		
		
		PlayerPrefs.SetFloat ("lastposX", myPlayer.position.x);
		PlayerPrefs.SetFloat ("lastposY", myPlayer.position.y);
		PlayerPrefs.SetFloat ("lastposZ", myPlayer.position.z);
		
		PlayerPrefs.Save();
		
		PlayerPrefs.SetFloat ("fuel", myTool.FillFuelCL);
		PlayerPrefs.Save ();
	}
}
