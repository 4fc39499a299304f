/*
 * Runs the in-game pause dialog. askForPause toggles between the running step and stepPause.
 * Pausing freezes time and audio, hides the controls and shows the dialog through ManageDialog.
 * Resuming restores Config.LastStep. While the dialog opens, InitPauseDiag syncs the control
 * icons, the quality slider and the set of mission buttons with Config. The control and quality
 * handlers write Config and save to PlayerPrefs. Awake needs the "AllControls", "Fps", "Main
 * Camera", "GuiControl" and "Missions" objects to exist.
 */
using UnityEngine;

using UnityEngine.UI;

public class PauseGui : MonoBehaviour {

	GameObject allControl;
	private Write myWrite;
    private ManageGUI myGui;
    private ManageQuality myQuality;

    public Text textQuality;
    public Text textControl;
    public Image imgCtrlButton;
    public Image imgCtrlWheel;
    public Image imgCtrlGyro;
    public Sprite ctrlButton1;
    public Sprite ctrlButton2;
    public Sprite ctrlWheel1;
    public Sprite ctrlWheel2;
    public Sprite ctrlGyro1;
    public Sprite ctrlGyro2;

    public Slider sliderQuality;
    public ManageMission myMissions;

    public GameObject buttonGarage;
    public GameObject buttonRespawn;
    public GameObject buttonRetry;
    public GameObject buttonAbort;

    /// <summary>
    /// Holds the most recently awakened instance, overwritten by each Awake.
    /// </summary>
    public static PauseGui lastInstance;
	
	void Awake()
	{
		allControl = GameObject.Find ("AllControls");
		myQuality =(ManageQuality) GameObject.Find ("Fps").GetComponent (typeof(ManageQuality));
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myGui=(ManageGUI) GameObject.Find ("GuiControl").GetComponent (typeof(ManageGUI));
        myMissions = GameObject.Find("Missions").GetComponent<ManageMission>();

        lastInstance = this;
    }




    void InitPauseDiag()
    {
        Debug.Log(" Quality is " + Config.Quality);

        // Re-applying the mode through the click handlers also resets pad visibility and re-saves
        // the "pad" pref. A PadMode outside 0 to 2 leaves the icons unchanged.
        if (Config.PadMode == 0) onClick_ControlGyro();
        if (Config.PadMode == 1) onClick_ControlButton();
        if (Config.PadMode == 2) onClick_ControlWheel();
        // A Quality value other than -1, 0 or 1 leaves the slider and its text as they were.
        if (Config.Quality == -1)
        {
            sliderQuality.value = 0f;
            textQuality.text = "Quality : Low";
        }
        if (Config.Quality == 0)
        {
            sliderQuality.value = 0.5f;
            textQuality.text = "Quality : Normal";
        }
        if (Config.Quality == 1)
        {
            sliderQuality.value = 1f;
            textQuality.text = "Quality : High";
        }

        // Retry and Abort are offered only while a mission is set and MissionStep is mstepInGame.
        // Otherwise Garage and Respawn are offered.
        if (Config.currentMISSION != null && Config.MissionStep == Config.mstepInGame)
        {
            buttonGarage.SetActive(false);
            buttonRetry.SetActive(true);
            buttonAbort.SetActive(true);
            buttonRespawn.SetActive(false);
        }
        else
        {
            buttonGarage.SetActive(true);
            buttonRetry.SetActive(false);
            buttonAbort.SetActive(false);
            buttonRespawn.SetActive(true);
        }
    }



    public void onClick_ControlButton()
    {
        imgCtrlButton.sprite = ctrlButton1;
        imgCtrlWheel.sprite = ctrlWheel2;
        imgCtrlGyro.sprite = ctrlGyro2;

        textControl.text = "Control : Buttons";
        Config.PadMode = 1;
        // Buttons mode shows only the horizontal pad. Wheel mode shows only the steer pad, and
        // gyro mode hides both. The vertical left pad is never touched here.
        myGui.guiSteerPad.gameObject.SetActive(false);
        myGui.guiRightPad.gameObject.SetActive(true);

        PlayerPrefs.SetInt("pad", Config.PadMode);
        PlayerPrefs.Save();
    }
    public void onClick_ControlWheel()
    {
        imgCtrlButton.sprite = ctrlButton2;
        imgCtrlWheel.sprite = ctrlWheel1;
        imgCtrlGyro.sprite = ctrlGyro2;

        textControl.text = "Control : Wheel";
        Config.PadMode = 2;
        myGui.guiSteerPad.gameObject.SetActive(true);
        myGui.guiRightPad.gameObject.SetActive(false);
        PlayerPrefs.SetInt("pad", Config.PadMode);
        PlayerPrefs.Save();
    }
    public void onClick_ControlGyro()
    {
        imgCtrlButton.sprite = ctrlButton2;
        imgCtrlWheel.sprite = ctrlWheel2;
        imgCtrlGyro.sprite = ctrlGyro1;

        textControl.text = "Control : Gyro";
        Config.PadMode = 0;
        myGui.guiSteerPad.gameObject.SetActive(false);
        myGui.guiRightPad.gameObject.SetActive(false);
        PlayerPrefs.SetInt("pad", Config.PadMode);
        PlayerPrefs.Save();
    }




