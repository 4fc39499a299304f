/*
 * Keeps traffic cars inactive until the player comes within each car's waitBeginDist, then
 * destroys a car 5 s after its AnglePlayer passes 120.
 */
using UnityEngine;

public class ControlAI : MonoBehaviour { // control traffic only
	public AIMain[] allAI;

	Transform myPlayer {
		get {
			return CarCache.cachedCar.transform;
		}
	}

	void Awake() {
	}

	void Start () {
		for(int i = 0; i < allAI.Length; i++) {
			if(allAI[i] != null) {
				allAI[i].gameObject.SetActive(false);
			}
		} 
	}
	
	void Update () {
		for(int i = 0; i < allAI.Length; i++) {
			if(allAI[i] == null) {
				continue;
			}

            if (!allAI[i].gameObject.activeSelf)
            {
                // A waitBeginDist of 0 never passes this strict test, so such a car stays
                // inactive.
                if (Utils.DistanceFast(myPlayer.position, allAI[i].transform.position) < allAI[i].waitBeginDist)
                {
                    allAI[i].gameObject.SetActive(true);
                }
            }else {
				if(allAI[i].AnglePlayer > 120) {
					Destroy(allAI[i].gameObject,5);
				}
			}
		}		
	}
}
