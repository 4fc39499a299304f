/*
 * A two-axis touch stick built like the vertical pad: StartMe takes the GUITexture inset as the
 * touch zone and centres a child MobilePad knob a third of the zone width wide, and UpdateMe
 * follows the one finger that began in the zone. The knob is kept within a circle of half the zone
 * height around the centre, while the reported position is clamped per axis to -1..1 and passed
 * through Utils.SmoothFollow. Callers reset it with ResetPad after touchUp.
 */
using UnityEngine;

public class GuiPadXY : MonoBehaviour {
	
	private GUITexture myGui;
	
	private Vector2 guiCenter;
	public Vector2 position;
	private Vector2 targetPosition;
	
	public Rect touchZone; // Size of the GUI on the screen
	public int status=Config.touchNone; // To know if the gui is touched
	
	//MobilePad
	private int lastFingerId =-1;
	private bool isActive;
	private GUITexture guiMobilePad;
	private GUITexture guiMobileTige;
	private float mobilePadWidth;
	private float mobilePadWidthDIV2;
	private float mobilePadYcenter;
	private float mobilePadXcenter;
	Rect MobilePadRect;
	private float touchZoneHDiv2;
	private float touchZoneWDiv2;
	
	Vector2 cercleMobilePad;
	/// <summary>
	/// Travel radius for the knob, set in StartMe to half the zone height.
	/// </summary>
	float cercleMobilePadRayon;
	
	
	public void StartMe () {
		isActive=true;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		
		touchZoneWDiv2=touchZone.width*0.5f;
		touchZoneHDiv2=touchZone.height*0.5f;
		
		guiCenter = new Vector2(touchZone.x+touchZoneWDiv2, touchZone.y+touchZoneHDiv2);
		
		guiMobilePad=(GUITexture)transform.FindChild("MobilePad").GetComponent(typeof(GUITexture));
		cercleMobilePad=new Vector2();
		
		mobilePadWidth=myGui.pixelInset.width/3f;
		mobilePadWidthDIV2=mobilePadWidth/2f;
		cercleMobilePadRayon=touchZoneHDiv2;
		
		mobilePadYcenter=guiCenter.y-mobilePadWidthDIV2;
		mobilePadXcenter=guiCenter.x-mobilePadWidthDIV2;
		
		MobilePadRect=new Rect(mobilePadXcenter, mobilePadYcenter, mobilePadWidth,mobilePadWidth);
		
		guiMobilePad.pixelInset=MobilePadRect;
	}
	
	public void ResetPad()
	{
		lastFingerId=-1;
		status=Config.touchNone;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
	}
	
	public void UpdateMe (Touch touch)
	{
		if(!isActive) return;
		
		if (touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) // Get new touch if not already touch compute
		{
			status=Config.touchDown;
			lastFingerId=touch.fingerId;
			MobilePadUpdate(touch.position.y,touch.position.x);
		}
		else if(lastFingerId==touch.fingerId){
			if(touch.phase==TouchPhase.Moved || touch.phase==TouchPhase.Stationary){ 
				status=Config.touchMove;
				MobilePadUpdate(touch.position.y,touch.position.x);
				
			}else{ 
				status=Config.touchUp;
				
				MobilePadRect.y=mobilePadYcenter;
				MobilePadRect.x=mobilePadXcenter;
				guiMobilePad.pixelInset=MobilePadRect;
			}
		}else{
			//Multi touch and All is touch
			return;
		}
		
		targetPosition.x = Mathf.Clamp((touch.position.x - guiCenter.x) / touchZoneWDiv2,-1f,1f);
		targetPosition.y = Mathf.Clamp((touch.position.y - guiCenter.y) / touchZoneHDiv2,-1f,1f);
		
		// Unlike the vertical pad, position is not copied from the target but passed through
		// Utils.SmoothFollow with a rate of four times Time.deltaTime.
		position.x = Utils.SmoothFollow (position.x, targetPosition.x, Time.deltaTime * 4f);
		position.y = Utils.SmoothFollow (position.y, targetPosition.y, Time.deltaTime * 4f);
		 
	}
		
	public void setActive(bool active){
		isActive=active;
		if(!active) ResetPad();
	}
	
	private void MobilePadUpdate(float posY, float posX){
		cercleMobilePad.x=posX-guiCenter.x;
		cercleMobilePad.y=posY-guiCenter.y;
		// Beyond the radius the offset is scaled back onto the circle: with radius 100, an offset
		// of (300, 400) becomes (60, 80), and the knob's corner is its centred corner plus that
		// offset.
		if(cercleMobilePad.sqrMagnitude>cercleMobilePadRayon*cercleMobilePadRayon){
			cercleMobilePad=cercleMobilePad.normalized*cercleMobilePadRayon;
			MobilePadRect.x=mobilePadXcenter+cercleMobilePad.x;
			MobilePadRect.y=mobilePadYcenter+cercleMobilePad.y;
		}else{
			// Inside the circle the knob is centred on the finger, which equals the centred corner
			// plus the raw offset.
			MobilePadRect.y=posY-mobilePadWidthDIV2;
			MobilePadRect.x=posX-mobilePadWidthDIV2;
		}
		guiMobilePad.pixelInset=MobilePadRect;
	}
}
