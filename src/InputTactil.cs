/*
 * Turns the frame's touches into player commands. UpdateMe first passes each touch to every
 * control present: map button, vertical throttle pad, the horizontal pad or steering wheel chosen
 * by Config.PadMode, brake button and camera pad. It then reads their status and position back to
 * call Forward, Turn, Breaks, ShowMap, ResetView and RotateView, resetting a control once it
 * reports touchUp. Steering falls back to InputGyro's pitch when PadMode is neither 1 nor 2.
 */
using UnityEngine;

public class InputTactil : MonoBehaviour {

	private GuiPad padCenterPad;
	
	private float TOUCH_SCALE_FACTOR = 0.2f;
	private GuiButton buttonBreak;

	//centre
	private float demiTourOldY = 0.0f;
	private float demiTourOldX = 0.0f;
	private float previousX;
	private float previousY;
	
	private GuiButton buttonAction;
	
	private bool MapActive;
	
	public void StartMe () {
		padCenterPad = (GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));
		// The brake button is optional; each later use checks it for null.
		if(GameObject.Find("BreakButton")!=null)
		buttonBreak = (GuiButton)GameObject.Find("BreakButton").GetComponent(typeof(GuiButton));
		checkForBits();
		// InputGyro.self is set in InputGyro's Awake, which must have run before StartMe.
		InputGyro.self.StartMe();
	}
	
	public void checkForBits(){
		
	}
	
	public void UpdateMe (PlayerMove playerMove ) {
		
		if(playerMove==null){
			Debug.Log("Null Playermove.. waiting");
			return;
		}
			
		if(GuiPadVertical.self==null) checkForBits();
		
		//Check All Multi touch		
		int nbTouch=Input.touchCount;
		if (nbTouch > 0)
		{
			for(int i=0;i<nbTouch;i++)
			{
				Touch touch = Input.GetTouch(i);
				
				if(GuiButtonRect.self!=null) {
					
					// With the map open, the first touch that begins closes it and is not passed
					// to the map button.
					if (MapActive && touch.phase == TouchPhase.Began) {
						playerMove.ShowMap(false);
						MapActive = false;
					}else {
						GuiButtonRect.self.UpdateMe(touch);
					}
				}
				
				if(GuiPadVertical.self!=null){
					GuiPadVertical.self.UpdateMe(touch);
				}
				
				if(Config.PadMode==1){
					if(GuiPadHorizontale.self!=null){
						GuiPadHorizontale.self.UpdateMe(touch);
					}
				}else if(Config.PadMode==2){
					if(GuiSteerWheel.self!=null){
						GuiSteerWheel.self.UpdateMe(touch);
					}
				}else if(Config.PadMode==0){
					//Gyro compute after
				 }
				
				if(buttonBreak!=null){
					buttonBreak.UpdateMe(touch);
				}
				if(padCenterPad!=null){
				padCenterPad.UpdateMe(touch);
				}
			}
		}
		
		if(Config.PadMode==0 &&InputGyro.self!=null){
			InputGyro.self.UpdateMe();
		}
		
		// Throttle and steering are read only when all three pad singletons exist, whatever the
		// PadMode.
		if(GuiPadVertical.self!=null && GuiPadHorizontale.self!=null && GuiSteerWheel.self!=null){
			if(GuiPadVertical.self.status!=Config.touchNone)//IS Pressed
			{
				// A touchUp status is reset before the position is read, and ResetPad zeroes it, so
				// release sends 0 throttle.
				if(GuiPadVertical.self.status==Config.touchUp) GuiPadVertical.self.ResetPad();
				playerMove.Forward(GuiPadVertical.self.position.y);
				
				
			}
			
			// In PadMode 1 Turn is called every frame, so after ResetPad it steers with 0; in
			// PadMode 2 the wheel is read only while touched.
			if(Config.PadMode==1){
				if(GuiPadHorizontale.self.status==Config.touchUp) GuiPadHorizontale.self.ResetPad();
				playerMove.Turn(GuiPadHorizontale.self.position.x);
			}else if(Config.PadMode==2){
				if(GuiSteerWheel.self.status!=Config.touchNone){ //IS Pressed
					if(GuiSteerWheel.self.status==Config.touchUp) GuiSteerWheel.self.ResetPad();
					playerMove.Turn(GuiSteerWheel.self.position);
				}
			}else{
				playerMove.Turn(InputGyro.self.pitch);
			}
		}
		
		if(buttonBreak!=null && buttonBreak.status!=Config.touchNone)
		{
			// Braking happens only on the frame the press begins (touchDown).
			if(buttonBreak.status==Config.touchDown) 
			{	
				playerMove.Breaks();
			}
			else if (buttonBreak.status==Config.touchUp)
			{
				buttonBreak.ResetButton();
			}
		}
		
		if(GuiButtonRect.self!=null){
			Debug.Log("rect is not null touchstatus = "+GuiButtonRect.self.status);
			if(GuiButtonRect.self.status!=Config.touchNone)
			{
				Debug.Log("not touchnone");
				if(GuiButtonRect.self.status==Config.touchDown) 
				{
					
					Debug.Log("touchDown");
					// The map opens on the touchDown frame and stays open until a new touch
					// begins, handled in the loop above.
					playerMove.ShowMap(true);
					MapActive=true;
				}
				else if (GuiButtonRect.self.status==Config.touchUp)
				{
					Debug.Log("resetting");
					
					GuiButtonRect.self.ResetButton();
				}
			}
		}
		
		if(playerMove!=null){
			if(padCenterPad.status==Config.touchDown)
			{
				demiTourOldX = padCenterPad.position.x;
				demiTourOldY = padCenterPad.position.y;
				previousX = demiTourOldX;
				previousY = demiTourOldY;
				playerMove.ResetView(false);
				
			}
			else if (padCenterPad.status==Config.touchUp)
			{
				playerMove.ResetView(true);
				padCenterPad.ResetPad();
				
			}
			else if(padCenterPad.status==Config.touchMove)
			{
				
				// Camera drag uses the pad's position change since the last frame, scaled by 0.2,
				// with vertical negated.
				float deltax =  padCenterPad.position.x - previousX;
				float deltay =  padCenterPad.position.y - previousY;
				
				if(previousY != 0f){
					playerMove.RotateView(-deltay * TOUCH_SCALE_FACTOR, deltax * TOUCH_SCALE_FACTOR);
				}
				
				previousX = padCenterPad.position.x;
				previousY = padCenterPad.position.y;
			}
		}
		
	}
}
