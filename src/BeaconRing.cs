/*
 * Empty marker component; Beacon collects its rings by searching children for it.
 */
using UnityEngine;

public class BeaconRing : MonoBehaviour {

}
