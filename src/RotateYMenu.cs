/*
 * Spins one of three car transforms around Y at rotationSpeedInit degrees per second. SetCarActive
 * chooses the car, and Update rotates the last one chosen.
 */
using UnityEngine;

public class RotateYMenu : MonoBehaviour {
	public Transform Car1;
	public Transform Car2;
	public Transform Car3;
	private Transform thisTransform;
	private Vector3 rotation;
	public float rotationSpeedInit = 30;
	void Start () {
		rotation = new Vector3(0,rotationSpeedInit,0);
		}
	void Update () {
		thisTransform.Rotate (rotation*Time.deltaTime);
		}
	/// <summary>
	/// An index outside 0 to 2 leaves the previous choice in place.
	/// </summary>
	public void SetCarActive(int i){
		if (i == 0) thisTransform = Car1;
		else if (i == 1) thisTransform = Car2;
		else if (i == 2) thisTransform = Car3;
		}
}
