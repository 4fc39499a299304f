/*
 * Moves every BeaconRing child down by Speed units per second. A ring that drops below minY is
 * lifted by the span maxY minus minY, so the rings loop endlessly.
 */
using UnityEngine;

public class Beacon : MonoBehaviour {

	public float Speed = 200f;

	public float minY;
	public float maxY;

	private BeaconRing[] allRing;

	private Vector3 pos = Vector3.zero;

	void Start () {
		allRing = GetComponentsInChildren<BeaconRing>();
	}

	// Update is called once per frame
	void Update () {
			
		foreach (BeaconRing onering in allRing) {
			
			pos = onering.transform.position;
			pos.y-=Time.deltaTime*Speed;
			if(pos.y < minY){
				pos.y += (maxY-minY);
			}
			onering.transform.position = pos;
		}

	}
}
