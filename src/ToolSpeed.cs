/*
 * Shows the player car's speed to one decimal place in a label centred at the bottom of the
 * screen, sized from Config.WidthRatio; the font size is applied once, on the first OnGUI.
 */
using UnityEngine;

public class ToolSpeed : MonoBehaviour {
	ManageGUI myGui;
	CarPhysics  myAircraft;
	bool initFont = false;
	Rect rectLabel;
	int tailleTexte;
	void Awake(){
		myAircraft=GameObject.Find("Player").GetComponent( typeof (CarPhysics)) as CarPhysics;
		myGui = GameObject.Find("GuiControl").GetComponent( typeof ( ManageGUI )) as ManageGUI;
		initFont=false;
	}

	void Start () {
     	tailleTexte = Mathf.RoundToInt(20f * Config.WidthRatio);
		float labelSpeedWidth = tailleTexte * 10;
		// The label is ten text heights wide and sits padY_8 above the bottom edge.
		rectLabel = new Rect(Screen.width/2f-labelSpeedWidth*0.5f, Screen.height - tailleTexte - myGui.padY_8, labelSpeedWidth, tailleTexte);
	}
	
	void OnGUI () {
		GUI.skin=Config.guiskin;
		if(!initFont){
			initFont=true;
			GUI.skin.GetStyle("GameLabelSpeed").fontSize=tailleTexte;
		}

		GUI.Label(rectLabel,  (myAircraft.Speed * Config.SpeedAdjust).ToString("F1"), "GameLabelSpeed");
	}
}
