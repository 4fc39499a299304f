/*
 * Tracks one finger on a screen button and reports its press phase and which horizontal and
 * vertical half of the zone the finger landed in. StartMe builds touchZone and must run before
 * UpdateMe, which is fed each touch; setActive(false) clears the tracking.
 */
using UnityEngine;
 
public class GuiButton : MonoBehaviour {
	
	GUITexture myGui;
	public Rect touchZone; 
	public int status; 	// 0:no input 1:just pressed 2:finger is on the stick 5:just release
	public bool left;
	public bool up;
	int lastFingerId = -1;
	bool isActive = true;
	public void StartMe(){
		isActive = true;
		myGui = GetComponent(typeof (GUITexture)) as GUITexture;
		touchZone = myGui.pixelInset;
		// The position is scaled as a 0..1 screen fraction, so x 0.5 on a 1000-pixel-wide screen
		// moves the zone 500 pixels right.
		touchZone.x +=transform.position.x*Screen.width;
		touchZone.y +=transform.position.y*Screen.height;


	}
 
	public void ResetButton() {
		lastFingerId = -1;
		status = Config.touchNone; 
 	}
 
 	public void UpdateMe( Touch touch ){
		if(!isActive) return;
		if( touch.phase == TouchPhase.Began && touchZone.Contains( touch.position )){
 			status = Config.touchDown; 
			lastFingerId = touch.fingerId;
			if(touch.position.x-touchZone.x < touchZone.width/2){
				left=true;
			}else{
				left=false;
			}
			if(touch.position.y-touchZone.y < touchZone.height/2){
				up=true;
			}else{
				up=false;
			}
			
		}else if( lastFingerId == touch.fingerId) { 
 			if( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary ) 
				status = Config.touchMove; 
			else 
				status = Config.touchUp; 
		}else 
			return;
	}

	public void setActive(bool active){
		isActive=active;
		if(!active) ResetButton();
	}
	
 
}
