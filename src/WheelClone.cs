/*
 * Makes a second pair of wheels follow a source pair every frame. Positions are copied with an
 * offset captured once in Awake, local rotations are copied as they are, and CarWheel drive and
 * friction settings are copied field by field. The target keeps whatever gap from the source it
 * had at Awake.
 */
using UnityEngine;

public class WheelClone : MonoBehaviour {
	
	[Header("Source CarWheels")]
	public CarWheel wheelSourceLeft;
	public CarWheel wheelSourceRight;
	
	[Header("Target CarWheels")]
	public CarWheel wheelTargetLeft;
	public CarWheel wheelTargetRight;
	
	[Header("Source Pivots")]
	public Transform rotationSourceLeft;
	public Transform rotationSourceRight;
	
	[Header("Target Pivots")]
	public Transform rotationTargetLeft;
	public Transform rotationTargetRight;
	
	[Header("Source Positions")]
	public Transform positionSourceLeft;
	public Transform positionSourceRight;
	
	[Header("Target Positions")]
	public Transform positionTargetLeft;
	public Transform positionTargetRight;
	
	/// <summary>
	/// Overwritten in Awake, so values set on these fields beforehand are lost.
	/// </summary>
	public Vector3 leftPositionOffset = Vector3.zero;
	public Vector3 rightPositionOffset = Vector3.zero;
	
	void Awake()
	{
		// E.g. target at (1,0,0) and source at (0.8,0,0) give (0.2,0,0), which is added back to
		// the source position each frame.
		leftPositionOffset = positionTargetLeft.transform.localPosition - positionSourceLeft.transform.localPosition;
		rightPositionOffset =  positionTargetRight.transform.localPosition - positionSourceRight.transform.localPosition;
	}
	
	/// <summary>
	/// There are no null checks, so every one of the twelve references must be assigned.
	/// </summary>
	void Update () 
	{
		copyPosition(positionSourceLeft, positionTargetLeft);
		// false picks rightPositionOffset; the left call uses the default true.
		copyPosition(positionSourceRight, positionTargetRight, false);
		
		copyRotation(rotationSourceLeft, rotationTargetLeft);
		copyRotation(rotationSourceRight, rotationTargetRight);
		
		copyWheels (wheelSourceLeft, wheelTargetLeft);
		copyWheels (wheelSourceRight, wheelTargetRight);		
	}
	
	public void copyPosition(Transform sourceTransform, Transform targetTransform, bool left = true)
	{
		if (left)
			targetTransform.localPosition = sourceTransform.localPosition + leftPositionOffset;
		else
			targetTransform.localPosition = sourceTransform.localPosition + rightPositionOffset;
	}
	
	public void copyRotation(Transform sourceTransform, Transform targetTransform)
	{
		targetTransform.localEulerAngles = sourceTransform.localEulerAngles;
	}
	
	/// <summary>
	/// Fields not listed here keep whatever the target already had.
	/// </summary>
	public void copyWheels(CarWheel sourceWheel, CarWheel targetWheel)
	{
		targetWheel.motorInput = sourceWheel.motorInput;
		targetWheel.brakeInput = sourceWheel.brakeInput;
		targetWheel.motorForceFactor = sourceWheel.motorForceFactor;
		targetWheel.brakeForceFactor = sourceWheel.brakeForceFactor;
		targetWheel.sidewaysForceFactor = sourceWheel.sidewaysForceFactor;
		targetWheel.sidewaysDriftFriction = sourceWheel.sidewaysDriftFriction;
		
		targetWheel.performancePeak = sourceWheel.performancePeak;
		targetWheel.staticFrictionMax = sourceWheel.staticFrictionMax;
		
		targetWheel.ForwardWheelFriction = sourceWheel.ForwardWheelFriction;
		targetWheel.SidewaysWheelFriction = sourceWheel.SidewaysWheelFriction;
		targetWheel.optimized = sourceWheel.optimized;
		targetWheel.serviceMode = sourceWheel.serviceMode;
	}
}
