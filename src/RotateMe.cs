/*
 * Spins the object by spinnyVec degrees per second in local Euler angles, optionally ignoring
 * Time.timeScale.
 */
using UnityEngine;

public class RotateMe : MonoBehaviour {
	public bool unScaled;
	public Vector3 spinnyVec = Vector3.up * 4.28f;
	
	// Update is called once per frame
	void Update () {
		if(unScaled)
		{
			transform.localEulerAngles += Time.unscaledDeltaTime * spinnyVec;	
		}
		else
		{
			transform.localEulerAngles += Time.deltaTime * spinnyVec;
		}
		
	}
}
