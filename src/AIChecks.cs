/*
 * A waypoint group for AI cars: it gathers its child transforms as candidate targets, chains to
 * the next group through nextId, and in free play spawns a random car on Awake.
 */
using UnityEngine;
using System.Linq;

public class AIChecks : MonoBehaviour {
	public AIChecks nextId;
	/// <summary>
	/// Index 0 is this object's own transform, since GetComponentsInChildren includes it, so
	/// children start at 1.
	/// </summary>
	System.Collections.Generic.List<Transform> allPos;
	public bool doNotSpawn;

	public float minDistanceOK = 20; // less more accurel
	public bool defaultNoMissionEnd = true;

	/// <summary>
	/// Mode 2 picks 0 or 1 at random. Mode 0 returns a random child, and any other mode returns the
	/// child nearest lastGoal in XZ.
	/// </summary>
	public Vector3 getGoal(int mode, Vector3 lastGoal) {
		if(allPos == null) {
			return Vector3.zero;
		}

		if(allPos.Count > 1) {
			if(mode == 2) { //random
				mode = Random.Range(0,2);
			}

			if(nextId == null) {
				mode = 0;
			}
			
			if(mode == 0) {
				int k = Random.Range(1, allPos.Count);
				return allPos[k].position;
			}

			float dist = Vector2.Distance(new Vector2(allPos[1].position.x, allPos[1].position.z), new Vector2(lastGoal.x, lastGoal.z));
			int nearestIndex = 1;

			for(int i = 2; i < allPos.Count; i++) {
				float tdist = Vector2.Distance(new Vector2(allPos[i].position.x, allPos[i].position.z), new Vector2(lastGoal.x, lastGoal.z));

				if(tdist < dist) {
					dist = tdist;
					nearestIndex = i;
				}
			}

			return allPos[nearestIndex].position;
		}else if(allPos.Count == 1) {
			return allPos[0].position;
		}

		return Vector3.zero;
	}

	void Awake() {
		allPos = GetComponentsInChildren<Transform>().ToList<Transform>();

		if(Config.currentMISSION == null && !doNotSpawn) {
			CarSpawnManager.spawnRandomCar(this, false);
		}
	}	
}
