/*
 * Draws the in-game speed readout, fuel gauge and XP label through ManageGUI's shared GUI
 * delegate, and meters distance and fuel from the car's speed each frame. Fuel is a 0..1 fraction
 * loaded from PlayerPrefs. When it runs out, it refills to 1, is saved, and ManageMission is asked
 * to start a refuel. Start computes the layout from ManageGUI.rectPause and Config.WidthRatio.
 */
using UnityEngine;

public class ToolBoard : MonoBehaviour {
	ManageGUI myGui;
	Rect rectLabelSpeed;
	Rect rectImgSpeed;
	int initFont;
	int tailleTexte;
	public Texture2D JaugeWater;
	public Texture2D  JaugeFill;
	public Texture2D SpeedTxt;
	public Texture2D DistTxt;
	Rect rectTexture;
	Rect rectTextureFill;
	Rect rectLabelKm;
	Rect rectImgDist;
	//  xp
	Rect rectImgXP;
	Rect rectLabelXP;

	float fillwaterMax;
	float fillwaterMin;
	public float FillFuelCL;

	[HideInInspector]
	public CarPhysics _myAircraft;
	/// <summary>
	/// Looks up the car once through CarCache and then reuses it.
	/// </summary>
	public CarPhysics myAircraft {
		get {
			if (_myAircraft == null) {
				_myAircraft = CarCache.cachedCar.gameObject.GetComponent<CarPhysics>();
			}
			return _myAircraft;
		}
	}

	ManageMission manageMission;

	void Awake(){
		manageMission = GameObject.Find("Missions").GetComponent("ManageMission") as ManageMission;
		initFont = 0;
		myGui = GameObject.Find("GuiControl").GetComponent(typeof (ManageGUI)) as ManageGUI;

		FillFuelCL = PlayerPrefs.GetFloat("fuel",1);
		// A saved empty or negative tank is restored to full, so Awake always leaves fuel above
		// zero.
		if(FillFuelCL <= 0){
			FillFuelCL=1;
			PlayerPrefs.SetFloat("fuel",FillFuelCL);
		}

		Config.DistanceKM=PlayerPrefs.GetFloat("distancekm",0);
		Config.MaxSpeed=PlayerPrefs.GetFloat("maxspeed",0);
		// Paired with the removal in OnDestroy, so the static delegate does not keep calling a
		// destroyed instance.
		ManageGUI.delegatedGUIFunction += OnGUI_delegated;
	}

	void OnDestroy() {
		ManageGUI.delegatedGUIFunction -= OnGUI_delegated;
	}
	
	// Use this for initialization
	void Start () {
		float fromTop = myGui.rectPause.y + myGui.rectPause.height - 2 * Config.WidthRatio;
		// The gauge art is a 256x50 image scaled by 0.45 and WidthRatio. At WidthRatio 1 it is
		// 115.2 by 22.5 pixels, and the labels start 29.7% in, at 34.2.
		float pngWidth = 256f * Config.WidthRatio * 0.45f;
		float pngHeight = 50f * Config.WidthRatio * 0.45f;

		rectImgSpeed = new Rect(0, fromTop, pngWidth, pngHeight);
     	tailleTexte = Mathf.RoundToInt(16f * Config.WidthRatio);
		float labelSpeedWidth = tailleTexte * 6;
		rectLabelSpeed = new Rect(pngWidth*0.296875f, rectImgSpeed.y, labelSpeedWidth, pngHeight);
		
		//LifeBar
		fillwaterMax=pngWidth*0.95703125f;
		// The fill runs from 22.7% to 95.7% of the image width, which is 26.1 to 110.25 at
		// WidthRatio 1, so a full tank is 84.15 pixels wide.
		fillwaterMin=pngWidth*0.2265625f;
		rectTexture = new Rect(0, rectImgSpeed.y + rectImgSpeed.height + 4f*Config.WidthRatio, pngWidth, pngHeight);
		rectTextureFill = new Rect(rectTexture.x+fillwaterMin, rectTexture.y, 0, pngHeight);

		//Distance
		rectImgDist = new Rect(0, rectTexture.y + rectTexture.height + 4f*Config.WidthRatio, pngWidth, pngHeight);
		rectLabelKm = new Rect(pngWidth*0.296875f, rectImgDist.y, labelSpeedWidth, pngHeight);


		//  XP
		rectImgXP = new Rect(0, rectTexture.y + rectTexture.height + 4f*Config.WidthRatio, pngWidth, pngHeight);
		rectLabelXP = new Rect(pngWidth*0.296875f, rectImgXP.y, labelSpeedWidth, pngHeight);
	}
	

	void OnGUI_delegated () {
		if(!isActiveAndEnabled)
			return;

		// Font sizes are set once, on the first GUI call, because GUI.skin can only be used inside
		// GUI code.
		if(initFont == 0){
			initFont=1;
			GUI.skin.GetStyle("GameLabelSpeed").fontSize=tailleTexte;
			GUI.skin.GetStyle("GameLabelDist").fontSize=Mathf.RoundToInt(tailleTexte*0.8f);
		}
		GUI.DrawTexture(rectImgSpeed,SpeedTxt);
		GUI.Label(rectLabelSpeed,  (myAircraft.Speed * Config.SpeedAdjust).ToString("F0")+" km/h", "GameLabelSpeed");

		// Fuel and XP are shown only while MissionStep is mstepNone; speed is always shown.
		if(Config.MissionStep != Config.mstepNone) return;
		rectTextureFill.width = (fillwaterMax-fillwaterMin)*FillFuelCL;
		GUI.DrawTexture(rectTextureFill,JaugeFill);
		GUI.DrawTexture(rectTexture,JaugeWater);

		GUI.DrawTexture(rectImgXP,DistTxt);
		GUI.Label(rectLabelXP, Config.totalXP.ToString()+"xp", "GameLabelSpeed");
	}

	void Update(){
		if(Config.Step != Config.stepInGame || Config.MissionStep != Config.mstepNone) return;

		Config.DistanceKM += Mathf.Abs(myAircraft.Speed) * Time.deltaTime * 0.003f;
		// At speed 20, one second burns 0.005 of the tank and adds 0.06 to DistanceKM, so a full
		// tank lasts 200 seconds at that speed.
		FillFuelCL -= Mathf.Abs(myAircraft.Speed) * Time.deltaTime * 0.00025f;
		if(FillFuelCL <= 0){
			FillFuelCL=1;
			PlayerPrefs.SetFloat("fuel",FillFuelCL);
			manageMission.LoadingRefuel();
		}
	    
	}
	
}
