using UnityEngine;

public class HeliScratch : MonoBehaviour {

	public AudioSource myAudio;

	private float timeBTW2Plop;


	// Use this for initialization
	void Start () {

		timeBTW2Plop=0f;
	
	}
	
	// Update is called once per frame
	void Update () {


		if (timeBTW2Plop<0.95f) {
		timeBTW2Plop+=Time.deltaTime;
		}

	}
	
		
	private void OnCollisionEnter(Collision check)
	{
		// Ground impacts are only heard during stepInGame.
		if (Config.Step!=Config.stepInGame) { return; }

			// Layer 8 is the ground layer used elsewhere as well.
			if (check.gameObject.layer==8) { //GROUND HARDCODED mais bon deja utilise ailleurs pour le sol

			 	myAudio.Play();
			timeBTW2Plop=0f;
			}
	}


}
