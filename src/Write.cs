/*
 * Draws the in-game heads-up text with Unity's immediate-mode GUI: a status label with an optional
 * rotating arrow toward a target, a timed intro line, a pause label, end-of-mission results with
 * XP, a wrong-way warning and per-mission counters. The public methods only store messages,
 * colours and flags, and OnGUI reads them every frame, so callers drive the display purely by
 * calling them. Each label computes its rectangle and the shared style's font size and colour once
 * after its init flag is cleared, so any call that changes a message also clears the matching
 * flag. Update counts down the intro timer and turns the car-to-target angle into both the arrow
 * rotation and, for race missions, the wrong-way warning.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public class Write : MonoBehaviour{
	private int sizeTitre;
	
	private string msgTopLeft ; 
	private string msgIntro ;
	private string msgMission ;
	private string msgXP;
	private string msgXPTotal;
	private Color colorTopLeft ;
	private bool isPause=false;
	
	//GUI
	private Rect labelRectTopLeft;
	private Rect labelRectIntro;
	private Rect labelRectMission;
	private Rect labelRectXP;
	private Rect labelRectXPTotal;
	private Rect labelRectPause;
	public  Rect labelRectLeft;
		
	//Radar	
	private Rect radarRectTopLeft;
	/// <summary>
	/// When true, ecrireMission shows failedExplication instead of its message and the XP lines
	/// show zero gained, so it must be set before ecrireMission is called.
	/// </summary>
	public bool hasFailedExplication = false;
	//Visible
	private bool labelTopLeft = false ;
	private bool initLabelTopLeft = false ;
	private bool initLabelLeft = false ;
	
	private bool initPause=false;
	
	private bool labelIntro = false ;
	private bool initLabelIntro = false ;
	
	private bool labelMission = false ;
	private bool initLabelMission = false ;
	
	private bool labelXP= false;
	private bool labelXPTotal= false;
	private bool initLabelXP= false;
	private  bool initLabelXPTotal=false;
		
	//Color
	
	private Color colorMission;
	/// <summary>
	/// The doubled form colorRouge*2 is used throughout OnGUI as the middle tier between plain red
	/// and green or white.
	/// </summary>
	private Color colorRouge = new Color(0.88f,0,0);	
	private Color colorVert = new Color(0,0.88f,0);
	private Texture RadarTexture = null;

	private bool 		hasRadar = false;
	private Vector2 	radarCenter;
	private Transform 	radarTarget;
	/// <summary>
	/// Read on every access from CarCache.cachedCar, so the arrow always measures from the current
	/// car transform.
	/// </summary>
	private Transform 	radarFrom {get {return CarCache.cachedCar.transform;}}
	/// <summary>
	/// calculParam fills angleXZ, which serves both as the wrong-way test (beyond 90 degrees either
	/// side) and as the arrow's rotation in degrees.
	/// </summary>
	private Param2Point myParam2Point;

	//fin
	private float deltaIntro= 0.0f;
	private bool  isFin=false;
	private bool labelLimit = false ;
	private bool  	radarAlert=false;
	/// <summary>
	/// Seconds accumulated while facing away from the target; it grows at 1x and drains at 1.5x in
	/// Update.
	/// </summary>
	private float 	beginCountAlert = 0;
	private bool 	activeAlert = false;
	
	public string failedExplication = string.Empty;
	
	private string msgLimit;
	
	void Awake(){	
		// Arrow texture for the radar; it is drawn rotated around the centre of radarRectTopLeft.
		RadarTexture = (Texture2D)Resources.Load("img/fleche");
		labelRectTopLeft   = new Rect(0,0,0,0);
		labelRectIntro   = new Rect(0,0,0,0);
		labelRectMission   = new Rect(0,0,0,0);	
		labelRectXP   = new Rect(0,0,0,0);	
		labelRectXPTotal   = new Rect(0,0,0,0);	
		labelRectPause     = new Rect(0,0,0,0);	
		
		labelRectLeft   = new Rect(0,0,0,0);	
		
		// The arrow is a square of 54 units scaled by WidthRatio; its x is only set in OnGUI,
		// beside the status label.
		float wid= 54 * Config.WidthRatio ;
		
		radarRectTopLeft = new Rect(0,2 * Config.WidthRatio,wid,wid);
		
		// Pivot offset inside the arrow square, added to the rect's position when rotating.
		radarCenter = new Vector2(wid/2,wid/2);

		
		myParam2Point = new Param2Point();
		isFin = false ;
		
		colorTopLeft = Color.white;

		isPause = false ;
	}

//////// AFFICHAGE FIN 
	public void changeTextFin(){
		isFin = true;
	}
	
	public void changeTextNotFin(){
		isFin = false;
	}
	
	public void changeBeacon(Transform t){
		radarTarget = t;
	}
	
	// write message Top Left ********************************************
	public void clearPause(){
		isPause = false;
		initLabelMission = false;
		initLabelXP = false;
		initLabelXPTotal = false;
		initLabelTopLeft = false;
	}
	
	public void ecrirePause(){
		isPause = true;
		// Forces the pause rectangle to be remeasured, since the text can include the current
		// mission number.
		initPause = false;

	}
	
	/// <summary>
	/// color 0 gives white, 1 red, 2 green; any other value keeps the previous colour. radar turns
	/// the arrow on.
	/// </summary>
	public void ecrireTopLeft( string msg ,int color ,  bool radar){
		hasRadar = radar;
		// Reset on every call so the wrong-way check runs only while the current mission is a
		// race.
		radarAlert = false;
		if (Config.currentMISSION.Type == Config.typeRace)
			radarAlert = true;
		// A GameObject named Beacon, when present, replaces the arrow target; otherwise the
		// earlier target from changeBeacon is kept.
		if(GameObject.Find("Beacon"))
			radarTarget = GameObject.Find("Beacon").transform;
		msgTopLeft =msg;
		if(color==0)
			colorTopLeft = Color.white;
		else if(color==1)
			colorTopLeft = colorRouge;
		else if(color==2)
			colorTopLeft = colorVert;
		
		labelTopLeft = true ;
		// Clearing the flag makes OnGUI remeasure the label for the new text and colour.
		initLabelTopLeft = false;
	}
	
	///////// CLEAR  ************************************************* 	
	public void Clear(){
		labelTopLeft = false ;
		labelIntro = false ;
		labelMission = false ;
		labelXP = false ;
		labelXPTotal = false;
		labelLimit= false;
		deltaIntro = 0.0f ;
		ecrireLimit(false,string.Empty);
		radarAlert=false;
		activeAlert = false;
		beginCountAlert = 0;
		hasFailedExplication = false;
		
	}
	
	
	// Update is called once per frame
	void Update () {
		if (deltaIntro >0){ 
			deltaIntro -= Time.deltaTime ;
			if (deltaIntro <= 0 )
				{ deltaIntro = 0 ;}
		}
		
		if (hasRadar == true && radarTarget != null)
		{
			// Runs every frame while the arrow is enabled, so angleXZ is current both for the
			// check below and for OnGUI's arrow.
			myParam2Point.calculParam(radarFrom.position,radarTarget.position,radarFrom.eulerAngles.y);
			// typeRace turns on radarAlert in ecrireTopLeft. The counting only runs while
			// Config.Step is stepInGame.
			if(radarAlert == true && Config.Step  == Config.stepInGame){
				// Example: facing away for more than 2 s sets activeAlert, after which the counter
				// stops growing; turning back drains it 1.5 times faster, so 2.1 s of build-up
				// clears in 1.4 s. An angle of exactly 90 changes nothing.
				if(Mathf.Abs(myParam2Point.angleXZ) > 90 && activeAlert == false){
					beginCountAlert += Time.deltaTime;
					if(beginCountAlert > 2){
						activeAlert = true;
					}
				}else if(Mathf.Abs(myParam2Point.angleXZ) < 90 && beginCountAlert > 0){
					beginCountAlert -= Time.deltaTime * 1.5f;
					if(beginCountAlert <= 0)
						activeAlert = false;
					
				}
				// Called every frame of the check so the warning label always matches activeAlert.
				ecrireLimit(activeAlert,"!! Wrong Way !!");

			}
			
		}
	}
	
	/// <summary>
	/// Labels are drawn in priority order: pause, then intro, then end results, where each early
	/// return hides everything after it; the status label and counters come last and need showGUI.
	/// </summary>
	void OnGUI (){	
		GUI.skin = Config.guiskin;
		GUI.depth = 1;
		
		
		if(isPause == true){
			string pauseText = "Pause";
			// Outside a mission the pause text stays plain; during one it includes the mission
			// number.
			if(Config.MissionStep != Config.mstepNone){
				pauseText = "Pause : Mission " + Config.nbMission.ToString();
			}
			if (initPause == false){
				initPause=true;
				
					
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(22*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right  = Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = Color.white ;
				Vector2 size = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize( new GUIContent(pauseText) );
				float w = size.x  + Mathf.RoundToInt(10*Config.WidthRatio);
				float h = size.y + 4 * Config.WidthRatio ;
				// Right-aligned: with a measured text width of 80 and WidthRatio 1, w is 90 and x
				// is Screen.width minus 90.
				labelRectPause.x= Screen.width-w;	
				labelRectPause.y= 12*Config.HeightRatio;	
				labelRectPause.width= w ;
				labelRectPause.height= h ;
			}
			GUI.Label( labelRectPause , pauseText  , "GameLabelTopLeft" ) ;
			return;
		}
		else if ( labelIntro == true &&  deltaIntro >0){
			if (initLabelIntro == false){
				initLabelIntro=true;
				
					
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(22*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right  = Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = Color.white ;
				Vector2 size = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize( new GUIContent(msgIntro) );
				float w = size.x  + Mathf.RoundToInt(10*Config.WidthRatio);
				float h = size.y + 4 * Config.WidthRatio ;
				labelRectIntro.x= Screen.width-w;	
				labelRectIntro.y= 12*Config.HeightRatio;	
				labelRectIntro.width= w ;
				labelRectIntro.height= h ;
			}
			GUI.Label( labelRectIntro , msgIntro  , "GameLabelTopLeft" ) ;
			return;
		}else{
	
			if ( labelMission == true){
				if (initLabelMission == false){
					initLabelMission=true;
					
						
					GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(30*Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelTopLeft").padding.right  = Mathf.RoundToInt(10*Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = colorMission ;
					Vector2 size = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize( new GUIContent(msgMission) );
					float w = size.x  + Mathf.RoundToInt(10*Config.WidthRatio);
					float h = size.y + 4 * Config.WidthRatio ;
					// Set in from the right by 5% of the screen: with a 1000-wide screen and w
					// 200, x is 750.
					labelRectMission.x= Screen.width-w - Screen.width * 0.05f;	
					labelRectMission.y= 12*Config.HeightRatio;	
					labelRectMission.width= w ;
					labelRectMission.height= h ;
				}
				GUI.Label( labelRectMission , msgMission  , "GameLabelTopLeft" ) ;
				
				
			}
			
			if ( labelXP == true){
				// Rebuilt every frame; it stays empty when no mission has been started, and then
				// nothing is drawn.
				msgXP=string.Empty;
				if(ManageMission.lastStartedMission != null)
				{
					if(hasFailedExplication)
						msgXP ="+"+XPManager.getFormattedXPStringForValue(0);
					else
						msgXP="+"+XPManager.getFormattedXPStringForLevel(ManageMission.lastStartedMission.ID);
				}
				if (initLabelXP == false){
					initLabelXP=false;
						
					// Measured with two extra dots to widen the box slightly, using whatever font
					// size the shared style last received.
					Vector2 size = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize( new GUIContent(msgXP+"..") );
					float w = size.x  + Mathf.RoundToInt(10*Config.WidthRatio);
					float h = size.y + 4 * Config.WidthRatio ;
					labelRectXP.x= Screen.width-w - Screen.width * 0.05f;	
					labelRectXP.y= 64*Config.HeightRatio;	
					labelRectXP.width= w ;
					labelRectXP.height= h ;
				}
				if(msgXP !=string.Empty)
				{
					GUI.Label( labelRectXP , msgXP  , "GameLabelTopLeft" ) ;
				}
			}
			if ( labelXPTotal == true){
				msgXPTotal=string.Empty;
				if(ManageMission.lastStartedMission != null)
				{
					int toAdd = 0 ;
					// Example: totalXP 1200 plus a mission worth 300 after scaling shows a total
					// of 1500; a failed mission adds nothing.
					if(ManageMission.lastStartedMission != null && !hasFailedExplication)
					{
						toAdd = ManageMission.lastStartedMission.getScaledXP();
					}
					msgXPTotal="Total: "+XPManager.getFormattedXPStringForValue(Config.totalXP + toAdd);
				}
				if (initLabelXPTotal == false){
					initLabelXPTotal=false;
						
					Vector2 size = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msgXPTotal+".."));
					float w = size.x  + Mathf.RoundToInt(10*Config.WidthRatio);
					float h = size.y + 4 * Config.WidthRatio ;
					labelRectXPTotal.x= Screen.width-w - Screen.width * 0.05f;	
					labelRectXPTotal.y= 116*Config.HeightRatio;	
					labelRectXPTotal.width= w ;
					labelRectXPTotal.height= h ;
				}
				if(msgXPTotal!=string.Empty)
				{
					GUI.Label( labelRectXPTotal , msgXPTotal  , "GameLabelTopLeft" ) ;
				}
				// Ends OnGUI, so while the totals are shown the wrong-way warning, status label
				// and counters are not drawn.
				return;
			}
			
			if(labelLimit == true){
				GUI.skin.GetStyle("GameLabelLimit").fontSize= Mathf.RoundToInt(32*Config.WidthRatio);
				// Full-width band placed 15% down the screen.
				GUI.Label( new Rect(0,Screen.height * .15f,Screen.width,50*Config.WidthRatio) , msgLimit  , "GameLabelLimit" ) ;
			}
					
		
	
		}
	
	
		if(Config.showGUI == true ){ 
			
			if ( labelTopLeft == true){
				if (initLabelTopLeft == false){
					initLabelTopLeft=true;
					
					GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(19*Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelTopLeft").padding.right  = Mathf.RoundToInt(10*Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = colorTopLeft ;
					Vector2 size = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize( new GUIContent(msgTopLeft) );
					float w = size.x  + Mathf.RoundToInt(10*Config.WidthRatio);
					float h = size.y + 4 * Config.WidthRatio ;
					labelRectTopLeft.x= Screen.width-w;	
					labelRectTopLeft.y= 12*Config.HeightRatio;	
					labelRectTopLeft.width= w ;
					labelRectTopLeft.height= h ;
					if(hasRadar){
						// Puts the arrow just left of the label, overlapping 10% of the arrow's
						// width.
						radarRectTopLeft.x = labelRectTopLeft.x-radarRectTopLeft.width * 0.9f;
					}
					
				}
				GUI.Label( labelRectTopLeft , msgTopLeft  , "GameLabelTopLeft" ) ;
				
				if(hasRadar && radarTarget != null){
					// The matrix is saved and restored so the rotation affects only the arrow, not
					// later GUI calls.
					Matrix4x4 backupMatrix = GUI.matrix;
					GUIUtility.RotateAroundPivot(myParam2Point.angleXZ,new Vector2(radarRectTopLeft.x + radarCenter.x ,radarRectTopLeft.y + radarCenter.y));
					GUI.DrawTexture (radarRectTopLeft, RadarTexture);
					GUI.matrix = backupMatrix;
				}
			}
			
			// The per-mission counters are drawn only when MissionStep is mstepInGame.
			if(Config.MissionStep != Config.mstepInGame)
				return;
			
			// Style setup for the counter labels runs once; nothing in this class clears
			// initLabelLeft again.
			if (initLabelLeft == false){
				initLabelLeft = true;
				GUI.skin.GetStyle("GameLabelLeft").fontSize = Mathf.RoundToInt(15*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft").padding.right  = Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft").normal.textColor = Color.white ;
				GUI.skin.GetStyle("GameLabelLeft2").fontSize = Mathf.RoundToInt(13*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft2").padding.right  = Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft2").normal.textColor = Color.white ;
			}
			// A mission type that leaves msg empty draws no counters; colours default to white.
			string msg = string.Empty; 
			string msg2 = string.Empty; 
			Color couleur1 = Color.white; 
			Color couleur2 = Color.white; 
			switch(Config.currentMISSION.Type){
				case Config.typeRadarBoxes :	
					// Three saved boxes give the doubled red, four give green, any other count
					// plain red.
					if(Config.currentScore == 3 ) 
						couleur1=colorRouge*2;
					else if(Config.currentScore == 4 )
						couleur1=Color.green;
					else
						couleur1=colorRouge;
						
					msg = "Boxes Saved: " +Config.currentScore;
				break;
				
				case Config.typeCarryThings :	
					// This writes Config.winNbStar while drawing, so the star count is only
					// updated when OnGUI runs during mstepInGame with showGUI on.
					if(Config.currentScore >= Config.currentMISSION.opt3 ) {
						Config.winNbStar = 3;
					}else if(Config.currentScore >= Config.currentMISSION.opt2 ){
						couleur1=colorRouge*2;
						Config.winNbStar = 2;
					}else{
						couleur1=colorRouge;	
						Config.winNbStar = 1;
					}
					msg = "Cargo: " +Config.currentScore;
				break;
				
				case Config.typeCones :
					// When opt1 is 0, a higher score is worse: reaching opt2 gives 1 star and
					// reaching opt3 gives 2 stars. When opt1 is 1, a lower score is worse: below
					// opt2 gives 1 star, below opt3 gives 2 stars, and otherwise 3 stars.
					if(Config.currentMISSION.opt1 == 0){ 
						// Example with opt2 10 and opt3 5: a score of 7 gives 2 stars, 3 gives 3
						// stars and 12 gives 1 star.
						if( Config.currentScore >= Config.currentMISSION.opt2 ) {
							couleur1=colorRouge;
							Config.winNbStar = 1;
						}else if(Config.currentScore >= Config.currentMISSION.opt3 ){
							couleur1=colorRouge*2;
							Config.winNbStar = 2;
						}else{
							Config.winNbStar = 3;
						}
						msg = "Cones: " +Config.currentScore;
					}
					if(Config.currentMISSION.opt1 == 1){ 
						Config.winNbStar = 3;
						if( Config.currentScore < Config.currentMISSION.opt2 ) {
							couleur1=colorRouge;
							Config.winNbStar = 1;
						}else if(Config.currentScore < Config.currentMISSION.opt3 ){
							couleur1=colorRouge*2;
							Config.winNbStar = 2;
						}
						
						msg = "Cones: " +Config.currentScore;
					}
				break;
				
				case Config.typeCheckpoint:
					// opt2 equal to 1 takes precedence and shows the box count against the opt3
					// target; otherwise opt1 chooses which contact, cone, grass or border, is
					// reported next to the time.
					if(Config.currentMISSION.opt2 == 1){
						msg = "Boxes : "+CheckMain.boxCount ;
						if(CheckMain.boxCount >= Config.currentMISSION.opt3) {
							couleur1=Color.green;
	
						}else {
							couleur1=colorRouge;
						}	
						
						if(Config.currentScore != 0){
							couleur2 = colorRouge;
							msg2 = "Touched Grass : YES";
						}else{
							msg2 = "Touched Grass : NO";
						}
						
					
					}else if(Config.currentMISSION.opt1 == 0){
						if(Config.currentScore != 0){
							couleur2 = colorRouge;
							msg2 = "Touched Cone : YES";
						}else{
							msg2 = "Touched Cone : NO";
						}
							
						msg = "Time : "+Config.levelTime + " sec";
					}else if(Config.currentMISSION.opt1 == 1){
						if(Config.currentScore != 0){
							couleur2 = colorRouge;
							msg2 = "Touched Grass : YES";
						}else{
							msg2 = "Touched Grass : NO";
						}
							
						msg = "Time : "+Config.levelTime + " sec";
					}else if(Config.currentMISSION.opt1 == 2){
						if(Config.currentScore != 0){
							couleur2 = colorRouge;
							msg2 = "Touched Border : YES";
						}else{
							msg2 = "Touched Border : NO";
						}
							
						msg = "Time : "+Config.levelTime + " sec";
					}
				break;
				
				case Config.typeParking:
					msg = "Stars collected: " + Config.currentScore + " / 2";
				break;
				
				case Config.typeRadar:
					msg = "Stars collected: " + Config.currentScore + " / 2";
					msg2 = "Arrest progression : "+Config.currentScore2+"%";
				break;
				
				case Config.typeParcours:
					msg = "Stars collected: "+ Config.currentScore + " / 2";
				break;
				
				case Config.typeNoEscape:
					msg = "Gangsters Crashed: " + Config.currentScore.ToString() + " / 3";
				break;
				
				case Config.typeRace:
					// currentScore2 is floored before Utils.NbToPos formats it as a position.
					msg = "Position : "+ Utils.NbToPos(Mathf.FloorToInt(Config.currentScore2));
				break;
				
				case Config.typeDodge:
					msg = "Cars Hit : "+ Config.currentScore.ToString() + "";
				break;
				
				case Config.typeFindPackages:
					msg = "Found: "+Config.currentScore;
					msg2 = "Time: "+Config.levelTime;	
				break;
				
				case Config.typeBirds :
					// The distance line appears only once the value is positive, with one decimal.
					if(Config.currentScore2 >0){
						msg2 = "Distance : " + Config.currentScore2.ToString("F1") ;
					}
					if(Config.currentMISSION.opt1 == 1){
						msg = "Dogs hurt : "+Config.currentScore;
					}else{
						msg = "Sheep hurt : "+Config.currentScore;
					}
				break;
				
				case Config.typeDemolitionCount :
					msg = "Exploded things : "+Config.currentScore+" / "+Config.currentMISSION.opt1;
				break;
				case Config.typePedestrian :
					msg = "Time Left : " + Config.levelTime + " sec";
					msg2 = "Animals down : "+Config.currentScore;
				break;
				case Config.typeRescue:
					msg = "Time Left : " + Config.levelTime + " sec" ;
					msg2 = "Car Accident : "+Config.currentScore+" m";
				break ;
				
				case Config.typeFollowMe:
					
					// In this variant the colour goes from the doubled red at or below opt2, to
					// plain red at or below opt1, to green above both.
					if(Config.currentMISSION != null && Config.currentMISSION.opt3 == 3){
						couleur1=Color.green;
						if(Config.currentScore <= Config.currentMISSION.opt2) {
							couleur1= colorRouge * 2;
						}else if(Config.currentScore <= Config.currentMISSION.opt1) {
							couleur1= colorRouge * 1;
						}
						msg = "Cargo: " +Config.currentScore;
						msg2 = "Don't hit the truck!";
					}
				
					else if(isFin == false && Config.currentScore !=-1){
					   	// levelTime is parsed as a number so it can be compared against the same
					   	// opt1 and opt2 thresholds as the score.
					   	float time = float.Parse(Config.levelTime);
					   	// Example with opt1 50 and opt2 80: a value of 60 turns orange and 85
					   	// turns red. A currentScore of -1 leads to the dashed placeholder lines.
					   	if(Config.currentScore >= Config.currentMISSION.opt2)
					   	{
							couleur1= new Color(0.9f,0.18f,0.18f);
					   	}else if(Config.currentScore >= Config.currentMISSION.opt1) {
							couleur1= new Color(0.9f,0.46f,0.17f);
					   	}
					   	if(time >= Config.currentMISSION.opt2){
							couleur2= new Color(0.9f,0.18f,0.18f);
					   	}else if( time >= Config.currentMISSION.opt1){
							couleur2= new Color(0.9f,0.46f,0.17f);
					   	}
					   	
						msg = "Max Distance : "+Config.currentScore.ToString("F1")+" m";
						msg2 = "Distance : "+Config.levelTime+" m";
					}else if(isFin == true){
						couleur1= new Color(1f,1f,1f);
						
						msg = "Max Distance : "+Config.levelTime+" m";
					}
					else{
						
						msg = "Distance : -- m";
						msg2 = "Max Distance : -- m";
					}
				break;
			}
			
			
			if(msg.Length > 0){
				Vector2 size;
				// With two lines the box uses the larger measured width and that line's height, so
				// both lines share one width.
				if(msg2.Length > 0){
					Vector2 size1 = GUI.skin.GetStyle("GameLabelLeft").CalcSize( new GUIContent(msg) );
					Vector2 size2 = GUI.skin.GetStyle("GameLabelLeft2").CalcSize( new GUIContent(msg2) );
					if(size1.x < size2.x)
						size = size2;
					else
						size = size1;
				}else{
					size = GUI.skin.GetStyle("GameLabelLeft").CalcSize( new GUIContent(msg) );
				}
				
				
				float w = size.x  + Mathf.RoundToInt(10*Config.WidthRatio);
				float h = size.y + 6 * Config.WidthRatio ;

				labelRectLeft.x= Screen.width-w;	
				// Placed below the status label via its rectangle, which is zero-sized until that
				// label has been laid out; with a label at y 12 and height 30 and ratios of 1, the
				// counter starts at y 48.
				labelRectLeft.y= 6 * Config.HeightRatio + labelRectTopLeft.y + labelRectTopLeft.height;	
				labelRectLeft.width= w ;
				labelRectLeft.height= h ;
				GUI.color = couleur1;
				GUI.Label( labelRectLeft , msg  , "GameLabelLeft" ) ;

				if(msg2.Length > 0){
					// The second line moves down by the first line's height plus one scaled unit,
					// keeping the same x and width.
					labelRectLeft.y += labelRectLeft.height + 1 * Config.WidthRatio;
					GUI.color = couleur2;
					GUI.Label( labelRectLeft , msg2  , "GameLabelLeft2" ) ;
				}
			}
		}
	}	
	
	/// <summary>
	/// time is the number of seconds the intro stays up; the status and mission labels are
	/// remeasured because the intro rewrites the shared style.
	/// </summary>
	public void ecrireIntro(string msg,float time){
		deltaIntro = time;
		labelIntro = true ;
		initLabelIntro = false ;
		initLabelTopLeft = false ;
		initLabelMission = false ;
		msgIntro = msg;
	}
	
	/// <summary>
	/// Sets the text and visibility of the warning band; Update drives it during races and Clear
	/// hides it.
	/// </summary>
	public void ecrireLimit( bool write , string msg)
	{
		msgLimit          = msg;
		labelLimit = write ;
	}
	
	/// <summary>
	/// color 0 gives white, any other value red. This also turns on the XP and total lines, whose
	/// drawing ends OnGUI early.
	/// </summary>
	public void ecrireMission(string msg,int color ){
		if(color==0)
			colorMission = Color.white;
		else
			colorMission = colorRouge;
			
		labelMission = true ;
		initLabelMission = false ;
		labelXP = true ;
		initLabelXP = false ;
		labelXPTotal = true ;
		initLabelXPTotal = false ;
		
		msgMission = msg;
		if(hasFailedExplication)
		{
			msgMission = failedExplication;
		}
	}
}
