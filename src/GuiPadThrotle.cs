/*
 * Vertical throttle: a finger in the pad sets a 0..1 target from its height above a zero line,
 * position.y follows that target smoothly, and a child "MobilePad" bar is drawn at the value.
 * StartMe must run first. ThrottleCmdSet moves the value from code, and ThrottleCmdSwitch swaps
 * the background texture.
 */
using UnityEngine;
 
public class GuiPadThrotle : MonoBehaviour {
	
	GUITexture myGui;
	public Vector2 position;
	Vector2 targetPosition;

	public int status; 	// 0:no input 1:just pressed 2:finger is on the stick 5:just release

	bool isActive;
	GUITexture guiMobilePad;
	public Texture2D PadGround;
	public Texture2D PadFly;

	float mobilePadHeight;
	float mobilePadHeightDIV2;
	float mobilePadYcenter;
	Rect MobilePadRect;
	float PositionY0;
	float SizeYTop;
	float SizeYBot;
	Rect VirtualTouchRect;


	int lastFingerId = -1;
	public void StartMe(){
		myGui = GetComponent(typeof (GUITexture)) as GUITexture;
		// The touch area reaches 20% of the height below the texture. The bottom 20% of the
		// texture lies below zero and the top 80% spans 0..1. With inset y 100 and height 200, the
		// touch area starts at y 60, the zero line is at 140, and full scale is 160.
		VirtualTouchRect = new Rect(
			myGui.pixelInset.x,
			myGui.pixelInset.y-myGui.pixelInset.height*0.2f,
			myGui.pixelInset.width,
			myGui.pixelInset.height+myGui.pixelInset.height*0.2f);
		SizeYTop = myGui.pixelInset.height *0.8f;
		SizeYBot = myGui.pixelInset.height-SizeYTop;
		PositionY0 = myGui.pixelInset.y+SizeYBot;

		isActive = true;
		position = Vector2.zero;
		targetPosition = Vector2.zero;

		// MOBILE PAD
		guiMobilePad = transform.FindChild("MobilePad").GetComponent(typeof (GUITexture)) as GUITexture;
		mobilePadHeight = myGui.pixelInset.height * 0.086f;
		mobilePadHeightDIV2 = mobilePadHeight/2;
		mobilePadYcenter = PositionY0 - mobilePadHeightDIV2;
		MobilePadRect = new Rect(myGui.pixelInset.x,mobilePadYcenter, myGui.pixelInset.width, mobilePadHeight);
		guiMobilePad.pixelInset = MobilePadRect;

	}
 
	public void ResetPad() {
		lastFingerId = -1;
		status = Config.touchNone; 
 	}
 
 	public void UpdateMe( Touch touch ){
		if(!isActive) return;
		if(touch.phase == TouchPhase.Began && VirtualTouchRect.Contains( touch.position )){
 			status = Config.touchDown; 
			lastFingerId = touch.fingerId;
			// The bar is drawn from position.y before this touch updates it, so it trails by one
			// call.
			MobilePadUpdate(position.y);
		}else if(lastFingerId == touch.fingerId) { 
			if( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary ){ 
				status = Config.touchMove; 
				MobilePadUpdate(position.y);
			}else{
				status = Config.touchUp; 
			}
		}else{
			return;
		}

		// Touches below the zero line leave the target unchanged; in the example, a touch at y 220
		// gives a target of 80/160 = 0.5.
		if(touch.position.y>=PositionY0){
			targetPosition.y= Mathf.Clamp01((touch.position.y - PositionY0) / SizeYTop);
		}
		position.y = Utils.SmoothFollow(position.y, targetPosition.y, Time.deltaTime * 3);
	}

	public void setActive(bool active){
		isActive=active;
		if(!active) ResetPad();
	}

	void MobilePadUpdate(float posY){
		if(posY>=0){
			MobilePadRect.y = PositionY0 + posY * SizeYTop - mobilePadHeightDIV2;
		}else{
			// A negative value puts the bar in the middle of the strip below the zero line.
			MobilePadRect.y = PositionY0 - SizeYBot /2  - mobilePadHeightDIV2;
		}
		
		guiMobilePad.pixelInset = MobilePadRect;
	}

	public void ThrottleCmdSwitch(bool ground){
		if(ground){
			myGui.texture = PadGround;			
		}else{
			myGui.texture = PadFly;			
		}
	}
	public void ThrottleCmdSet(float y){
		position.y = y;
		MobilePadUpdate(y);
	}
}
