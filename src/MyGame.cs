using UnityEngine;

public class MyGame : MonoBehaviour {
	
	InputClavier _inClavier;
	InputTactil _inTactil;
	InputClavier inClavier
	{
		get
		{
			GameObject g = CarCache.cachedCar;
			if (_inClavier == null && g != null) {
				_inClavier = g.GetComponent<InputClavier>();
			}
			return _inClavier;
		}
	}
	InputTactil inTactil
	{
		get
		{
			GameObject g = CarCache.cachedCar;
			if (_inTactil == null && g != null) {
				_inTactil = g.GetComponent<InputTactil>();
			}
			return _inTactil;
		}
	}
	PauseGui pauseMenu;
	
	GameObject allControl;
	float wait2sec;
	bool mustWait;
	bool showHints = true;
	
	PlayerMove _playerMove;
	PlayerMove playerMove
	{
		get
		{
			GameObject g = CarCache.cachedCar;
			if (_playerMove == null && g != null) {
				_playerMove = g.GetComponent<PlayerMove>();
			}
			return _playerMove;
		}
	}
	
	void Awake() {
		// Step 7 is kept while the intro camera plays, and Update holds the controls back until it
		// changes.
		if (Config.mustShowIntro && (bool)GameObject.Find("IntroCam")) {
			Config.Step = 7;
			((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).showSkipButton();
		} else {
			Config.Step = 0;
			if ((bool)GameObject.Find("Canvas")) {
				GameObject.Find("Canvas").SetActive(false);
			}
		}
		
		Config.winNbStar = 0;
		Config.PauseBecauseInterstitial = false;
		Config.comeFromOpengl = true;
		
		if (!Config.muteAll) {
			AudioListener.pause = false;
		}
	}
	void Start() {
		
		// Android uses touch input; every other platform uses the keyboard component on the cached
		// car.
		if (Application.platform == RuntimePlatform.Android) {
			if (inTactil != null) {
				inTactil.StartMe();
			}
		} else {
			if (inClavier != null) {			
				inClavier.StartMe();
			}
		}

		if (playerMove != null) {
			playerMove.StartMe();
		}

		pauseMenu = (PauseGui) GameObject.Find("PauseBox").GetComponent(typeof(PauseGui));
		
		if (GameObject.Find("SteerPad") != null) {
			// PadMode 2 keeps only SteerPad, 1 keeps only RightPad, anything else hides both. This
			// needs both objects present once SteerPad is found.
			if (Config.PadMode == 2) {
				GameObject.Find("RightPad").SetActive(false);
			} else 
			if (Config.PadMode == 1) {
				GameObject.Find("SteerPad").SetActive(false);
			} else {
				////////////NONE
				GameObject.Find("RightPad").SetActive(false);
				GameObject.Find("SteerPad").SetActive(false);
			}
		}
		
		allControl = GameObject.Find("AllControls");
		// Controls stay hidden until Update has counted a little over one second.
		allControl.SetActive(false);
		Config.showGUI = false;
		wait2sec = 0;
		mustWait = true;
	}
	
	void Update() {
		if (mustWait && Config.Step != 7) {
			wait2sec += Time.deltaTime;
			if (wait2sec > 1) {
				allControl.SetActive(true);
				Config.showGUI = true;
				Config.Step = 5;
				Config.LastStep = Config.Step;
				mustWait = false;
			}
		}
		
		if (Application.platform == RuntimePlatform.Android) {
			if (playerMove != null) {
				inTactil.UpdateMe(playerMove);
			}
			if (Input.GetKeyDown(KeyCode.Escape)) {
				// Escape leaves for the menu on steps 2, 6 and 10, ends or retries a mission on 8
				// and 9, and otherwise opens the pause box.
				if (Config.Step == 2 || Config.Step == 6) {
					GameObject.Find("ClicButton").audio.Play();
					Application.LoadLevel("menu");
				} else 
				if (Config.Step == 8) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickAbortMission();
				} else 
				if (Config.Step == 9) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickWinEndMission();
				} else 
				if (Config.Step == 6) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickLostEndRetry();
				} else 
				if (Config.Step == 10) {
					GameObject.Find("ClicButton").audio.Play();
					Application.LoadLevel("menu");
				} else {
					pauseMenu.askForPause(true);
				}
			}
		} else {
			inClavier.UpdateMe(playerMove);
			if (Input.GetKeyDown(KeyCode.Escape)) {
				if (Config.Step == 2 || Config.Step == 6) {
					GameObject.Find("ClicButton").audio.Play();
					Application.LoadLevel("menu");
				} else 
				if (Config.Step == 8) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickAbortMission();
				} else 
				if (Config.Step == 9) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickWinEndMission();
				} else 
				if (Config.Step == 6) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickLostEndRetry();
				} else 
				if (Config.Step == 10) {
					GameObject.Find("ClicButton").audio.Play();
					Application.LoadLevel("menu");
				} else {
					pauseMenu.askForPause(true);
				}
			}
		}
	}
	
		void OnApplicationPause(bool isPause) {
	    // Going to the background opens the pause box unless the pause came from an interstitial;
	    // the flag is cleared every call, so it covers a single pause.
	    if (isPause && Config.Step != 3 && pauseMenu != null && !Config.PauseBecauseInterstitial) {
	        pauseMenu.askForPause(true);
	    } else if (Config.Step == 3){
			AudioListener.pause = true;
	    }
		Config.PauseBecauseInterstitial = false;
	}
}
