/*
 * Moves this object through a chain of CamIntroPos waypoints, either along the spline by a 0-to-1
 * parameter or, when no spline is set, by steering toward each waypoint in turn. Reaching
 * waypoints raises or lowers target alphas for four fade slots. Every frame, each slot's alpha
 * eases toward its target, is written to the matching material's _Color, and switches the matching
 * trigger object off or on. Start places the object on the first waypoint; movement ends when the
 * parameter reaches 1 or the chain runs out, while fading carries on.
 */
using UnityEngine;

public class PointFollow3D : MonoBehaviour {

	/// <summary>
	/// When set, motion follows this spline; when null, the waypoints are steered toward directly.
	/// </summary>
	public BezierSpline myFuckingSpline;
	

	/// <summary>
	/// Its pose is copied from the tracking point and rotation only in the non-spline mode.
	/// </summary>
	public GameObject targetObject;

	[Header("Public Members")]
	public CamIntroPos firstIntroPosition;	
	/// <summary>
	/// Current spline speed, eased toward the target waypoint's speed.
	/// </summary>
	public float speedMod;

	[Header("Debug (ReadOnly)")]
	public bool isMoving=false;
	
	public float objectAlphaSpeed;

	public float lerpSpeedMultiplier=1;
	public float rotationSpeedMultiplier=1;
	public float bezierSpeedMultiplier=1;

	public CamIntroPos targetIntroPos;
	public CamIntroPos lastIntroPos;
	
	public float fadeTarget;
	public float fadeCurrent;
	
	public Vector3 lastPos=Vector3.zero;
	public Quaternion lastRotation=Quaternion.identity;
	
	public Material fade1;
	
	public Material fade2;
	
	public Material fade3;
	
	public Material fade4;
	
	[Header("Debug (ReadOnly)")]
	public float object1TargetAlpha=0;
	public float object2TargetAlpha=0;
	public float object3TargetAlpha=0;
	public float object4targetAlpha=0;
	
	public float object1Alpha=0;
	public float object2Alpha=0;
	public float object3Alpha=0;
	public float object4Alpha=0;
	
	public GameObject triggerObject1;
	public GameObject triggerObject2;
	public GameObject triggerObject3;
	public GameObject triggerObject4;

	/// <summary>
	/// The pose being steered toward; in spline mode it is sampled from the spline.
	/// </summary>
	public Vector3 trackingPoint=Vector3.zero;

	public Quaternion trackingRotation=Quaternion.identity;

	public float speedChangeLerp=0.5f;


	void Start()
	{
		// Spline mode starts already aiming at the second waypoint, because travel begins at the
		// first. The direct mode aims at the first, where the object already sits, so the distance
		// check can advance past it at once.
		if(myFuckingSpline!=null)
		{
			targetIntroPos=firstIntroPosition.nextPos;
			lastIntroPos=firstIntroPosition;
		}
		else
		{
			targetIntroPos=firstIntroPosition;
			lastIntroPos=firstIntroPosition;

		}


		transform.position=lastIntroPos.transform.position;
		transform.rotation=lastIntroPos.transform.rotation;
		trackingPoint=transform.position;
		trackingRotation=transform.rotation;
		isMoving=true;
	}



	/// <summary>
	/// Spline parameter across the whole spline, from 0 at the start to 1 at the end.
	/// </summary>
	public float currentTime=0;




	public float fadeSpeed=0.5f;