    public void onClick_Resume()
    {
        askForPause(true);
    }

    public void onClickRespawn()
    {
        // The game resumes first, restoring time, audio and Step, and only then is the mission
        // aborted.
        askForPause(true);
        myMissions.onClickAbortMission();
    }

    public void onClick_Garage()
	{
        // Time.timeScale is global and survives a scene load, so the 0 set by pausing must be
        // undone before leaving.
        Time.timeScale = 1f;
        Application.LoadLevel("Garage");
		
	}

	public void onClick_Home()
	{
        Time.timeScale = 1f;
        Application.LoadLevel("Menu");
	}

    public void onClick_Quality()
    {
        float sliderValue = sliderQuality.value;
        // The slider is split into thirds. 0.2 maps to Low (-1), 0.5 to Normal (0) and 0.8 to High
        // (1). A value of exactly 1/3 or 2/3 falls in Normal.
        if (sliderValue < 0.33333334f)
        {
            Config.Quality = -1;
            myQuality.SetQuality(0f);
            PlayerPrefs.SetInt("quality", Config.Quality);
            PlayerPrefs.Save();
            textQuality.text = "Quality : Low";
        }
        else if (sliderValue > 0.6666667f)
        {
            Config.Quality = 1;
            myQuality.SetQuality(1f);
            PlayerPrefs.SetInt("quality", Config.Quality);
            PlayerPrefs.Save();
            textQuality.text = "Quality : High";
        }
        else
        {
            Config.Quality = 0;
            myQuality.SetQuality(0.5f);
            PlayerPrefs.SetInt("quality", Config.Quality);
            PlayerPrefs.Save();
            textQuality.text = "Quality : Normal";
        }
    }

    /// <summary>
    /// This toggles: any step other than stepPause pauses and stepPause resumes. stepFin and
    /// stepFinFailed only pause audio without the dialog, and stepLoadingMission, stepWinMission
    /// and stepRefuel are ignored.
    /// </summary>
    public void askForPause(bool areWeReturningToTheGame = true)
    {
        if (Config.Step == Config.stepFin || Config.Step == Config.stepFinFailed)
        {
            AudioListener.pause = true;
            return;
        }
        else if (Config.Step == Config.stepLoadingMission || Config.Step == Config.stepWinMission || Config.Step == Config.stepRefuel)
        {
            return;
        }
        else
        {
            if (Config.Step != Config.stepPause)
            {
                // LastStep keeps the running step so resume can restore it. stepPause marks the
                // game as paused and is one of the steps in which ManageGUI still draws the pause
                // button.
                Config.LastStep = Config.Step;
                Config.Step = Config.stepPause;
                // Pausing hides all controls and freezes physics and animations through timeScale
                // 0. InitPauseDiag runs before the dialog is shown, so it opens already synced.
                allControl.SetActive(false);
                Config.showGUI = false;
                myWrite.ecrirePause();
                Time.timeScale = 0f;
                AudioListener.pause = true;
                InitPauseDiag();
                GetComponentInParent<ManageDialog>().showPause(true);
                myMissions.hideSkipButton();
            }
            else
            {
                IAS_Manager.RefreshBanners(0, 1, false, null);
                Debug.Log("unpause:  last step = " + Config.LastStep + " SIC=" + Config.stepIntroCam);
                // With false, controls and the dialog are left as they are, but time, audio and
                // Step are still restored below.
                if (areWeReturningToTheGame == false)
                {
                }
                else if (Config.LastStep != Config.stepIntroCam)
                {
                    allControl.SetActive(true);
                    Config.showGUI = true;
                }
                else
                {
                    // A paused stepIntroCam resumes without controls, clears the text and brings
                    // back the skip button.
                    myWrite.Clear();
                    myMissions.showSkipButton();
                }
                Time.timeScale = 1f;
                // Audio resumes only when Config.muteAll is off, so a muted game stays silent.
                if (!Config.muteAll)
                { AudioListener.pause = false; }

                // Step returns to the step saved on pause, which takes the OnGUI pause button out
                // of its pause state.
                Config.Step = Config.LastStep;
                myWrite.clearPause();
                if (areWeReturningToTheGame)
                {
                    GetComponentInParent<ManageDialog>().showPause(false);
                }
            }
        }
    }
}
