using UnityEngine;

/// <summary>
/// One animal of the BirdExt mission (a dog to chase away or a sheep to bring back). The player
/// drives it along its checks: each time the car comes close it runs to the next one, and
/// reaching the last one takes it out of the mission.
/// </summary>
public class WolfOne : MonoBehaviour {
	// Points it runs to in turn; the last is the way out (away from the area, or the farm).
	public Transform[] checks;
	public float runSpeed = 8f;
	public float attackSpeed = 4f;
	// A check counts as reached within this distance.
	public float reachDist = 1.5f;

	// Reached the last check; BirdExt no longer tracks it and counts it as done.
	public bool isOut;
	// Running to the last check: no longer chased, not yet out.
	public bool isAlmostOut;

	private int currentCheck = -1;
	private bool isRunning;
	private Transform thisTransform;
	private BirdExt myMission;

	void Awake () {
		thisTransform = transform;
		myMission = GameObject.Find("Mission").GetComponent<BirdExt>();
		isOut = false;
		isAlmostOut = false;
	}

	/// <summary>
	/// The car is close: run to the next check. Called every frame while close, so a run already
	/// going is left to finish first.
	/// </summary>
	public void GoNextCheck () {
		if (isOut || isRunning || checks == null) return;
		if (currentCheck + 1 >= checks.Length) return;
		currentCheck++;
		isRunning = true;
		if (currentCheck == checks.Length - 1) {
			isAlmostOut = true;
		}
	}

	/// <summary>
	/// The car is near but not close: face it and go for it, for this frame. Not while running to
	/// a check.
	/// </summary>
	public void Attack () {
		if (isOut || isRunning) return;
		Transform player = CarCache.cachedCar.transform;
		Vector3 target = player.position;
		target.y = thisTransform.position.y;
		MoveTo(target, attackSpeed);
	}

	void Update () {
		if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady) return;
		if (!isRunning || isOut) return;

		Vector3 target = checks[currentCheck].position;
		MoveTo(target, runSpeed);

		if ((target - thisTransform.position).magnitude <= reachDist) {
			isRunning = false;
			// The last check takes it out; BirdExt counts it and ends the mission with the last one.
			if (currentCheck == checks.Length - 1) {
				isOut = true;
				isAlmostOut = false;
				myMission.OneMore();
			}
		}
	}

	// Steps toward target at speed units per second, facing it.
	private void MoveTo (Vector3 target, float speed) {
		Vector3 toTarget = target - thisTransform.position;
		float dist = toTarget.magnitude;
		if (dist < 0.001f) return;
		float step = Mathf.Min(speed * Time.deltaTime, dist);
		thisTransform.position += toTarget / dist * step;
		Vector3 flat = new Vector3(toTarget.x, 0f, toTarget.z);
		if (flat.sqrMagnitude > 0.0001f) {
			thisTransform.rotation = Quaternion.LookRotation(flat);
		}
	}

	void OnCollisionEnter (Collision check) {
		if (Config.Step != Config.stepInGame || isOut) return;

		// Layer 8 is the player: the car has hit the animal.
		if (check.gameObject.layer == 8) {
			myMission.TouchObject();
		}
	}
}
