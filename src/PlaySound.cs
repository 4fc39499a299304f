/*
 * Plays the attached AudioSource once, two seconds after Start.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
	
	
	void Start () {
		Invoke("playsound",2);
	}
	
	
	
	void playsound()
	{
		
		
		audio.Play();
	}
		
}
