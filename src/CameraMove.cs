using UnityEngine;

/// <summary>
/// Follow camera on "Main Camera": each LateUpdate it eases to a point behind and above
/// CarCache.cachedCar and looks at it. The player can turn the view by dragging; once let go it
/// swings back behind the car.
/// </summary>
public class CameraMove : MonoBehaviour {
	public static CameraMove lastCameraMove;

	// Image effect on this camera; ManageQuality turns it on from medium quality up.
	public Behaviour solidCurvesBehaviour;

	// Distance to the car and angle above it (degrees) when nothing overrides them.
	public float DistanceDefault = 6f;
	public float AngleDefault = 12f;

	// Catch-up rates per second: height, heading, and distance/angle changes.
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	public float zoomDamping = 2f;
	// Rate at which a turned view swings back behind the car.
	public float resetSpeed = 3f;
	// The camera looks this far above the car's origin.
	public float lookHeight = 1f;
	// Limits of the angle above the car, player's turn included.
	public float minAngle = 0f;
	public float maxAngle = 80f;

	// Camera height now, easing toward the wanted height. ManageMission sets it 30 above a spawn
	// point, so the camera drops in from above.
	public float currentHeight;

	private float distance;
	private float currentDistance;
	private float verticalAngle;
	private float currentAngle;
	private float currentYaw;
	// View turned by the player: x up/down, y around; added to the follow angles.
	private Vector3 rotateView = Vector3.zero;
	private bool resetView = true;
	private bool isPlaced;
	private Transform thisTransform;

	void Awake () {
		lastCameraMove = this;
		thisTransform = transform;
		distance = currentDistance = DistanceDefault;
		verticalAngle = currentAngle = AngleDefault;
	}

	void LateUpdate () {
		GameObject car = CarCache.cachedCar;
		if (car == null) return;
		Transform target = car.transform;
		float dt = Time.deltaTime;

		float wantedYaw = target.eulerAngles.y;
		if (!isPlaced) {
			currentYaw = wantedYaw;
			currentDistance = distance;
			currentAngle = verticalAngle;
		}

		// Once let go, the turned view eases back to zero.
		if (resetView) {
			rotateView = Vector3.Lerp(rotateView, Vector3.zero, dt * resetSpeed);
		}

		// Heading follows the car the short way round.
		float deltaYaw = Mathf.Repeat(wantedYaw - currentYaw + 180f, 360f) - 180f;
		currentYaw += deltaYaw * Mathf.Clamp01(dt * rotationDamping);
		currentDistance = Mathf.Lerp(currentDistance, distance, dt * zoomDamping);
		currentAngle = Mathf.Lerp(currentAngle, verticalAngle, dt * zoomDamping);

		float pitch = Mathf.Clamp(currentAngle + rotateView.x, minAngle, maxAngle);
		Quaternion view = Quaternion.Euler(pitch, currentYaw + rotateView.y, 0f);
		Vector3 lookPoint = target.position + Vector3.up * lookHeight;
		Vector3 wanted = lookPoint + view * (Vector3.back * currentDistance);

		// At the first frame a camera still below the car (never placed) goes straight to height;
		// one set above it (a spawn) drops in.
		if (!isPlaced && currentHeight < wanted.y) {
			currentHeight = wanted.y;
		}
		isPlaced = true;
		currentHeight = Mathf.Lerp(currentHeight, wanted.y, dt * heightDamping);
		wanted.y = currentHeight;

		thisTransform.position = wanted;
		thisTransform.LookAt(lookPoint);
	}

	/// <summary>
	/// Angle above the car in degrees; missions set their own and put AngleDefault back after.
	/// </summary>
	public void SetVerticalAngle (float angle) {
		verticalAngle = angle;
	}

	/// <summary>
	/// Distance to the car; the camera eases to it.
	/// </summary>
	public void setDistance (float newDistance) {
		distance = newDistance;
	}

	/// <summary>
	/// True lets a turned view swing back behind the car; false holds it (while the player drags,
	/// or a mission shows something).
	/// </summary>
	public void setResetView (bool reset) {
		resetView = reset;
	}

	/// <summary>
	/// Turns the view by the given degrees: x up/down (kept within the angle limits), y around.
	/// </summary>
	public void setRotate (Vector3 degrees) {
		rotateView += degrees;
		rotateView.x = Mathf.Clamp(rotateView.x, minAngle - verticalAngle, maxAngle - verticalAngle);
		rotateView.y = Mathf.Repeat(rotateView.y + 180f, 360f) - 180f;
	}
}
