/*
 * Drives the player from keyboard and mouse: each UpdateMe sends the Vertical and Horizontal axes
 * to Forward and Turn, a click closes the map or opens it when it lands on the MapButton rect, and
 * a drag starting inside the CenterPad rect rotates the view. StartMe must run first, since only
 * the two found components' touch zones are used.
 */
using UnityEngine;

public class InputClavier : MonoBehaviour {
	
	//centre
	private float TOUCH_SCALE_FACTOR = 0.2f;
	private float previousX;
	private float previousY;
	private float demiTourOldY = 0.0f;
	private float demiTourOldX = 0.0f;
	
	private bool  leftClick;
	
	
	private GuiPad padCenterPad;
	
	private GuiButton buttonCamera;
	
	private GuiButtonRect buttonMap;
	private bool goingMap = false;
	
	public void StartMe () 
	{
		padCenterPad = (GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));
		buttonMap = (GuiButtonRect)GameObject.Find("MapButton").GetComponent(typeof(GuiButtonRect));

	}
	
	public void UpdateMe (PlayerMove playerMove ) {
		
		
		
		
		float h =Input.GetAxis("Horizontal");
		float v =Input.GetAxis("Vertical");
		
		
		playerMove.Forward(v);
		playerMove.Turn(h);
		
		
		// While the map is shown, the next click only closes it and is not used for the view.
		if(Input.GetMouseButtonDown(0) && goingMap) {
			playerMove.ShowMap(false);
			goingMap = false;
		}

		else if(Input.GetMouseButtonDown(0) && buttonMap.touchZone.Contains(Input.mousePosition)) {
			playerMove.ShowMap(true);
			goingMap = true;
		}

		else {
			if(Input.GetMouseButtonDown(0) && padCenterPad.touchZone.Contains(Input.mousePosition))
			{
				demiTourOldX= Input.mousePosition.x;
				demiTourOldY= Input.mousePosition.y;
				previousX = demiTourOldX;
				previousY = demiTourOldY;
				leftClick=true;
				playerMove.ResetView(false);				
			}
			
			else if(Input.GetMouseButtonUp(0) )
			{
				// Any release ends the drag, wherever the pointer is.
				leftClick=false;
				playerMove.ResetView(true);
			}
			
			if(leftClick)
			{
				float deltax =  Input.mousePosition.x - previousX;
				float deltay =  Input.mousePosition.y - previousY;
				
				if(previousY != 0f){
					// Deltas are scaled by 0.2 and vertical is negated: a 50-pixel move right
					// passes 10 as the second value.
					playerMove.RotateView(-deltay * TOUCH_SCALE_FACTOR, deltax * TOUCH_SCALE_FACTOR);
				}
				
				previousX = Input.mousePosition.x;
				previousY = Input.mousePosition.y;
				
			}
		}
		
		
		if(Input.GetButtonDown("Brake")){
			playerMove.Breaks();
		}
		

	}
	
}
