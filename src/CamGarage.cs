/*
 * Runs the car-selection garage screen: it orbits a camera around the displayed car, switches cars
 * with a scale-swap animation and applies each car's unlock rules. Awake restores saved state and
 * computes the color-picker layout, and Start then shows the selected car through updateCarInfo.
 * updateCarInfo decides whether the car is available, writes Config.CAR and shows lock overlays or
 * the info popup. Update handles input, color picking, the car-swap animation and the unlock
 * countdown, and LateUpdate places the camera from rotateView. Purchases and star unlocks go
 * through retourPurchaseOK, which stores an "iap-" flag so later visits treat the car as bought.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CamGarage : MonoBehaviour
{
	//---------------------------------------------------------------
	
	public List<GameObject> allCars;
	/// <summary>
	/// Zero-based index into allCars and allPoints; Config.CAR holds this value plus one, so Start
	/// subtracts one and every unlock branch adds it back.
	/// </summary>
	public int currentCar = 0;
	public GameObject gameobjectLock;
	public GameObject gameobjectLockTime;
	public GameObject gameobjectLockDate;
	public GameObject gameObjectSoon;
	public GameObject gameObjectMinXP;
	public Iap myIap;
	
	public GUITexture guiColorPick;
	public GUITexture guiColorPickLock;
	public GameObject gameobjectLockColor;
	public Texture2D txtColorPick;
	
	public ProgressBar.ProgressBarBehaviour progressAcc;
	public ProgressBar.ProgressBarBehaviour progressSpeed;
	public ProgressBar.ProgressBarBehaviour progressHand;
	public Text carName;
	public Text txtBuyPrice;
	public Text txtStarU;
	public Text txtStars;
	public Text txtXP;
	public Text txtTimeUnlock;
	public Text txtXPToUnlock;
	
	public List<Image> allPoints;
	public Sprite pointOn;
	public Sprite pointOff;
	
	/// <summary>
	/// 0 means idle, 1 means animating back to a previous car (the outgoing car is currentCar+1),
	/// and 2 means animating forward (the outgoing car is currentCar-1); PreviousCar and NextCar
	/// ignore clicks while it is non-zero.
	/// </summary>
	private int carStep = 0;
	/// <summary>
	/// Grows by Speed per second during a swap; at Speed 10 the swap ends after about 0.15 s, once
	/// the value passes 1.5.
	/// </summary>
	private float carCountScale = 0;
	private float previousX;
	private float previousY;
	private float demiTourOldY;
	private float demiTourOldX;
	private bool leftClick = false;
	private float distance;
	private Transform thisTransform;
	private float Speed = 10f;
	private Vector3 normalCam;
	private Quaternion currentRotation;
	private float DistanceDefault = 5.6f;
	private int AngleDefault = 12;
	private Vector3 backwardUp;
	
	/// <summary>
	/// Lower and upper pitch limits in degrees that RotateView clamps rotateView.x to.
	/// </summary>
	private Vector2 minAngle = new Vector2(-10, 15);
	
	private Vector3 Target = new Vector3(0, 0.5f, 0);
	private Vector3 rotateView = new Vector3(0,45,0);
	private float TOUCH_SCALE_FACTOR = 0.1f;
	/// <summary>
	/// True while the pointer is not dragging the view, which lets LateUpdate keep spinning the
	/// camera in the lastSens direction (1 or -1, taken from the last horizontal drag).
	/// </summary>
	private bool isRetourAngleNormal = true;
	private int lastSens = 1;
	
	private float sizeColorPick;
	private float sizeColorPickBig;
	private float sizeColorPickBigDIV2;
	private float paddingColorPick;
	
	//---------
	//Model F
	double TimeFirstLaunch;
	double TimeNow;
	
	double TimeLeft;
	
	/// <summary>
	/// Set only by the time-locked branch of updateCarInfo; while true, Update counts TimeLeft down
	/// once per second and prints it.
	/// </summary>
	bool CalculUnlockTime = false;
	float tmpCountSec = 0;
	
	/// <summary>
	/// Shows the info popup and hides its button; updateCarInfo calls this when the displayed car
	/// is not available.
	/// </summary>
	public void showInfoText(){
		popupObject.gameObject.SetActive(true);
		buttonObject.gameObject.SetActive(false);
	}
	
	public void hideInfoText(){
		popupObject.gameObject.SetActive(false);
		buttonObject.gameObject.SetActive(true);
	}
	
	//---------
	void Awake(){
		
		audioClic = GameObject.Find("ClicButton").audio;
		
		//Model F
		string TimeSavedLaunched = PlayerPrefs.GetString("secfirstlaunch","0");
		// A stored "0", or no stored value, means the first launch time has not been saved yet, so
		// the current elapsed seconds are recorded once and kept for all later runs.
		TimeFirstLaunch = double.Parse(TimeSavedLaunched);
		if(TimeFirstLaunch==0){
			TimeSpan span = (DateTime.UtcNow - new DateTime(2010, 01, 01));
			TimeFirstLaunch = span.TotalSeconds;
			PlayerPrefs.SetString("secfirstlaunch", TimeFirstLaunch.ToString());
			PlayerPrefs.Save();
		}
		
		//---------
		
		rotateView.y = UnityEngine.Random.Range(0, 360);
		thisTransform = transform;
		distance = DistanceDefault;
		
		// Camera offset direction tilted up by AngleDefault degrees: (0, sin 12°, -1) is about (0,
		// 0.208, -1) before normalizing, so the camera sits behind and slightly above Target.
		backwardUp = new Vector3(0, Mathf.Sin(AngleDefault*Mathf.PI/180), -1);
		backwardUp.Normalize();
		
		normalCam = Target + backwardUp * distance;
		
		// The picker is sized from screen width; the trailing numbers trace a 1080-pixel-wide
		// screen: 108, 270, 135 and 21.6 rounded to 22.
		sizeColorPick = Screen.width * 0.10f; //108
		sizeColorPickBig = sizeColorPick * 2.5f; //270
		sizeColorPickBigDIV2 = sizeColorPickBig/2; //135
		paddingColorPick = sizeColorPick * 0.2f; //22
		
		
		// Anchors the small picker to the top-right corner, inset by the padding on both axes.
		guiColorPick.pixelInset = new Rect(Screen.width - sizeColorPick - paddingColorPick, Screen.height - sizeColorPick - paddingColorPick, sizeColorPick, sizeColorPick);
		
		float lockSize = sizeColorPick * 0.5f;
		// The lock icon is half the picker size and offset by a quarter of it, which centres it;
		// with a 108-pixel picker it is 54 pixels wide and placed 27 pixels in.
		guiColorPickLock.pixelInset = new Rect(guiColorPick.pixelInset.x + lockSize/2, guiColorPick.pixelInset.y + lockSize/2, lockSize, lockSize);
		
		
		
		CarInfo currentCarInfo;
		gameobjectLockColor.SetActive(false);
		gameobjectLockTime.SetActive(false);
		gameobjectLockDate.SetActive(false);
		gameObjectSoon.SetActive(false);
		gameObjectMinXP.SetActive(false);
		// Restores each car's saved tint, keyed by the car's ID, and falls back to its
		// defaultColor when nothing is stored.
		for(int i=0;i<allCars.Count;i++){
			currentCarInfo = allCars[i].GetComponent<CarInfo>();
			float r = PlayerPrefs.GetFloat("color-"+currentCarInfo.ID+"-r", currentCarInfo.defaultColor.r);
			float g = PlayerPrefs.GetFloat("color-"+currentCarInfo.ID+"-g", currentCarInfo.defaultColor.g);
			float b = PlayerPrefs.GetFloat("color-"+currentCarInfo.ID+"-b", currentCarInfo.defaultColor.b);
			currentCarInfo.MainTexture.color = new Color(r, g, b);
		}
		
		IAS_Manager.RefreshBanners();
	}

	public void PreviousCar(){
		audioClic.Play();
		
		// Ignored while a swap animation runs, so the outgoing index used by Update stays valid.
		if(carStep != 0)return;
		currentCar--;
		// At the first car the index is put back and nothing animates; the click still plays the
		// sound.
		if(currentCar < 0){
			currentCar = 0;
		}
		else{
			carStep = 1;
			carCountScale = 0;
			allCars[currentCar].SetActive(true);
			// The incoming car starts at zero scale and Update grows it while the previous one
			// shrinks.
			allCars[currentCar].transform.localScale = Vector3.zero;
			allPoints[currentCar].sprite = pointOn;
			allPoints[currentCar+1].sprite = pointOff;
			
			updateCarInfo();
		}
	}
	
	public void NextCar(){
		
		audioClic.Play();
		
		if(carStep != 0)return;
		currentCar++;
		// Past the last car the index is clamped back, mirroring PreviousCar.
		if(currentCar >= allCars.Count){
			currentCar = allCars.Count-1;
		}
		else{
			carStep = 2;
			carCountScale = 0;
			allCars[currentCar].SetActive(true);
			allCars[currentCar].transform.localScale = Vector3.zero;
			allPoints[currentCar].sprite = pointOn;
			allPoints[currentCar-1].sprite = pointOff;
			
			updateCarInfo();
		}
	}
	public bool cachedAvailable = false;
	
	
	/// <summary>
	/// Resets every lock indicator and then applies the first matching unlock rule in this order:
	/// purchase flag, challenge level, XP, time since first launch, date, and finally stars. A car
	/// that passes any rule sets cachedAvailable and becomes Config.CAR; the rest show a lock
	/// overlay or text.
	/// </summary>
	void updateCarInfo(){
		
		cachedAvailable = false;
		hideInfoText();
		
		// Cancels any lock overlay still scheduled for the previously shown car, so switching
		// quickly does not reveal a stale lock.
		CancelInvoke();
		
		CalculUnlockTime = false;
		
		gameobjectLock.SetActive(false);
		gameobjectLockTime.SetActive(false);
		gameobjectLockDate.SetActive(false);
		gameObjectSoon.SetActive(false);
		gameObjectMinXP.SetActive(false);
		
		CarInfo currentCarInfo = allCars[currentCar].GetComponent<CarInfo>();
		
		if (currentCarInfo.canColor){
			guiColorPick.gameObject.SetActive(true);
		}else{
			guiColorPick.gameObject.SetActive(false);
		}
		
		progressAcc.Value = currentCarInfo.Acc100;
		progressSpeed.Value = currentCarInfo.Speed100;
		progressHand.Value = currentCarInfo.Hand100;
		
		carName.text = currentCarInfo.Name;
		txtStarU.text = "Unlock with <size=40>"+currentCarInfo.StarToUnlock+"</size> stars";
		
		// Set to 1 by retourPurchaseOK for both paid and star unlocks, so such cars take this
		// first branch on later visits.
		int iapMoneyStatus = PlayerPrefs.GetInt("iap-"+currentCarInfo.ID, 0);
		if(iapMoneyStatus==1) //has money pruchased ?
		{
			cachedAvailable = true;
			Config.CAR = currentCar+1;
		}
		else if(currentCarInfo.unlockedByLevel > 0){
			if(currentCarInfo.isUnlocked()){
				cachedAvailable = true;
				Config.CAR = currentCar+1;
			}else{
				
				gameObjectMinXP.gameObject.SetActive(true);
				
				txtXPToUnlock.text = "Finish challenge #"+currentCarInfo.unlockedByLevel.ToString()+" to unlock!";
			}
		}
		else if(currentCarInfo.expToUnlock != 0)
		{
			
			if(Config.totalXP >= currentCarInfo.expToUnlock){
				
				cachedAvailable = true;
				Config.CAR = currentCar+1;
			
			}else{
				
				gameObjectMinXP.gameObject.SetActive(true);
				
				txtXPToUnlock.text = "Earn "+XPManager.getFormattedXPStringForValue(currentCarInfo.expToUnlock)+" to unlock!";
			}
			
		}
		else if(currentCarInfo.TimeToUnlock) //unlock by time 
		{
			//Model F
			TimeSpan span = (DateTime.UtcNow - new DateTime(2010, 01, 01));
			TimeNow = span.TotalSeconds;
			
			// Seconds elapsed since the recorded first launch, both measured from the same fixed
			// origin.
			TimeLeft = TimeNow - TimeFirstLaunch;
			
			// 86400 seconds is one day; unlike the earlier branches, this one and the star branch
			// also save the selection and its color to PlayerPrefs.
			if(TimeLeft>(60*60*24) || iapMoneyStatus==1) //1 day unlocked OR has money pruchased ?
			{
				
				Config.CAR = currentCar+1;
				
				//reset color of the car currently selected profile
				
				Config.COLORCAR = currentCarInfo.MainTexture.color;
				PlayerPrefs.SetInt("car", Config.CAR);
				PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
				PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
				PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
				
				PlayerPrefs.Save();
				
				cachedAvailable = true;
			}
			else
			{
				// Turns elapsed time into remaining time: 3600 s elapsed leaves 82800 s, which
				// Update shows as "23h 00m 00s".
				TimeLeft = ((60*60*24))-TimeLeft;
				CalculUnlockTime = true;
				tmpCountSec = 0;
				// Lock overlays appear after a 0.18 s delay, which CancelInvoke at the top of this
				// method can cancel.
				Invoke("delayLockTimeTrue", 0.18f);
			}
		}
		else if(currentCarInfo.DateToUnlock){
			
			Invoke("delayLockDateTrue", 0.18f);
			
		}
		else if(currentCarInfo.StarToUnlock == 0 || iapMoneyStatus==1)
		{
			
			Config.CAR = currentCar+1;
			
			cachedAvailable = true;
			
			//reset color of the car currently selected profile
			Config.COLORCAR = currentCarInfo.MainTexture.color;
			PlayerPrefs.SetInt("car", Config.CAR);
			PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
			PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
			PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
			PlayerPrefs.Save();
		}
		else
		{
			Invoke("delayLockTrue", 0.18f);
		}
		
		//hardcode color pick BUY
		iapMoneyStatus = PlayerPrefs.GetInt("iap-color", 1);
		if(iapMoneyStatus==0) //has money pruchased ?
		{
			guiColorPickLock.gameObject.SetActive(true);
		}else
		{
			guiColorPickLock.gameObject.SetActive(false);
		}
		
		gameobjectLockColor.SetActive(false);
		
		if(cachedAvailable){
			hideInfoText();
		}else{
			showInfoText();
		}
	}
	
	/// <summary>
	/// Invoked with a delay by updateCarInfo; the lock overlays are hidden again by its reset
	/// block.
	/// </summary>
	void delayLockTrue(){
		gameobjectLock.SetActive(true);
	}
	
	void delayLockTimeTrue(){
		gameobjectLockTime.SetActive(true);
	}
	
	void delayLockDateTrue(){
		gameobjectLockDate.SetActive(true);
	}
	
	void OnEnable() {
		
		// Resumes the music at the position saved by clickBack_Real or clickPlay, so it continues
		// across scene loads.
		audio.time = Config.AudioTime;
		
		if(!audio.isPlaying && !Config.muteMusic){
			audio.Play();
		}
	}
	
	void OnApplicationPause(bool isPause){
		
		// When the app resumes with everything muted, the listener is paused again.
		if(!isPause && Config.muteAll) {
            AudioListener.pause = true;
		}
	}
	
	void Start(){
        if (!Config.muteAll)
        {
			AudioListener.pause = false;
		}
		
		
		txtStars.text = Config.STARS.ToString();
		txtXP.text = Config.totalXP.ToString();
		currentCar = Config.CAR - 1;
		
		// A value of -1 means no override; any other value chooses the car to show once and is
		// then cleared.
		if(Config.GARAGE_CAR_OVERRIDE != -1){
			currentCar = Config.GARAGE_CAR_OVERRIDE - 1;
			Config.GARAGE_CAR_OVERRIDE = -1;
		}
		
		// Only the selected car is active and its page dot is lit; the others stay hidden until a
		// swap activates them.
		for(int i=0;i<allCars.Count;i++){
			if(currentCar == i){
				allCars[i].SetActive(true);
				allPoints[i].sprite = pointOn;
			}
			else{
				allCars[i].SetActive(false);
				allPoints[i].sprite = pointOff;
			}
		}
		
		updateCarInfo();
		
		var garageLaunches = PlayerPrefs.GetInt("launchGarage", 0);
		// The counter starts at 0 and the toast shows while it is at most 3, so it appears on the
		// first four garage visits.
		if(garageLaunches<=3){
			
			Config.myToast.showToast("Any purchase will remove ads");
			
			PlayerPrefs.SetInt("launchGarage", garageLaunches+1);
			PlayerPrefs.Save();
		}
	}
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			clickBack_Real();
		}
		
		//color
		if(Input.GetMouseButtonDown(0) && guiColorPick.gameObject.activeSelf && guiColorPick.pixelInset.Contains(Input.mousePosition)){
			if(PlayerPrefs.GetInt("iap-color", 1)==0){
				gameobjectLockColor.SetActive(true);
			}else{
				colorPickActive = true;
				guiColorPick.pixelInset = new Rect(Screen.width - sizeColorPickBig - paddingColorPick, Screen.height - sizeColorPickBig - paddingColorPick, sizeColorPickBig, sizeColorPickBig);
			}
		}else if(colorPickActive && Input.GetMouseButtonUp(0)){
			colorPickActive = false;
			guiColorPick.pixelInset = new Rect(Screen.width - sizeColorPick - paddingColorPick, Screen.height - sizeColorPick - paddingColorPick, sizeColorPick, sizeColorPick);
		}else if(colorPickActive){
			// Offset of the pointer from the centre of the enlarged picker; a pointer outside the
			// circle is pulled back to 98% of the radius so sampling stays inside the wheel.
			Vector2 localPos = new Vector2(Input.mousePosition.x - guiColorPick.pixelInset.x - sizeColorPickBigDIV2, Input.mousePosition.y - guiColorPick.pixelInset.y - sizeColorPickBigDIV2);
			if(localPos.sqrMagnitude > sizeColorPickBigDIV2 * sizeColorPickBigDIV2){
				localPos = localPos.normalized * sizeColorPickBigDIV2 * 0.98f;
			}
			
			//-135 -> 135
			
			localPos.x = localPos.x / sizeColorPickBigDIV2;
			localPos.y = localPos.y / sizeColorPickBigDIV2;
			
			//-1 -> 1
			
			localPos.x = (localPos.x +1)/2;
			localPos.y = (localPos.y +1)/2;
			
			//0 -> 1
			
			
			SetColor(txtColorPick.GetPixel(Mathf.RoundToInt(localPos.x * 280), Mathf.RoundToInt(localPos.y * 280)));
		}
		else{
			// A drag only starts when no UI element is selected, so pressing buttons does not turn
			// the camera.
			if(Input.GetMouseButtonDown(0) && !EventSystem.current.currentSelectedGameObject){
				demiTourOldX = Input.mousePosition.x;
				demiTourOldY = Input.mousePosition.y;
				previousX = demiTourOldX;
				previousY = demiTourOldY;
				leftClick = true;
				isRetourAngleNormal = false;
			}
			else if(Input.GetMouseButtonUp(0)){
				leftClick = false;
				isRetourAngleNormal = true;
			}
		}
		
		if(leftClick){
			float tDeltaX = Input.mousePosition.x - previousX;
			float tDeltaY = Input.mousePosition.y - previousY;
			
			if(previousY != 0){
				// Vertical movement changes pitch at half the horizontal rate: 100 pixels right
				// adds 10° of yaw, and 100 pixels up lowers pitch by 5°.
				RotateView((-tDeltaY * TOUCH_SCALE_FACTOR)*0.5f, (tDeltaX * TOUCH_SCALE_FACTOR));
			}
			
			previousX = Input.mousePosition.x;
			previousY = Input.mousePosition.y;
		}
		
		// The incoming car scales as clamp01(c - 0.5) and the outgoing one as clamp01(1 - c); at c
		// = 0.75 both are 0.25, so the old car vanishes at c = 1.0 and the new one is full size by
		// 1.5.
		if(carStep == 1){
			carCountScale +=  Time.deltaTime * Speed;
			if(carCountScale > 1.5f){
				carStep = 0;
				allCars[currentCar].transform.localScale = Vector3.one;
				allCars[currentCar+1].SetActive(false);
			}else{
				allCars[currentCar].transform.localScale = new Vector3(Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f));
				allCars[currentCar+1].transform.localScale = new Vector3(Mathf.Clamp01(1f - carCountScale), Mathf.Clamp01(1f - carCountScale), Mathf.Clamp01(1f - carCountScale));
			}
		}
		else if(carStep == 2){
			carCountScale +=  Time.deltaTime * Speed;
			if(carCountScale > 1.5f){
				carStep = 0;
				allCars[currentCar].transform.localScale = Vector3.one;
				allCars[currentCar-1].SetActive(false);
			}else{
				allCars[currentCar].transform.localScale = new Vector3(Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f), Mathf.Clamp01(carCountScale - 0.5f));
				allCars[currentCar-1].transform.localScale = new Vector3(Mathf.Clamp01(1f - carCountScale), Mathf.Clamp01(1f - carCountScale), Mathf.Clamp01(1f - carCountScale));
			}
		}
		
		//Model F
		if(CalculUnlockTime){
			tmpCountSec += Time.deltaTime;
			// Keeps the leftover fraction so each TimeLeft decrement matches one real second
			// across uneven frames.
			if(tmpCountSec>=1){
				tmpCountSec -= 1;
				TimeLeft--;
			}
			
			//60*60*24 = 86400sec/1day
			TimeSpan left = TimeSpan.FromSeconds( TimeLeft );
			txtTimeUnlock.text = string.Format("{0:D2}h {1:D2}m {2:D2}s", 
				left.Hours, 
	            left.Minutes, 
	            left.Seconds);
		}
	}
	
	void LateUpdate(){
		
		if(isRetourAngleNormal == true){
			// Auto-spin at 10° per second, continuing in the direction of the last horizontal
			// drag.
			rotateView.y += Time.deltaTime * 10 * lastSens;
		}
		
		currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);
		
		// Rotates the tilted offset by the current view angles and scales it to the orbit
		// distance, so the camera stays 5.6 units from Target.
		normalCam = Target + currentRotation * backwardUp * distance;
		
		thisTransform.position = normalCam;
		thisTransform.LookAt(Target);
	}
	
	void RotateView(float x, float y){
		
		// A purely vertical drag (y of 0) keeps the previous spin direction.
		if(y>0){
			lastSens = 1;
		}else if(y<0){
			lastSens = -1;
		}
		
		rotateView += new Vector3(x, y, 0);
		
		// Only pitch is clamped; yaw keeps accumulating without wrapping.
		rotateView.x = Mathf.Clamp(rotateView.x, minAngle.x, minAngle.y);
	}
	
	public void clickBack_Real(bool isInputFromOKButton = false){
		if(audio.isPlaying){
			// Saves the music position for OnEnable in the next scene that uses it.
			Config.AudioTime = audio.time;
		}
		audio.Stop();
		
		Application.LoadLevel("Menu");
		
		// Escape passes false; the back button passes true through clickBack, which makes the menu
		// enter the game automatically.
		if(isInputFromOKButton){
			//on homepage ok has been pressed for navigate to this page, we want to sumiltate start button
			Menu46.autoEnterGame = true;
		}
	}
	
	public void clickBack(){
		clickBack_Real(true);
	}
	
	public void clickPlay(){
		if(audio.isPlaying){
			Config.AudioTime = audio.time;
		}
		audio.Stop();
		
		Application.LoadLevel("FreeFlight");
	}
	
	private AudioSource audioClic;
	public GameObject popupObject;
	public GameObject buttonObject;
	public Text infoText;
	
	public void clickBuyCar(){
		
		audioClic.Play();
		
		// In debug builds the purchase succeeds at once; otherwise the car ID is passed to the
		// store flow.
		CarInfo currentCarInfo = allCars[currentCar].GetComponent<CarInfo>();
		if(Config.DEBUG){
			retourPurchaseOK(currentCarInfo.ID);
		}else{
			myIap.Launch(currentCarInfo.ID);	//IAP
		}
		
	}
	public void clickStarCar(){
		
		audioClic.Play();
		
		CarInfo currentCarInfo = allCars[currentCar].GetComponent<CarInfo>();
		// Holding Left Shift in the Windows editor also passes this check.
		if(Config.STARS >= currentCarInfo.StarToUnlock || (Application.platform == RuntimePlatform.WindowsEditor && Input.GetKey(KeyCode.LeftShift))){
			
			// Deducts the cost and then records the car through retourPurchaseOK, which writes its
			// "iap-" flag and refreshes the screen.
			Config.STARS -= currentCarInfo.StarToUnlock;
			
			txtStars.text = Config.STARS.ToString();
			
			retourPurchaseOK(currentCarInfo.ID);
			
			PlayerPrefs.SetInt("stars", Config.STARS);
			PlayerPrefs.Save();
		}
		else{
			
			Config.myToast.showToast("Not enough Stars");
		}
		
	}
	
	public void clickUpdateGame(){
		audioClic.Play();
		
		Application.OpenURL("market://details?id="+Config.BundleID);
	}
	
	/// <summary>
	/// The sku "color" unlocks the picker; any other sku selects the car currently shown, using the
	/// sku only to build its "iap-" key, then reruns updateCarInfo so the car shows as available.
	/// </summary>
	public void retourPurchaseOK(string sku)
	{
		Debug.Log("P OK");
		GoogleAnalytics.Instance.LogEvent("IAP", "IAP sku : "+sku, string.Empty, 0);
		
		if(sku == "color"){
			gameobjectLockColor.SetActive(false);
			guiColorPickLock.gameObject.SetActive(false);
			PlayerPrefs.SetInt("iap-color", 1);
			PlayerPrefs.Save();
		}else{
			Config.CAR = currentCar+1;
			
			CarInfo currentCarInfo = allCars[currentCar].GetComponent<CarInfo>();
			
			Config.COLORCAR = currentCarInfo.MainTexture.color;
			
			PlayerPrefs.SetInt("car", Config.CAR);
			PlayerPrefs.SetFloat("color-r", Config.COLORCAR.r);
			PlayerPrefs.SetFloat("color-g", Config.COLORCAR.g);
			PlayerPrefs.SetFloat("color-b", Config.COLORCAR.b);
			PlayerPrefs.Save();
			
			gameobjectLock.SetActive(false);
			PlayerPrefs.SetInt("iap-"+sku, 1);
			PlayerPrefs.Save();
			
			updateCarInfo();
		}
	}
	
	private bool colorPickActive = false;
	
	/// <summary>
	/// Applies the color to the shown car and saves it twice: under the car's ID for Awake to
	/// restore, and as the active color with Config.COLORCAR.
	/// </summary>
	public void SetColor(Color color){
		CarInfo currentCarInfo = allCars[currentCar].GetComponent<CarInfo>();
		currentCarInfo.MainTexture.color = color;
		
		PlayerPrefs.SetFloat("color-"+currentCarInfo.ID+"-r", color.r);
		PlayerPrefs.SetFloat("color-"+currentCarInfo.ID+"-g", color.g);
		PlayerPrefs.SetFloat("color-"+currentCarInfo.ID+"-b", color.b);
		
		Config.COLORCAR = color;
		PlayerPrefs.SetFloat("color-r", color.r);
		PlayerPrefs.SetFloat("color-g", color.g);
		PlayerPrefs.SetFloat("color-b", color.b);
		
		PlayerPrefs.Save ();
	}
	

}
