/*
 * A vertical touch slider that turns one finger's height into a throttle value. StartMe reads the
 * GUITexture's pixel inset as the screen touch zone and centres the child MobilePad knob in it;
 * UpdateMe is then fed each touch of the frame, claims a finger that begins inside the zone and
 * follows only that finger. The caller reads status and position afterwards and calls ResetPad
 * once it sees touchUp; Awake publishes the instance through self.
 */
using UnityEngine;

public class GuiPadVertical : MonoBehaviour {
	
	private GUITexture myGui;
	
	private Vector2 guiCenter;
	public Vector2 position;
	private Vector2 targetPosition;
	
	public Rect touchZone; // Size of the GUI on the screen
	public int status=Config.touchNone; // To know if the gui is touched
	
	//MobilePad
	private int lastFingerId =-1;
	/// <summary>
	/// False until StartMe runs, so UpdateMe ignores touches before setup.
	/// </summary>
	private bool isActive;
	private GUITexture guiMobilePad;
	private float mobilePadWidth;
	private float mobilePadWidthDIV2;
	private float mobilePadYcenter;
	private float mobilePadYtop;
	private float mobilePadYbot;
	Rect MobilePadRect;
	private float touchZoneHDiv2;
	private float touchZoneWDiv2;
	
	
	public static GuiPadVertical self;
	
	void Awake(){
		self=this;
	}
	public void StartMe () 
	{
		isActive=true;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		
		touchZoneWDiv2=touchZone.width*0.5f;
		touchZoneHDiv2=touchZone.height*0.5f;
		
		guiCenter = new Vector2(touchZone.x+touchZoneWDiv2, touchZone.y+touchZoneHDiv2);
		
		guiMobilePad=(GUITexture)transform.FindChild("MobilePad").GetComponent(typeof(GUITexture));
		// The knob is a square 0.8 of the zone width; for a zone at y 0, 100 wide and 200 high, it
		// is 80 wide, starts at y 60 and is limited to y 0..120 so it stays inside.
		mobilePadWidth=myGui.pixelInset.width*0.8f;
		mobilePadWidthDIV2=mobilePadWidth/2;
		mobilePadYcenter=guiCenter.y-mobilePadWidthDIV2;
		mobilePadYtop=myGui.pixelInset.y+myGui.pixelInset.height-mobilePadWidth;
		mobilePadYbot=myGui.pixelInset.y;
		MobilePadRect=new Rect(guiCenter.x-mobilePadWidthDIV2, mobilePadYcenter, mobilePadWidth,mobilePadWidth);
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
		
	
		// A touch beginning inside the zone takes the pad over even if another finger already
		// holds it.
		if (touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) // Get new touch if not already touch compute
		{
			status=Config.touchDown;
			lastFingerId=touch.fingerId;
			MobilePadUpdate(touch.position.y);
		}
		else if(lastFingerId==touch.fingerId){
			if(touch.phase==TouchPhase.Moved || touch.phase==TouchPhase.Stationary){ //Stationary
				status=Config.touchMove;
				MobilePadUpdate(touch.position.y);
				
			}else{ 
				// Status touchUp marks the finger lifted or cancelled; the knob snaps back to centre and
				// the caller is expected to call ResetPad.
				status=Config.touchUp;
				
				MobilePadRect.y=mobilePadYcenter;
				guiMobilePad.pixelInset=MobilePadRect;
			}
		}else{
			//Multi touch and All is touch
			return;
		}
		
		// Offsets are divided by half the zone size and clamped; with centre y 100 and half height
		// 100, a finger at y 250 gives 1.5, clamped to 1.
		targetPosition.x = Mathf.Clamp((touch.position.x - guiCenter.x) / touchZoneWDiv2,-1f,1f);
		targetPosition.y = Mathf.Clamp((touch.position.y - guiCenter.y) / touchZoneHDiv2,-1f,1f);
		
		position.x = targetPosition.x;
		position.y = targetPosition.y;
		 
	}
		
	public void setActive(bool active){
		isActive=active;
		if(!active) ResetPad();
	}
	
	private void MobilePadUpdate(float posY){
		MobilePadRect.y=posY-mobilePadWidthDIV2;
		if(MobilePadRect.y>mobilePadYtop){
			MobilePadRect.y=mobilePadYtop;
		}else if(MobilePadRect.y<mobilePadYbot){
			MobilePadRect.y=mobilePadYbot;
		}	
		guiMobilePad.pixelInset=MobilePadRect;
	}
}
