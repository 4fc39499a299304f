/*
 * Turns a finger held in a GUITexture area into a joystick value. StartMe caches the zone and its
 * centre, and UpdateMe follows the finger that began inside the zone. Depending on Normalize,
 * position becomes either a per-axis offset scaled to -1..1 or the raw screen point.
 */
using UnityEngine;
 
public class GuiPad : MonoBehaviour {
	
	GUITexture myGui;
	public Vector2 position;
	public Rect touchZone;
	Vector2 guiCenter;
	public int status; 	// 0:no input 1:just pressed 2:finger is on the stick 5:just release
	public bool Normalize;
	/// <summary>
	/// This stays false until StartMe runs, so touches are ignored before setup.
	/// </summary>
	bool isActive;

	float touchZoneHDiv2;
	float touchZoneWDiv2;
	int lastFingerId = -1;

	public void StartMe(){
		isActive = true;
		myGui = GetComponent(typeof (GUITexture)) as GUITexture;
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		touchZoneHDiv2 = touchZone.height * 0.5f;
		guiCenter = new Vector2( touchZone.x + touchZoneWDiv2, touchZone.y +touchZoneHDiv2);

	}
 
	public void ResetPad() {
		lastFingerId = -1;
		status = Config.touchNone; 
		position = Vector2.zero;
 	}
 
 	public void UpdateMe( Touch touch ){
		if(!isActive) return;
		if( touch.phase == TouchPhase.Began && touchZone.Contains( touch.position )){
 			status = Config.touchDown; 
			lastFingerId = touch.fingerId;
		}else if( lastFingerId == touch.fingerId) { 
 			if( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary ) 
				status = Config.touchMove; 
			else 
				status = Config.touchUp; 
		}else 
			return;
 
		if(Normalize){
			// With zone x 100 and width 200, the centre is 200 and the half-width is 100; a touch
			// at x 250 gives 0.5, and one at x 400 clamps to 1.
			position.x = Mathf.Clamp((touch.position.x - guiCenter.x) / touchZoneWDiv2, -1f, 1f);
			position.y = Mathf.Clamp((touch.position.y - guiCenter.y) / touchZoneHDiv2, -1f, 1f);
		}else{
			position.x = touch.position.x;
			position.y = touch.position.y;
		}
 
	}

	public void setActive(bool active){
		isActive=active;
		if(!active) ResetPad();
	}
}
