/*
 * Inspector settings for one intro camera waypoint: transition flags, speed, field of view,
 * toggles for four trigger objects, a trigger distance, and nextPos, which links waypoints into a
 * chain.
 */
using UnityEngine;

public class CamIntroPos : MonoBehaviour
{
		//Destination Variables
		
		public bool jumpToNext;
		public bool fadeToNext;
		public bool unfade;
		public float speed = 0.5f;

		public float fieldOfView = 60f;
		public bool triggerObject1;
		public bool triggerObject2;
		public bool triggerObject3;
		public bool triggerObject4;
		public bool unTriggerObject1;
		public bool unTriggerObject2;
		public bool unTriggerObject3;
		public bool unTriggerObject4;
		public float triggerDistance = 16f;
    public CamIntroPos nextPos;
/*end of class*/
}
