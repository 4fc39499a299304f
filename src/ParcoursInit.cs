/*
 * Waypoint data read by FollowMeCopter: successors, scoring end, rope drop and arrival radius.
 */
using UnityEngine;

public class ParcoursInit : MonoBehaviour {
	
	public GameObject[] nextId;
	public bool isLastScoring=false;
	public bool dropRopes=false;
	public float minDistanceOK = 10f;
}
