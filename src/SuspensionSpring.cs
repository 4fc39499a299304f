/*
 * Sets local Y scale to the current target distance over the starting distance, times scaleFudge,
 * clamped to 0–1.
 */
using UnityEngine;

public class SuspensionSpring : MonoBehaviour {

	[Header("Public Members")]
	public Transform targetTransform;
	public float scaleFudge = 1f;

	[Header("Debug (Readonly)")]
	public float originalDistance = 1f;

	public float targetDistance = 1f;

	void Start () {
		originalDistance = (transform.position - targetTransform.position).magnitude;
	}
	
	// Update is called once per frame
	void Update () {
		float thisDist = (transform.position - targetTransform.position).magnitude;
		targetDistance = thisDist / originalDistance;

		transform.localScale = new Vector3(1, Mathf.Clamp01(targetDistance * scaleFudge), 1);

	}
}
