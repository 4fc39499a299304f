// Stands in for the vehicle-physics plug-in (CarControl, CarWheel, CarFrictionCurve): the car is moved straight from its inputs, no wheel model.
using System;
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float motorInput, steerInput, brakeInput, handbrakeInput;
	public float maxSpeed = 30f;            // forward speed limit, m/s (as Rigidbody.velocity)
	public CarWheel[] allWheels = new CarWheel[0];

	public float acceleration = 10f;        // m/s² at full motor
	public float brakeDeceleration = 12f;   // m/s² at full brake
	public float handbrakeDeceleration = 3f;
	public float coastDeceleration = 1.5f;  // when the motor is off
	public float reverseSpeedFactor = 0.4f; // reverse limit = maxSpeed * this
	public float turnRate = 90f;            // degrees per second at full steer ...
	public float fullTurnSpeed = 8f;        // ... once the speed reaches this (m/s)
	public float speed;                     // current forward speed, m/s

	public static void resetCameraOverrides() { }

	void Awake()
	{
		if (allWheels == null || allWheels.Length == 0) allWheels = GetComponentsInChildren<CarWheel>();
	}

	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null)
		{
			if (body.isKinematic) { speed = 0f; return; }
			speed = Vector3.Dot(body.velocity, transform.forward); // picks up velocities set from outside
		}

		float drive = Mathf.Clamp(motorInput, -1f, 1f) * acceleration;
		if (drive > 0f && speed >= maxSpeed) drive = 0f;
		if (drive < 0f && speed <= -maxSpeed * reverseSpeedFactor) drive = 0f;
		float resist = Mathf.Clamp01(brakeInput) * brakeDeceleration + Mathf.Clamp01(handbrakeInput) * handbrakeDeceleration;
		if (Mathf.Abs(motorInput) < 0.01f) resist += coastDeceleration;

		if (speed == 0f)
		{
			// At rest the brakes hold the car until the motor pushes harder than they do.
			if (Mathf.Abs(drive) > resist) speed = (drive - Mathf.Sign(drive) * resist) * dt;
		}
		else
		{
			float sign = Mathf.Sign(speed);
			speed += drive * dt;
			if (Mathf.Sign(speed) == sign) speed = Mathf.MoveTowards(speed, 0f, resist * dt);
		}
		// A lowered maxSpeed slows the car down to it.
		float top = maxSpeed, bottom = -maxSpeed * reverseSpeedFactor;
		if (speed > top) speed = Mathf.MoveTowards(speed, top, brakeDeceleration * dt);
		if (speed < bottom) speed = Mathf.MoveTowards(speed, bottom, brakeDeceleration * dt);

		float yaw = Mathf.Clamp(steerInput, -1f, 1f) * turnRate * Mathf.Clamp01(Mathf.Abs(speed) / fullTurnSpeed) * Mathf.Sign(speed) * dt;
		if (yaw != 0f) transform.Rotate(0f, yaw, 0f);
		transform.position += transform.forward * (speed * dt);
		if (body != null) body.velocity = transform.forward * speed;
	}
}

public class CarWheel : MonoBehaviour
{
	public float motorInput, brakeInput;
	public float motorForceFactor = 1f, brakeForceFactor = 1f, sidewaysForceFactor = 1f, sidewaysDriftFriction;
	public float performancePeak, staticFrictionMax;
	public CarFrictionCurve ForwardWheelFriction = new CarFrictionCurve();
	public CarFrictionCurve SidewaysWheelFriction = new CarFrictionCurve();
	public bool optimized, serviceMode;

	public WheelCollider getWheelCollider()
	{
		WheelCollider wc = GetComponent<WheelCollider>();
		return wc != null ? wc : gameObject.AddComponent<WheelCollider>();
	}
}

[Serializable]
public class CarFrictionCurve
{
}
