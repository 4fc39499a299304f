/*
 * Turns this object's kinematic rigidbody into a physics-driven one the first time something on
 * layer 8 collides with it.
 */
using UnityEngine;

/**
 * works with isKinematic lol
 */

public class BeginKine : MonoBehaviour {
	
	public BeginKine() {
	}
	
	void  OnCollisionEnter ( Collision check  ){
		
		if(check.gameObject.layer == 8){ // flag
			if(rigidbody.isKinematic == true){
				rigidbody.isKinematic = false;
			}
		}
		
	}
	
}
