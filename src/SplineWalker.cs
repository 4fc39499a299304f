/*
 * Each frame advances a 0–1 progress by deltaTime/duration and moves to that spline point,
 * optionally facing along it. The mode makes progress stop at 1, wrap, or bounce.
 */
using UnityEngine;

public class SplineWalker : MonoBehaviour {
	
	public BezierSpline spline;

	public float duration;

	public bool lookForward;

	public SplineWalkerMode mode;

	private float progress;
	private bool goingForward = true;

	private void Update () {
		if (goingForward) {
			progress += Time.deltaTime / duration;
			if (progress > 1f) {
				if (mode == SplineWalkerMode.Once) {
					progress = 1f;
				}
				else if (mode == SplineWalkerMode.Loop) {
					progress -= 1f;
				}
				else {
					// Reflects the overshoot: 1.1 becomes 0.9 and then counts down until it
					// reflects again below 0.
					progress = 2f - progress;
					goingForward = false;
				}
			}
		}
		else {
			progress -= Time.deltaTime / duration;
			if (progress < 0f) {
				progress = -progress;
				goingForward = true;
			}
		}
		
		Vector3 position = spline.GetPoint(progress);
		transform.localPosition = position;

		if (lookForward) {
			transform.LookAt(position + spline.GetDirection(progress));
		}
	}
}
