/*
 * Shows thisGameobject only while the cached car is more than 1250 units from the origin along x
 * or z, and hides it inside that square. It does nothing while Config.refreshObjectQuality is
 * false.
 */
using UnityEngine;

public class ManageLimit : MonoBehaviour {
	
	private bool isActive;
	
	public GameObject thisGameobject;
	
	private Transform player{
		get{ return CarCache.cachedCar.transform; }
	}
	
	
	void Start () {
		isActive = true;	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!Config.refreshObjectQuality)return;
		
		bool isOutside = Mathf.Abs(player.position.x) > 1250 || Mathf.Abs(player.position.z) > 1250;
		
		// isActive starts true, so the first refresh that finds the car inside the square hides
		// the object.
		if(!isActive && isOutside)
		{
			isActive = true;
			thisGameobject.SetActive(true);
		}
		else if(isActive && !isOutside)
		{
			isActive = false;
			thisGameobject.SetActive(false);
		}
		
	}
}
