/*
 * Rotates this object every frame to face the same direction as the main camera, using the
 * camera's up as its own up.
 */
using UnityEngine;

public class BillboardLook : MonoBehaviour {

	private Camera m_Camera;

	private Transform thisTransform;
	
	void Awake(){
		m_Camera = Camera.main;
		thisTransform = transform;
	}
	
	void Update () {
		thisTransform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
		             m_Camera.transform.rotation * Vector3.up);
	}
}
