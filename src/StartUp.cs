/*
 * Bootstraps the game whenever a scene loads. On the first Awake only, it classifies the screen
 * size, derives GUI scaling ratios, sets up missions and copies saved settings from PlayerPrefs
 * into Config, then marks Config.isInitialized. Every Awake then makes sure the helper prefabs
 * exist, creating each from Resources under its own name. When initCAR is set, it also spawns the
 * saved car model at its last saved position.
 */
using UnityEngine;



public class StartUp : MonoBehaviour {


	//ajouter pour 4.0
	public bool initCAR = false;

	
	void Awake () {
		
		// The block runs until isInitialized is set at its end, so later scenes skip it.
		if (!Config.isInitialized) {

			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			QualitySettings.SetQualityLevel (1, true);			
			Application.targetFrameRate = 60;
			
			
			// width is the longer side and height the shorter, so the checks below give the same
			// result in either orientation.
			int width = Mathf.Max (Screen.width, Screen.height);
			int height = Mathf.Min(Screen.width,Screen.height);

			
			if (Application.platform == RuntimePlatform.WindowsEditor){
				Config.screenDPI = 149f;
			} else {
				Config.screenDPI = Screen.dpi;
			}


			// Example: 1920 px at 320 DPI is 6 inches, giving Tablette; at 400 DPI it is 4.8
			// inches, giving MiniTablette. Widths under 700 give Mini. Widths of 700 to 1279, or a
			// zero DPI, set no flag.
			if(width >= 1280 && Config.screenDPI!=0){
				
			
				
				float inches = width/Config.screenDPI;
				
			
				if(inches > 5.5f){
					Config.Tablette = true;
				} else 
				if(inches >= 4f){
					Config.MiniTablette = true;	
				}
			}
			else 
			if(width < 700){
				Config.Mini = true;
			}

			
			if (Config.DEBUG ) {
				Utils.Log("Mini : " + Config.Mini + " - " +
				          "Tablette : " + Config.Tablette + " - " +
				          "MiniTablette : " + Config.MiniTablette + " - " +
				          "DPI : " + Screen.dpi + "(" + Screen.width + ")");
			}
			// init ratio for different screen settings
			float ratio = (float)width/height;
			// WidthRealRatio uses FictifWidth before the aspect adjustment below changes it.
			Config.WidthRealRatio 	= width/Config.FictifWidth;

			// Aspect ratios above 1.82 widen the virtual width; all others grow the virtual
			// height. Either way, the virtual screen takes on the device's aspect ratio.
			if(ratio > 1.82f){
				Config.FictifWidth = Config.FictifHeight * width/height;
			}
			else {
				Config.FictifHeight = Config.FictifWidth * height/width;	
			}

			Config.WidthRatio 		= width/Config.FictifWidth;
			Config.HeightRatio 		= height/Config.FictifHeight;
			Config.HeightRealRatio 	= height/480f;
			

			InitMissions.setAllMissions();
			
			
			Config.STARS = PlayerPrefs.GetInt ("stars", 0);
			Config.CAR = PlayerPrefs.GetInt ("car", 1);
			
			float r = PlayerPrefs.GetFloat ("color-r",0.4862745f); //(1f/255)*124
			float g = PlayerPrefs.GetFloat ("color-g",0f);
			float b = PlayerPrefs.GetFloat ("color-b",0f);
			Config.COLORCAR = new Color (r, g, b);
			
			Config.MaxSpeed = PlayerPrefs.GetFloat("maxspeed",0);
			Config.DistanceKM = PlayerPrefs.GetFloat("distancekm",0);
			
			// These integer flags treat 0 as off and any other value as on. nosda is the
			// exception: it is on only when it equals exactly 1.
			int lfps = PlayerPrefs.GetInt("lowfps",0);
			if(lfps == 0){
				Config.LOW_FPS = false;
			}else
			{
				Config.LOW_FPS = true;
			}
			
			int lefthand = PlayerPrefs.GetInt("lefthand",0);
			if(lefthand == 0){
				Config.leftHand = false;
			}else
			{
				Config.leftHand = true;
			}			
			
			
			int nosda = PlayerPrefs.GetInt("nosda",0);
			if(nosda == 1){
				Config.NOADS = true;
			}else
			{
				Config.NOADS = false;
			}
			
			Config.PadMode = PlayerPrefs.GetInt("pad",1);
			
			Config.Quality = PlayerPrefs.GetInt("quality",1);
			
			int muteall = PlayerPrefs.GetInt("muteall",0);
			if(muteall == 0){
				Config.muteAll = false;
				// Muting everything also pauses the AudioListener straight away, not just the
				// stored flag.
				AudioListener.pause = false;
			}else
			{
				Config.muteAll = true;
				AudioListener.pause = true;
			}
			
			int mutemusic = PlayerPrefs.GetInt("mutemusic",0);
			if(mutemusic == 0){
				Config.muteMusic = false;
			}else
			{
				Config.muteMusic = true;
			}
			
			int forcelowfps = PlayerPrefs.GetInt("forcelowfps",0);
			if(forcelowfps==0){
				Config.forceLOWFPS=false;
			}else
			{
				Config.forceLOWFPS=true;
			}
			
			Config.guiskin=Resources.Load("MainGui") as GUISkin;
			Config.isInitialized=true;
		}
		
		
		if (Config.DEBUG) Debug.Log("LOW FPS : " + Config.LOW_FPS);
				
		// Helpers are looked up by name. Renaming each new instance to that name lets later scenes
		// find it and skip creating a duplicate.
		if(!GameObject.Find("ClicButton")){
			GameObject NewObj;
			NewObj=Instantiate(Resources.Load("ClicButton")) as GameObject;
			NewObj.name="ClicButton";
		}
		
		if(!GameObject.Find("IASController"))
		{
			GameObject NewObj;
			NewObj=Instantiate(Resources.Load("IASController")) as GameObject;
			NewObj.name="IASController";
		}
		
		if(!GameObject.Find("GoogleAnalytics") )
		{
			GameObject NewObj;
			NewObj=Instantiate(Resources.Load("GoogleAnalytics")) as GameObject;
			NewObj.name="GoogleAnalytics";
		}

		if(!GameObject.Find("Admob") ){
			GameObject admobObj;
			admobObj=Instantiate(Resources.Load("Admob")) as GameObject;
			admobObj.name="Admob";
			
			// Only a freshly created Admob instance starts loading an interstitial.
			AdmobController adInstance = (AdmobController) admobObj.GetComponent(typeof(AdmobController));
			adInstance.loadInterstitial();
		}



		//prendre pour 4.0 dans StartUp
		if(initCAR)
		{
			
			
			
			// A scene with initCAR set must contain SpawnStart_Main. Its position is used only
			// when no position was saved, and the car spawns 1 unit above either position.
			Vector3 defaultPos=GameObject.Find("SpawnStart_Main").transform.position;
			Vector3 SpawnPosition = new Vector3(
				PlayerPrefs.GetFloat ("lastposX", defaultPos.x),
				PlayerPrefs.GetFloat ("lastposY", defaultPos.y)+1,
				PlayerPrefs.GetFloat ("lastposZ", defaultPos.z)
			);
			
			GameObject NewObjPlayer;
			// The prefab path comes from Config.CAR, so the default of 1 loads "car/Car1". Naming
			// it "Player" lets lookups by that name, such as ManageObjectDetail and RadarFlash,
			// find it.
			NewObjPlayer = Instantiate (Resources.Load( "car/Car"+ Config.CAR), SpawnPosition, Quaternion.identity) as GameObject;
			NewObjPlayer.name = "Player";
		}
	}
}