	void Update()
	{	
		// hard clamp to make sure these cams don't get really far behind if there is some missed updates
		float distanceDelta=Mathf.Clamp(Time.smoothDeltaTime,0,0.1f);
		// The clamp means a half-second frame hitch advances motion as if only 0.1 seconds passed.
		float moveDelta=Mathf.Clamp(Time.smoothDeltaTime,0,0.1f);





		/// for bezierPoints
		
		
		if(isMoving && myFuckingSpline!=null)
		{

			// Exponential ease, for example from 0 toward a target speed of 2 with delta 0.016 and
			// lerp 0.5, a gain of 0.016 this frame.
			speedMod+=(targetIntroPos.speed-speedMod)*distanceDelta*speedChangeLerp;

			float arcDistanceDelta=(speedMod*bezierSpeedMultiplier)*distanceDelta;

			// With speedMod 0.1 and multiplier 1, the parameter covers the whole spline in about
			// 10 seconds.
			currentTime+=(arcDistanceDelta);

			
			
			
			// Returning here skips the fade update for this frame only; later frames bypass both
			// movement branches.
			if(currentTime>=1)
			{
				isMoving=false;
				
				return;
				
			}


			CamIntroPos inTargetIntro=myFuckingSpline.GetCamIntroPos(currentTime);

			// A match means the parameter has entered the segment belonging to the current target,
			// so its slot flags apply on arrival.
			if(inTargetIntro!=null && inTargetIntro==targetIntroPos)
			{

				// if the new targetIntro is in fact the same as the last, we are here
				
				
				// the last target is the same as the new target, read all the relevant lastTarget tags
				
				
				if(targetIntroPos.triggerObject1)
				{
					object1TargetAlpha=1;				
				}
				
				
				if(targetIntroPos.triggerObject2)
				{
					object2TargetAlpha=1;
				}
				
				
				if(targetIntroPos.triggerObject3)
				{
					object3TargetAlpha=1;
				}	
				
				if(targetIntroPos.triggerObject4)
				{
					object4targetAlpha=1;
				}
				
				
				
				// Untrigger flags are read after trigger flags, so a waypoint with both set for
				// one slot leaves that slot at 0.
				if(targetIntroPos.unTriggerObject1)
				{
					object1TargetAlpha=0;				
				}					
				if(targetIntroPos.unTriggerObject2)
				{
					object2TargetAlpha=0;
				}					
				if(targetIntroPos.unTriggerObject3)
				{
					object3TargetAlpha=0;
				}					
				if(targetIntroPos.unTriggerObject4)
				{
					object4targetAlpha=0;
				}
				
				
				lastIntroPos=targetIntroPos;
				
				targetIntroPos=targetIntroPos.nextPos;


				// With 4 curves the parameter jumps by 0.25, skipping the next segment, and the
				// pose snaps to the new target.
				if(lastIntroPos.jumpToNext)
				{
					currentTime+=1f/myFuckingSpline.CurveCount;

					transform.position=trackingPoint=targetIntroPos.transform.position;
			
					transform.rotation=trackingRotation=targetIntroPos.transform.rotation;
				}


			}


			// Position follows the spline exactly; only rotation is smoothed.
			trackingPoint=myFuckingSpline.GetPoint(currentTime);


			// How far along are we through the arc?
			Vector3 lastToTargetVector=targetIntroPos.transform.position-lastIntroPos.transform.position;

			float lastToTargetLength=lastToTargetVector.magnitude;


			Vector3 lastToCurrentVector=transform.position-lastIntroPos.transform.position;

			float lastToCurrentLength=lastToCurrentVector.magnitude;

			// Rotation progress is the straight-line distance from the last waypoint over the
			// waypoint gap, for example 3 of 10 gives 0.3; Quaternion.Slerp clamps any ratio above
			// 1.
			float pointToPointLerpVal=lastToCurrentLength/lastToTargetLength;

			trackingRotation=Quaternion.Slerp(lastIntroPos.transform.rotation,targetIntroPos.transform.rotation,pointToPointLerpVal);


			transform.position=trackingPoint;
			// The object turns only part of the way each frame toward the interpolated rotation.
			transform.rotation=Quaternion.Slerp(transform.rotation,trackingRotation,distanceDelta*rotationSpeedMultiplier);


		}
		
		
		
		
		
		
		
		
		
		
		/// non bezier points
		
		if(isMoving && myFuckingSpline==null)
		{
			
			// A jump target snaps the pose each frame, and at zero distance the trigger check
			// below advances whenever triggerDistance is positive.
			if(targetIntroPos.jumpToNext)
			{
				transform.position=targetIntroPos.transform.position;
				
				transform.rotation=targetIntroPos.transform.rotation;
				
				trackingPoint=targetIntroPos.transform.position;

				trackingRotation=targetIntroPos.transform.rotation;
			}
			else
			{


				// The tracking point moves at the waypoint's constant speed, and the object then
				// closes a fraction of its gap to that point.
				trackingPoint+=(targetIntroPos.transform.position-trackingPoint).normalized*targetIntroPos.speed*moveDelta;

				// Uses the raw Time.deltaTime, not the clamped moveDelta.
				trackingRotation=Quaternion.Slerp(transform.rotation,targetIntroPos.transform.rotation,Time.deltaTime*rotationSpeedMultiplier);

					
				transform.position+=(trackingPoint-transform.position)*moveDelta*targetIntroPos.speed*lerpSpeedMultiplier;
				
				transform.rotation=trackingRotation;

				


			}

			targetObject.transform.position=trackingPoint;
			targetObject.transform.rotation=trackingRotation;
										
			fadeCurrent+=(fadeTarget-fadeCurrent)*Time.deltaTime*fadeSpeed;
			
			// In this mode a waypoint's slot flags apply as soon as it becomes the target, not on
			// arrival as in spline mode.
			if((trackingPoint-targetIntroPos.transform.position).magnitude<targetIntroPos.triggerDistance)
			{
				if(targetIntroPos.nextPos!=null)
				{
					targetIntroPos=targetIntroPos.nextPos;
					
					
					if(targetIntroPos.triggerObject1)
					{
						object1TargetAlpha=1;				
					}
					
					
					if(targetIntroPos.triggerObject2)
					{
						object2TargetAlpha=1;
					}
					
					
					if(targetIntroPos.triggerObject3)
					{
						object3TargetAlpha=1;
					}	
					
					
					if(targetIntroPos.triggerObject4)
					{
						object4targetAlpha=1;
					}
					
					
					
					if(targetIntroPos.unTriggerObject1)
					{
						object1TargetAlpha=0;				
					}					
					if(targetIntroPos.unTriggerObject2)
					{
						object2TargetAlpha=0;
					}					
					if(targetIntroPos.unTriggerObject3)
					{
						object3TargetAlpha=0;
					}					
					if(targetIntroPos.unTriggerObject4)
					{
						object4targetAlpha=0;
					}
					
					
					
					
					
				}
				else
				{
					// Reaching the last waypoint ends movement; the fades keep running.
					isMoving=false;
				}
			}
		}	


		
		
		
	
		// Fading out runs four times faster than fading in.
		int faster1=1;
		
		int faster2=1;
		
		int faster3=1;
		
		int faster4=1;
		
		
		
		if(object1TargetAlpha<object1Alpha)
		{
			faster1=4;
		}
		
		if(object2TargetAlpha<object2Alpha)
		{
			faster2=4;
		}
		
		if(object3TargetAlpha<object3Alpha)
		{
			faster3=4;
		}
		
		if(object4targetAlpha<object4Alpha)
		{
			faster4=4;
		}
		
		
		
		
		// Each alpha closes a fraction of its gap; from 0 toward 1 with deltaTime 0.02 and
		// fadeSpeed 0.5, the first frame reaches 0.01.
		object1Alpha+=(object1TargetAlpha-object1Alpha)*Time.deltaTime*fadeSpeed*faster1;
		
		object2Alpha+=(object2TargetAlpha-object2Alpha)*Time.deltaTime*fadeSpeed*faster2;
		
		object3Alpha+=(object3TargetAlpha-object3Alpha)*Time.deltaTime*fadeSpeed*faster3;
		
		object4Alpha+=(object4targetAlpha-object4Alpha)*Time.deltaTime*fadeSpeed*faster4;
		
		
		
		if(fade1!=null)
		{
			// Overwrites the whole _Color with white plus the alpha, replacing any tint set on the
			// material.
			fade1.SetColor("_Color",new Color(1,1,1,object1Alpha));
			
		}
		
		
		if(fade2!=null)
		{
			fade2.SetColor("_Color",new Color(1,1,1,object2Alpha));
			
		}
		
		if(fade3!=null)
		{
			fade3.SetColor("_Color",new Color(1,1,1,object3Alpha));
			
		}
		
		
		if(fade4!=null)
		{
			fade4.SetColor("_Color",new Color(1,1,1,object4Alpha));
			
		}
		
		
		
		
		
		// do the object triggers for the page number items...
		
		
		// make sure to turn these off/on when the alpha is at certain thresholds
		
		
		if(triggerObject1!=null)
		{
			// Objects switch off when nearly transparent and on again past 0.02, so an alpha between
			// 0.01 and 0.02 keeps the current state.
			if(object1Alpha<0.01f && triggerObject1.gameObject.activeSelf)
			{
				
				triggerObject1.gameObject.SetActive(false);
				
			}
			
			if(object1Alpha>0.02f && !triggerObject1.gameObject.activeSelf)
			{
				
				triggerObject1.gameObject.SetActive(true);
				
			}
			
		}
		
		
		
		// Slots 2 to 4 use the same on and off thresholds as slot 1.
		if(triggerObject2!=null)
		{
			if(object2Alpha<0.01f && triggerObject2.gameObject.activeSelf)
			{
				
				triggerObject2.gameObject.SetActive(false);
				
			}
			
			if(object2Alpha>0.02f && !triggerObject2.gameObject.activeSelf)
			{
				
				triggerObject2.gameObject.SetActive(true);
				
			}
			
		}
				
		
		
		if(triggerObject3!=null)
		{
			if(object3Alpha<0.01f && triggerObject3.gameObject.activeSelf)
			{
				
				triggerObject3.gameObject.SetActive(false);
				
			}
			
			if(object3Alpha>0.02f && !triggerObject3.gameObject.activeSelf)
			{
				
				triggerObject3.gameObject.SetActive(true);
				
			}
			
		}
		
		
		
		if(triggerObject4!=null)
		{
			if(object4Alpha<0.01f && triggerObject4.gameObject.activeSelf)
			{
				
				triggerObject4.gameObject.SetActive(false);
				
			}
			
			if(object4Alpha>0.02f && !triggerObject4.gameObject.activeSelf)
			{
				
				triggerObject4.gameObject.SetActive(true);
				
			}
			
		}
		
		
		
		
			
	}
}
