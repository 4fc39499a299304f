/*
 * Drives the main menu scene. SelectUi switches panels by name and records the name in StepDraw,
 * which Escape handling and OnApplicationFocus read. Play starts an async load of FreeFlight with
 * scene activation held back. Update animates the loading label and then swaps in the Go button,
 * whose handler releases activation. Start fills in the stats, may show an interstitial and
 * decides whether the quit panel offers rating.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu46 : MonoBehaviour {

	public GameObject uiMenu;
	public GameObject uiOption;
	public GameObject uiAbout;
	public GameObject uiPub;
	public GameObject uiPubIas;
	public GameObject uiPubQuit;
	public GameObject uiPubQuitYN;
	public GameObject uiPubQuitYNR;
	public GameObject uiLoading;
	public GameObject uiAds;

	public Image background;
	public Sprite background1;
	public Sprite background2;
	
	public Toggle optSound;
	public Toggle optLefthand;

	public Text Loading;

	public Text KMtext;
	public Text Speedtext;
	public Text Startext;
	public Text StarNbLabel;

	public GameObject BtGo;
	public GameObject BtLoading;

	private float AdSizeI6 = 0;

	public GameObject IASi6;

	private AudioSource audioClic;

	private string StepDraw;
	private int StepLoading;

	private float countWait2Sec = 0f;
	private int StepLoadingLabel = 0;
	private float countLoadingLabel = 0f;

	private GameObject myCar;

	private AdmobController admobController;
	private bool showAdmobNow = false;

	private bool showRate = false;

	private bool HaveToRefreshAdsBackscreen = false;

	/// <summary>
	/// Static so both onClickPlay and onClickPlayAbort can release activation of the pending load
	/// and then clear it.
	/// </summary>
	public static AsyncOperation loadingLevel = null;

	// AWAKE
	void Awake(){

		showAdmobNow = false;

		StepLoading = 0;

		KMtext.text = "Total Distance : "+Config.DistanceKM.ToString("F1")+" km";
		Speedtext.text = "Max Speed : "+(Config.MaxSpeed * Config.SpeedAdjust).ToString("F0")+" km/h";
		Startext.text = "Bonus stars found : "+PlayerPrefs.GetInt("findstars",0)+" / 10";
		StarNbLabel.text = ": "+Config.STARS.ToString();
		optLefthand.isOn = Config.leftHand;
		// The sound toggle is on when muted, matching onClickOptionSound, which writes isOn back
		// to muteAll.
		optSound.isOn = Config.muteAll;
	}

	/// <summary>
	/// When set, the menu goes straight to loading, either right away or after the interstitial's
	/// Ads panel closes. It is cleared on use.
	/// </summary>
	public static bool autoEnterGame = false;

	// START
	void Start () {	

		myCar = GameObject.Find("Player");

		GUITexture IasTexture = (GUITexture)IASi6.GetComponent(typeof(GUITexture));
		// The size is 175 scaled by Config.WidthRatio, with height 1.6 times the width; a ratio of
		// 2 gives a 350 by 560 inset.
		AdSizeI6 = 175f * Config.WidthRatio;
		IasTexture.pixelInset = new Rect(0f,0f,AdSizeI6,AdSizeI6 * 1.6f);

		if(Config.muteAll == false){
			AudioListener.pause = false;
		}

		audioClic = GameObject.Find("ClicButton").audio;

		// Config.StatOnce keeps SendStat to a single call for as long as it stays true.
		if(Config.StatOnce == false){
			Config.StatOnce = true;
			SendStat();
		}

		SelectUi("Menu");

		admobController = null;
		if(GameObject.Find("Admob") != null){
			admobController = (AdmobController)GameObject.Find("Admob").GetComponent(typeof(AdmobController));

			if(Config.NOADS == false){
				LoadAndDisplayInt(false);
			}
		}
		
		setRateAndTabStar();

	}

	/// <summary>
	/// Any focus event while the Ads panel is up cancels its 1.5-second timer and leaves that panel
	/// at once.
	/// </summary>
	void OnApplicationFocus() {
		
		if(StepDraw == "Ads"){
			CancelInvoke();
			SelectUiMenu();
		}
	}

	void OnEnable(){
		// Music resumes from the position saved in Config.AudioTime when the menu was last left,
		// unless music is muted.
		audio.time = Config.AudioTime;
		
		if(!audio.isPlaying && !Config.muteMusic){
			audio.Play();
		}
	}

	void OnApplicationPause(bool isPause){
		// On resume the listener is paused again if everything is muted; ads pause and resume
		// along with the app.
		if(isPause == false && Config.muteAll == true){
			AudioListener.pause = true;
		}

		if(isPause && admobController != null){
			admobController.pauseAd();
		}
		
		if(!isPause && admobController != null){
			admobController.resumeAd();
		}
	}

	public void onClickFB(){
		GoogleAnalytics.Instance.LogEvent("Facebook", "Facebook button", string.Empty, 0);
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}

	private void SelectUiMenu(){

		if(autoEnterGame == true){
			autoEnterGame = false;
			onClickLoading();
		}else{
			SelectUi("Menu");
		}
	}

	/// <summary>
	/// Hides every panel, the IAS object and the player car, then shows only what the named screen
	/// needs. An unknown name leaves everything hidden but still becomes StepDraw.
	/// </summary>
	private void SelectUi(string ui){
		uiMenu.SetActive(false);
		uiOption.SetActive(false); 
		uiAbout.SetActive(false);
		uiPub.SetActive(false);
		uiLoading.SetActive(false);
		uiAds.SetActive(false);

		IASi6.SetActive(false);
		
		myCar.SetActive(false);

		if(ui == "Menu"){

			// Only Pub and Quit set this flag, so banners are refreshed only when coming back from
			// those screens.
			if(HaveToRefreshAdsBackscreen){
				IAS_Manager.RefreshBanners(0, 1, false, null);
			}
			HaveToRefreshAdsBackscreen = false;

			uiMenu.SetActive(true);
			IASi6.SetActive(true);
			myCar.SetActive(true);
			
			background.sprite = background1;

		}else if(ui == "About"){
			uiAbout.SetActive(true);
			background.sprite = background2;
		}else if(ui == "Option"){
			uiOption.SetActive(true);
			background.sprite = background2;
		}else if(ui == "Ads"){
			uiAds.SetActive(true);
			background.sprite = background1;
			// The Ads panel is shown for at most 1.5 seconds before SelectUiMenu replaces it.
			Invoke("SelectUiMenu", 1.5f);
		}else if(ui == "Pub"){
			HaveToRefreshAdsBackscreen = true;
			uiPub.SetActive(true);
			uiPubIas.SetActive(true);
			uiPubQuit.SetActive(false);
			background.sprite = background2;
		}else if(ui == "Quit"){
			HaveToRefreshAdsBackscreen = true;
			uiPub.SetActive(true);
			uiPubIas.SetActive(false);
			uiPubQuit.SetActive(true);

			// With showRate set, the quit panel uses its variant that has a rate button.
			if(showRate == true){
				uiPubQuitYN.SetActive(false);
				uiPubQuitYNR.SetActive(true);
			}else{
				uiPubQuitYN.SetActive(true);
				uiPubQuitYNR.SetActive(false);
			}
			background.sprite = background2;
		}else if(ui == "Loading"){
			uiLoading.SetActive(true);
			background.sprite = background2;
		}else if(ui == "None"){
			background.sprite = background1;
		}

		StepDraw = ui;

	}

	/// <summary>
	/// Adds up the stars stored for each mission. showRate turns on only if the player has never
	/// rated and has more than 6 stars; 7 stars with already_rate 0 qualifies.
	/// </summary>
	private void setRateAndTabStar(){

		int nbTotalStar = 0;


		for (int cont = 0; cont < Config.AllMissions.Count; cont++) {
			int missionStars = PlayerPrefs.GetInt("mission_" + Config.AllMissions[cont].Id.ToString(), 0);
			nbTotalStar +=missionStars;
		}
		
		showRate = false;
		int alreadyRate = PlayerPrefs.GetInt("already_rate", 0);
		
		if(alreadyRate==0 && nbTotalStar>6){ // 1st rate
			showRate = true;
		}
	}

	/// <summary>
	/// Only records the first launch in PlayerPrefs.
	/// </summary>
	private void SendStat(){

		int firstTime = PlayerPrefs.GetInt("firstlaunch",0);
		if(firstTime==0){
			PlayerPrefs.SetInt("firstlaunch", 1);
		}
	}

	public void onClickOption(){
		audioClic.Play();
		SelectUi("Option");
	}

	public void onClickAbout(){
		audioClic.Play();
		SelectUi("About");
	}

	public void onClickPub(){
		audioClic.Play();
		SelectUi("Pub");
	}

	/// <summary>
	/// Removes the saved last position and flags the intro before loading the game.
	/// </summary>
	public void onClickIntro(){
		PlayerPrefs.DeleteKey("lastposX");
		PlayerPrefs.DeleteKey("lastposY");
		PlayerPrefs.DeleteKey("lastposZ");
		PlayerPrefs.Save();
		
		Config.mustShowIntro = true;
		
		onClickLoading();
	}
	
	/// <summary>
	/// Setting StepLoading to 1 makes Update show the banner once and run the timers. The music
	/// position is saved before stopping so OnEnable can resume it. FreeFlight then loads with
	/// activation held until onClickPlay.
	/// </summary>
	public void onClickLoading(){
		audioClic.Play();
		SelectUi("Loading");

		GoogleAnalytics.Instance.LogScreen("FreeFlight");

		showAdmobNow = true;
		
		StepLoading = 1;
		StepLoadingLabel = 0;
		
		countWait2Sec = 0f;
		countLoadingLabel = 0f;
		
		if(audio.isPlaying){
			Config.AudioTime = audio.time;
		}
		audio.Stop();

		BtGo.SetActive(false);
		BtLoading.SetActive(true);

		loadingLevel = Application.LoadLevelAsync("FreeFlight");
		loadingLevel.allowSceneActivation = false;
	}
	
	/// <summary>
	/// Depends on loadingLevel from onClickLoading. The Go button that calls this is shown only
	/// after Update sees the load nearly finished.
	/// </summary>
	public void onClickPlay(){
		loadingLevel.allowSceneActivation = true;
		loadingLevel = null;

		hideAdmob();

		MapGui.mustUpdateMap = true;
	}

	/// <summary>
	/// Releases any pending activation, then loads Menu, so aborting ends on a freshly loaded menu.
	/// </summary>
	public void onClickPlayAbort(){

		if(loadingLevel != null)
			loadingLevel.allowSceneActivation = true;
		loadingLevel = null;

		hideAdmob();
		Application.LoadLevel("Menu");
	}	


	public void onClickGarage(){
		if(audio.isPlaying){
			Config.AudioTime = audio.time;
		}
		audio.Stop();
		SelectUi("None");

		Application.LoadLevel("Garage");
	}

	public void onClickBack(){
		audioClic.Play();
		SelectUi("Menu");
	}

	public void onClickQuitYes(){
		
		Application.Quit();
	}
	
	public void onClickQuitNo(){
		audioClic.Play();
		SelectUi("Menu");
	}
	
	public void onClickQuitRate(){
		audioClic.Play();
		PlayerPrefs.SetInt("already_rate", 1);
		GoogleAnalytics.Instance.LogEvent("Rate", "Rate the game", string.Empty, 0);
		// already_rate stops the rate variant of the quit panel at the next menu start.
		Application.OpenURL("market://details?id=" + Config.BundleID);
	}

	public void onClickOptionSound(){
		// The choice is stored as 1 or 0 under muteall, and AudioListener.pause applies it
		// immediately.
		Config.muteAll = optSound.isOn;

		if(audioClic != null){
			audioClic.Play();
		}

		if(Config.muteAll){
			PlayerPrefs.SetInt("muteall", 1);
			AudioListener.pause = true;
		}else{
			PlayerPrefs.SetInt("muteall", 0);
			AudioListener.pause = false;
		}
	}

	public void onClickOptionLefthand(){
		Config.leftHand = optLefthand.isOn;

		if(audioClic != null){
			audioClic.Play();
		}

		if(Config.leftHand){
			PlayerPrefs.SetInt("lefthand", 1);
		}else{
			PlayerPrefs.SetInt("lefthand", 0);
		}
	}



	void Update(){

		// From Menu or Ads, Escape cancels the ad timer and opens the quit panel. During loading
		// it aborts, and from any other panel it returns to the menu.
		if(Input.GetKeyDown(KeyCode.Escape)) {

			if(StepDraw == "Menu" || StepDraw == "Ads"){
				audioClic.Play();
				CancelInvoke("SelectUiMenu");
				SelectUi("Quit");
			}else if(StepLoading != 0){
				// back from loading...

				hideAdmob();
				onClickPlayAbort();

			}else{
				audioClic.Play();
				SelectUi("Menu");
			}
			
		}

		if(StepLoading == 1){

			if(showAdmobNow){
				showAdmob();
				showAdmobNow = false;
			}

			countWait2Sec+=Time.deltaTime;
			
			countLoadingLabel+=Time.deltaTime;
			
			// Every 0.2 seconds the label steps through 0, 1, 2, 3, 2 and 1 dots, so one sweep
			// takes 1.2 seconds.
			if(countLoadingLabel > 0.2f){
				countLoadingLabel = 0f;
				
				if(StepLoadingLabel == 0){
					Loading.text = "LOADING";
				}else if(StepLoadingLabel == 1){
					Loading.text = "LOADING.";
				}else if(StepLoadingLabel == 2){
					Loading.text = "LOADING..";
				}else if(StepLoadingLabel == 3){
					Loading.text = "LOADING...";
				}else if(StepLoadingLabel == 4){
					Loading.text = "LOADING..";
				}else if(StepLoadingLabel == 5){
					Loading.text = "LOADING.";
				}
				
				StepLoadingLabel++;
				if(StepLoadingLabel > 5){StepLoadingLabel = 0;}
			}
			
			// The Go button waits at least 3.8 seconds for the ad unless ads are off or this is
			// the macOS editor, and always waits for progress above 0.8. With activation held
			// back, Unity stops progress at 0.9, so 0.8 means loading is essentially done.
			if(countWait2Sec > 3.8f || Config.NOADS || Application.platform == RuntimePlatform.OSXEditor){
				if(loadingLevel != null && loadingLevel.progress > 0.8f){
					StepLoading = 2;
					BtGo.SetActive(true);
					BtLoading.SetActive(false);

					countWait2Sec = 0f;
				}
			}
		}
	}

	private void hideAdmob(){
		if(admobController != null){
			admobController.hideAd();
		}
	}

	private void showAdmob(){
		// The banner is shown only while the controller reports that it is not in its mini state.
		if(admobController != null && admobController.isAdMini() == false){
			admobController.showAd();
		}
	}
	
	/// <summary>
	/// Shows a loaded interstitial when forced or when Config.nbMissionMenu modulo Config.PubHz is
	/// 1; with PubHz 3 that is counts 1, 4, 7. If a due ad isn't loaded, it only requests one and
	/// leaves the counter alone, so the next visit tries again. Unforced visits that are not due
	/// also advance the counter.
	/// </summary>
	private void LoadAndDisplayInt(bool force){

		bool showInt = false;
		
		if(admobController != null){
			if(force || Config.nbMissionMenu % Config.PubHz == 1){
				
				if(admobController.isInterstitielLoaded()){
					Config.nbMissionMenu++;
					SelectUi("Ads");
					
					showInt = true;
					admobController.showInterstitial();
				}else{
					admobController.loadInterstitial();
				}
			}else{
				if(!admobController.isInterstitielLoaded()){
					admobController.loadInterstitial();
				}
				if(!force){
					Config.nbMissionMenu++;
				}
			}
		}
		
		
		// While an interstitial is showing, autoEnterGame stays set so SelectUiMenu can start
		// loading after the Ads panel; otherwise loading starts now.
		if(autoEnterGame == true){
			
			if(showInt){
				// int in progress...
			}else{
				autoEnterGame = false;
				onClickLoading();
			}
			
		}
	}
}
