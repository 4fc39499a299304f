/*
 * Horizontal steering pad: a finger held in the GUITexture area sets position to a -1..1 offset
 * from its centre, and a child "MobilePad" texture slides along to follow the finger. StartMe must
 * run first to size the zone and the knob. After release, Update eases position.x back to zero
 * once status is touchNone, which ResetPad sets.
 */
using UnityEngine;
 
public class GuiPadHorizontale : MonoBehaviour {
	GUITexture myGui;
	public Vector2 position;
	Vector2 targetPosition;
	public Rect touchZone; 
	Vector2 guiCenter;
	public int status; 	// 0:no input 1:just pressed 2:finger is on the stick 5:just release

	bool isActive;
	GUITexture guiMobilePad;
	float mobilePadWidth;
	float mobilePadWidthDIV2;
	float mobilePadXcenter;
	float mobilePadXleft;
	float mobilePadXright;
	Rect MobilePadRect;
	public static GuiPadHorizontale self;
	float touchZoneHDiv2;
	float touchZoneWDiv2;
	int lastFingerId = -1;

	void Awake(){
		self = this;
	}

	public void StartMe(){
		isActive = true;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		myGui = GetComponent(typeof (GUITexture)) as GUITexture;
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		touchZoneHDiv2 = touchZone.height * 0.5f;
		guiCenter = new Vector2( touchZone.x + touchZoneWDiv2, touchZone.y +touchZoneHDiv2);

		// MOBILE PAD
		guiMobilePad = transform.FindChild("MobilePad").GetComponent(typeof (GUITexture)) as GUITexture;
		// The knob is square, with a side of 80% of the pad height. An inset of x 10, y 20, width
		// 300, height 100 gives side 80, a resting spot of x 120, y 30, and travel from x 10 to x
		// 230.
		mobilePadWidth = myGui.pixelInset.height *0.8f;
		mobilePadWidthDIV2 = mobilePadWidth/2;
		mobilePadXcenter = guiCenter.x - mobilePadWidthDIV2;
		mobilePadXright = myGui.pixelInset.x + myGui.pixelInset.width - mobilePadWidth;
		mobilePadXleft = myGui.pixelInset.x;
		MobilePadRect = new Rect(mobilePadXcenter,guiCenter.y - mobilePadWidthDIV2, mobilePadWidth, mobilePadWidth);
		guiMobilePad.pixelInset = MobilePadRect;

	}
 
	public void ResetPad() {
		lastFingerId = -1;
		status = Config.touchNone; 
		targetPosition = Vector2.zero;
 	}
 
 	public void UpdateMe( Touch touch ){
		if(!isActive) return;
		if(touch.phase == TouchPhase.Began && touchZone.Contains( touch.position )){
 			status = Config.touchDown; 
			lastFingerId = touch.fingerId;
			MobilePadUpdate(touch.position.x);
		}else if(lastFingerId == touch.fingerId) { 
			if( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary ){ 
				status = Config.touchMove; 
				MobilePadUpdate(touch.position.x);
			}else{
				status = Config.touchUp; 
				// On release the knob snaps back to the centre at once, while position keeps its
				// last value.
				MobilePadRect.x = mobilePadXcenter;
				guiMobilePad.pixelInset = MobilePadRect;
			}
		}else{
			return;
		}

		// Mobile pad drawing
		targetPosition.x = Mathf.Clamp((touch.position.x - guiCenter.x) / touchZoneWDiv2, -1f, 1f);
		targetPosition.y = Mathf.Clamp((touch.position.y - guiCenter.y) / touchZoneHDiv2, -1f, 1f);
		position.x= targetPosition.x;
		position.y= targetPosition.y;
		
	}

	void Update(){
		// The easing runs only while idle, at 5 units per second. With deltaTime 0.02, x 0.25 goes
		// to 0.15, then 0.05, then snaps to 0 because the step exceeds what is left.
		if (status == Config.touchNone && !Mathf.Approximately(0, position.x)){
			float Dif = 5*Time.deltaTime;
			if(Mathf.Abs(Dif) > Mathf.Abs(position.x)){
				position.x = 0;
				return;
			}
			if(position.x>0){
				position.x -= Dif ;
			}else{
				position.x += Dif ;
			}
		}
	}

	public void setActive(bool active){
		isActive=active;
		if(!active) ResetPad();
	}

	void MobilePadUpdate(float posX){
		// Centres the knob on the finger, then clamps it inside the pad; in the example above, a
		// finger at x 300 gives 260, which clamps to 230.
		MobilePadRect.x = posX - mobilePadWidthDIV2;
		if(MobilePadRect.x > mobilePadXright){
		    MobilePadRect.x  = mobilePadXright;
		}else if(MobilePadRect.x < mobilePadXleft){
			MobilePadRect.x  = mobilePadXleft;
		}
		guiMobilePad.pixelInset = MobilePadRect;
	}
}
