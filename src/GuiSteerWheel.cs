/*
 * A touch steering wheel: the GUITexture's inset gives the touch zone, but the texture is drawn by
 * OnGUI, rotated by wheelAngle around the zone centre. Dragging a finger around the centre adds
 * the change in its angle from straight up to wheelAngle, clamped to plus or minus maximumAngle,
 * and position reports wheelAngle over maximumAngle. Update returns the wheel toward zero only
 * while status is touchNone, which follows ResetPad.
 */
using UnityEngine;

public class GuiSteerWheel : MonoBehaviour
{
	public float maximumAngle = 250.0f;
	public float wheelFreeSpeed = 800.0f;
	 
	Texture wheelTexture;
	private float wheelAngle;
	Rect wheelPosition;
	private float wheelTempAngle;
	
	private GUITexture myGui;
	
	private Vector2 guiCenter;
	private Vector2 wheelCenter;
	private int lastFingerId=-1;
	public float position;
	public Rect touchZone; // Size of the GUI on the screen
	public int status=Config.touchNone; // To know if the gui is touched
	private bool isActive;
	public bool Normalize;
	
	private float touchZoneHDiv2;
	private float touchZoneWDiv2;
	private Color colorAlpha;
	
	public static GuiSteerWheel self;
	
	void Awake(){
		colorAlpha=new Color(1f,1f,1f,0.8627451f);
		self=this;
	}
	
	public void StartMe () 
	{
		isActive=true;
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		
		touchZoneWDiv2=touchZone.width*0.5f;
		touchZoneHDiv2=touchZone.height*0.5f;
		
		guiCenter = new Vector2(touchZone.x+touchZoneWDiv2, touchZone.y+touchZoneHDiv2);
		// Touches count y from the bottom but GUI drawing from the top, so pivot and rect flip y:
		// on a screen 800 high with a zone at y 50 and 200 high, the rect top is 550 and the pivot
		// y 650.
		wheelCenter = new Vector2(touchZone.x+touchZoneWDiv2, Screen.height-touchZone.y-touchZoneHDiv2);
		
		
		wheelPosition=touchZone;
		wheelPosition.y=Screen.height-touchZone.y-touchZone.height;
		
		wheelAngle=0;
		wheelTexture=myGui.texture;
		myGui.enabled=false;
	}
	
	public void ResetPad()
	{
		lastFingerId=-1;
		status=Config.touchNone;
		position=0;
	}
	
	public void setActive(bool active){
		isActive=active;
		if(!active) ResetPad();
	}
	
	public void UpdateMe (Touch touch)
	{
		if(!isActive) return;
		
		if (touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)) // Get new touch if not already touch compute
		{
			status=Config.touchDown;
			lastFingerId=touch.fingerId;
			// Vector2.Angle is unsigned, 0 to 180 degrees, so isMoving uses the finger's side of
			// the centre to give the change its sign.
			wheelTempAngle=Vector2.Angle(Vector2.up,touch.position-guiCenter);
		}
		else if(lastFingerId==touch.fingerId){
			if(touch.phase==TouchPhase.Moved || touch.phase==TouchPhase.Stationary){ 
				status=Config.touchMove;
				isMoving(touch.position);
			}else{
				status=Config.touchUp;
			}
		}else{
			//Multi touch and All is touch
			return;
		}
		
		// With maximumAngle 250, a wheel turned to 125 degrees reports 0.5.
		position=wheelAngle/maximumAngle;
		 
	}
	
	private void Update(){
		
		// Returns toward 0 at wheelFreeSpeed degrees per second only while status is touchNone; the
		// final step sets exactly 0 so it does not overshoot.
		if(status == Config.touchNone && !Mathf.Approximately (0f, wheelAngle)) {
			float Move = wheelFreeSpeed * Time.deltaTime;

			if (Mathf.Abs (Move) > Mathf.Abs (wheelAngle)) {
				wheelAngle = 0;
			} else if (wheelAngle > 0) {
				wheelAngle -= Move;
			} else {
				wheelAngle += Move;
			}
		}
		 
	}
	
	void isMoving(Vector2 touchPosition) {	
		float angle = Vector2.Angle(Vector2.up, touchPosition - guiCenter);
		
		// Touches within a tenth of the zone width from the centre add no rotation, though
		// wheelTempAngle is still updated below.
		if(Vector2.Distance(touchPosition,guiCenter)> touchZone.width * 0.1f) {	
			if (touchPosition.x > guiCenter.x) {
				// Swinging on the right from straight up to level raises the angle from 0 to 90
				// and adds 90; the same swing on the left subtracts 90.
				wheelAngle += (angle - wheelTempAngle);
			}
			else {
				wheelAngle -= (angle - wheelTempAngle);
			}
		}
		
		if(wheelAngle > maximumAngle) {
			wheelAngle = maximumAngle;
		}
		else if(wheelAngle < -maximumAngle) {
			wheelAngle = -maximumAngle;
		}
		
		wheelTempAngle=angle;
	}

	/**
	 *  Affiche la roue à la position donnée par update.
	 */
	void OnGUI () {

		// RotateAroundPivot changes GUI.matrix, so it is saved and restored to keep later GUI
		// drawing unrotated.
		Matrix4x4 savedMatrix = GUI.matrix;

		GUIUtility.RotateAroundPivot(wheelAngle,wheelCenter );
		GUI.color = colorAlpha;
		GUI.DrawTexture (wheelPosition, wheelTexture);
		GUI.matrix = savedMatrix;
	}
}
