/*
 * Draws the credits screen with immediate-mode GUI: Start scales two font sizes once from
 * Config.WidthRatio, and OnGUI applies them to two styles of Config.guiskin and places each label
 * on a row measured from the screen's vertical centre.
 */
using UnityEngine;

public class CreditText : MonoBehaviour {
 
 	private int sizeTitre;
	private int sizeText;
 
	void Start() {
		sizeTitre = Mathf.RoundToInt (30 * Config.WidthRatio);
		sizeText = Mathf.RoundToInt (20 * Config.WidthRatio);
	}
 
	public void OnGUI() {
		
		GUI.skin = Config.guiskin;
		
		GUI.skin.GetStyle ("CreditTitre").fontSize = sizeTitre;
		GUI.skin.GetStyle ("CreditText").fontSize = sizeText;
 
		float decallage = 20 * Config.HeightRealRatio;
 
		// With sizeTitre 30 the row step is 27, so the first title sits 189 pixels above centre,
		// since GUI y grows downward.
		float scaleLigne = sizeTitre * 0.9f; //Distance en Y pour chaque ligne
		Rect rect = new Rect (0, decallage, Screen.width, sizeTitre);
		
		rect.y = Screen.height/2 - scaleLigne*7;
		GUI.Label (rect,"Car RC", "CreditTitre");
		
		rect.y = Screen.height/2 - scaleLigne*6;
		GUI.Label (rect,"MH Production © 2016", "CreditText");
		
		rect.y = Screen.height/2 - scaleLigne*5;
		GUI.Label (rect,"contact@studio.example", "CreditText");
		
		rect.y = Screen.height/2 - scaleLigne*3;
		GUI.Label (rect,"Music", "CreditTitre");
		
		rect.y = Screen.height/2 - scaleLigne*2;
		GUI.Label (rect,"Sam Rivers", "CreditText");
					
		
		rect.y = Screen.height/2;

		rect.y = Screen.height/2 + scaleLigne*1;
		GUI.Label (rect,"Copyright", "CreditTitre");
		
		rect.y = Screen.height/2 + scaleLigne*2;
		GUI.Label (rect,"Parking sign : Greenbark", "CreditText");
		
		rect.y = Screen.height/2 + scaleLigne*5;
		GUI.Label (rect,"Thank you for playing", "CreditTitre");					

	}
}
