/*
 * Shows or hides every GameObject in allActive, depending on whether the object named "Player" is
 * within Config.ObjectDistance × DistanceMult. It switches only on a change and pauses while
 * Config.refreshObjectQuality is false.
 */
using UnityEngine;

public class ManageObjectDetail : MonoBehaviour {
	private Transform player;
	private Transform thisTransform;
	private bool isActive;
	
	public float DistanceMult=1f;
	
	public GameObject[] allActive;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		player = GameObject.Find ("Player").transform;
		isActive = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!Config.refreshObjectQuality)return;

		float distance = Utils.DistanceFast (player.position, thisTransform.position);
		
		// Example: ObjectDistance 100 with DistanceMult 1.5 gives a 150-unit threshold.
		if(!isActive && distance < (Config.ObjectDistance)*DistanceMult)
		{
			isActive = true;
			ActiveAll(true);
		}
		else if (isActive && distance >= Config.ObjectDistance*DistanceMult)
		{
			isActive = false;
			ActiveAll(false);
		}
		
	}
	
	void ActiveAll(bool yes)
	{
		foreach(GameObject obj in allActive)
		{
			obj.SetActive(yes);
		}
	}
}
