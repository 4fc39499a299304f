/*
 * Runs the in-game scene's control flow. It picks touch or keyboard input by platform, keeps the
 * controls hidden until one second after the intro camera ends, sends Escape to the menu, to
 * mission actions or to the pause box depending on Config.Step, and opens the pause box when the
 * application is paused. The input and player components come from CarCache.cachedCar on demand.
 */
using UnityEngine;

public class MyGame : MonoBehaviour {
	
	InputClavier _inClavier;
	InputTactil _inTactil;
	InputClavier inClavier
	{
		get
		{
			GameObject car = CarCache.cachedCar;
			// Returns null while no car is cached. The lookup is retried on later reads until the
			// component is found, and then it is kept.
			if (_inClavier == null && car != null) {
				_inClavier = car.GetComponent<InputClavier>();
			}
			return _inClavier;
		}
	}
	InputTactil inTactil
	{
		get
		{
			GameObject car = CarCache.cachedCar;
			if (_inTactil == null && car != null) {
				_inTactil = car.GetComponent<InputTactil>();
			}
			return _inTactil;
		}
	}
	PauseGui pauseMenu;
	
	GameObject allControl;
	float waitTimer;
	bool mustWait;
	bool showHints = true;
	
	PlayerMove _playerMove;
	PlayerMove playerMove
	{
		get
		{
			GameObject car = CarCache.cachedCar;
			if (_playerMove == null && car != null) {
				_playerMove = car.GetComponent<PlayerMove>();
			}
			return _playerMove;
		}
	}
	
	void Awake() {
		// stepIntroCam is kept while the intro camera plays, and Update holds the controls back
		// until it changes.
		if (Config.mustShowIntro && GameObject.Find("IntroCam")) {
			Config.Step = Config.stepIntroCam;
			((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).showSkipButton();
		} else {
			Config.Step = Config.stepRotation;
			if (GameObject.Find("Canvas")) {
				GameObject.Find("Canvas").SetActive(false);
			}
		}
		
		Config.winNbStar = 0;
		Config.PauseBecauseInterstitial = false;
		Config.comeFromOpengl = true;
		
		// Audio is resumed only when the player has not muted everything.
		if (!Config.muteAll) {
			AudioListener.pause = false;
		}
	}
	void Start() {
		
		// Android uses the touch input; every other platform uses the keyboard input.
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
		
		// The pads are adjusted only when a SteerPad object is active. PadMode 2 keeps only
		// SteerPad, 1 keeps only RightPad, and any other value hides both.
		if (GameObject.Find("SteerPad") != null) {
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
		
		// The controls stay hidden until Update releases them. AllControls and PauseBox must be
		// present in the scene, or these lookups fail.
		allControl = GameObject.Find("AllControls");
		allControl.SetActive(false);
		Config.showGUI = false;
		waitTimer = 0;
		mustWait = true;
	}
	
	void Update() {
		// The one-second delay starts counting only after the step leaves stepIntroCam. When it
		// runs out, the controls show, the step becomes stepInGameButNotReady and LastStep records
		// it.
		if (mustWait && Config.Step != Config.stepIntroCam) {
			waitTimer += Time.deltaTime;
			if (waitTimer > 1) {
				allControl.SetActive(true);
				Config.showGUI = true;
				Config.Step = Config.stepInGameButNotReady;
				Config.LastStep = Config.Step;
				mustWait = false;
			}
		}
		
		// On Android, the touch input is updated only once the player component is found. The
		// keyboard branch updates every frame.
		if (Application.platform == RuntimePlatform.Android) {
			if (playerMove != null) {
				inTactil.UpdateMe(playerMove);
			}
			if (Input.GetKeyDown(KeyCode.Escape)) {
				// Escape leaves for the menu on stepFin, stepFinFailed and stepRefuel, ends the
				// mission on stepLoadingMission and stepWinMission, and otherwise opens the pause
				// box.
				if (Config.Step == Config.stepFin || Config.Step == Config.stepFinFailed) {
					GameObject.Find("ClicButton").audio.Play();
					Application.LoadLevel("menu");
				} else 
				if (Config.Step == Config.stepLoadingMission) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickAbortMission();
				} else 
				if (Config.Step == Config.stepWinMission) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickWinEndMission();
				} else 
				if (Config.Step == Config.stepFinFailed) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickLostEndRetry();
				} else 
				if (Config.Step == Config.stepRefuel) {
					GameObject.Find("ClicButton").audio.Play();
					Application.LoadLevel("menu");
				} else {
					pauseMenu.askForPause(true);
				}
			}
		} else {
			inClavier.UpdateMe(playerMove);
			if (Input.GetKeyDown(KeyCode.Escape)) {
				if (Config.Step == Config.stepFin || Config.Step == Config.stepFinFailed) {
					GameObject.Find("ClicButton").audio.Play();
					Application.LoadLevel("menu");
				} else 
				if (Config.Step == Config.stepLoadingMission) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickAbortMission();
				} else 
				if (Config.Step == Config.stepWinMission) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickWinEndMission();
				} else 
				if (Config.Step == Config.stepFinFailed) {
					((ManageMission)GameObject.Find("Missions").GetComponent(typeof(ManageMission))).onClickLostEndRetry();
				} else 
				if (Config.Step == Config.stepRefuel) {
					GameObject.Find("ClicButton").audio.Play();
					Application.LoadLevel("menu");
				} else {
					pauseMenu.askForPause(true);
				}
			}
		}
	}
	
		void OnApplicationPause(bool isPause) {
	    // Going to the background opens the pause box unless the game is already paused or the
	    // pause came from an interstitial. The else branch also runs on resume while the game is
	    // still paused, which keeps audio muted.
	    if (isPause && Config.Step != Config.stepPause && pauseMenu != null && !Config.PauseBecauseInterstitial) {
	        pauseMenu.askForPause(true);
	    } else if (Config.Step == Config.stepPause){
			AudioListener.pause = true;
	    }
		// Clearing the flag here means an interstitial suppresses only one pause event.
		Config.PauseBecauseInterstitial = false;
	}
}
