/*
 * Hides all direct children on awake and finds "Player" 0.2 s after Start. Once the player comes
 * closer than enableDistance, the children are reactivated a single time.
 */
using UnityEngine;

public class WaitSpecificDistance : MonoBehaviour {
	
	
	[Header("Public Members")]
	public float enableDistance;


	[Header("Debug (Readonly)")]

	public bool didEnable = false;

	public void Awake() {
		foreach (Transform t in transform) {
			t.gameObject.SetActive(false);
		}
	}
	
	public GameObject playerObject;
	
	public void Start() {
		// Until this runs, playerObject is null and Update does nothing; if no player is found,
		// this object disables itself.
		Invoke("invokable_StartListening", 0.2f);	
	}
		
	public void invokable_StartListening () {
		playerObject = GameObject.Find("Player");
		if (playerObject == null) {
			gameObject.SetActive(false);
			return;
		}
		
		
	}
	
	public void Update() {
		if (!didEnable && playerObject  != null) {
			float distToObject = Utils.DistanceFast(transform.position, playerObject.transform.position);
			if ( distToObject < enableDistance) {
				didEnable = true;
				foreach (Transform t in transform) {
					t.gameObject.SetActive(true);
				}		
			}
		}
	}
}
