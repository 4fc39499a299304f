/*
 * Tracks a single finger on a button in the same way as GuiButton, but the zone is the hand-set
 * myRect in screen pixels rather than a texture inset. The last instance to run Awake is reachable
 * through the static self. StartMe copies myRect, so later edits to myRect need another StartMe
 * call.
 */
using UnityEngine;
 
public class GuiButtonRect : MonoBehaviour {
	public Rect myRect;
	public Rect touchZone; 
	public static GuiButtonRect self;
	public int status; 	// 0:no input 1:just pressed 2:finger is on the stick 5:just release
	public bool left;
	public bool up;
	int lastFingerId = -1;
	bool isActive = true;

	void Awake(){
		self = this;
	}

	public void StartMe(){
		isActive = true;
		touchZone = myRect;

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
