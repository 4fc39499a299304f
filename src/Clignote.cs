/*
 * While isWarning is set, the material alternates between colorWarn for one second and white for
 * 0.6 seconds. Warn1 keeps this going by rescheduling itself with Invoke, and setWarning restarts
 * the cycle or returns the colour to white.
 */
using UnityEngine;

/*
 * clignote un 1er warning !
 */

public class Clignote : MonoBehaviour {

	public bool isWarning = true;

	private bool trigger;
	public Color colorWarn;

	private Renderer allRenderer;

	void Start () {
		trigger = false;
		allRenderer = renderer;
		if(isWarning){
			Warn1 ();
		}
	}

	void Warn1(){

		if(isWarning == false){return;}

		trigger = !trigger;

		if (trigger) {
			changeColor(colorWarn);
			Invoke("Warn1", 1f);
		} else {
			changeColor(Color.white);
			Invoke("Warn1", 0.6f);
		}
	}

	public void setWarning(bool iswarn){
		isWarning = iswarn;
		if(isWarning){
			// Cancelling the pending Warn1 first stops two blink cycles from running at once.
			CancelInvoke ();
			Warn1 ();
		}else{
			changeColor(Color.white);
		}
	}

	private void changeColor(Color colorTmp){
		allRenderer.material.color = colorTmp;
	}
}
