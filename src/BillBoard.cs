/*
 * Copies the camera's rotation onto this object every frame. It takes the camera from
 * CameraMove.lastCameraMove, retrying each frame until one exists.
 */
using UnityEngine;

public class BillBoard : MonoBehaviour {

	[Header("Debug (Readonly)")]
	public Transform thisTransform;

	public Transform camTransform;

	void Awake(){
		thisTransform = transform;
	}

	void Update () {
		if(camTransform == null){
			camTransform = CameraMove.lastCameraMove.transform;
		}
		
		if(camTransform != null){
			thisTransform.rotation = camTransform.rotation;
		}
	}
}
