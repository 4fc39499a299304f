/*
 * A click handler sets StartMission.debugOverride to 5.
 */
using UnityEngine;

public class UnlockThings : MonoBehaviour {

	public UnlockThings () {
	}

	public void debugClicked () {
		StartMission.debugOverride = 5f;
	}
}
