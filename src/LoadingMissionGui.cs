/*
 * Shows the pre-mission or refuel screen while ads run. It animates a "LOADING" or "REFUEL" label
 * and swaps in a Go button after 3.8 seconds, or at once when Config.NOADS is set.
 * showLoadingMission(true, type) fills the texts from Config.currentMISSION and PlayerPrefs,
 * resets the counters and enables the component so that Update runs. Update disables the component
 * again when the wait ends. showLoadingMission(false, type) hides the panel through ManageDialog,
 * then hides the banner for a mission or may show an interstitial for a refuel. typeLoading, set
 * by showLoadingMission and read by Update, is 0 for a mission and any other value for a refuel.
 */
using UnityEngine;

using UnityEngine.UI;

public class LoadingMissionGui : MonoBehaviour {
	[Header("LOADING MISSION")]
	public Text NbMission;
	public Text NameMission;
	public Text goalScore3;
	public Text goalScore2;
	public Text goalScore1;
	public Text Label1;
	public Text Label2;
	public Text Label3;
	public Text Objective;
    public Text Loading;
	public GameObject BtGo;
	public GameObject BtLoading;
    public GameObject UILoadingMission;
    public GameObject UIRefuel;

    [Header("REFUEL")]
	public Text KMtext;
	public Text Speedtext;
	public Text Startext;
	public GameObject BtGoFUEL;
	public GameObject BtLoadingFUEL;
    public Text LoadingFUEL;
    public Image foregroundProgress;

    public Image Star1;
    public Image Star2;
    public Image Star3;
    public Sprite StarOn;
    public Sprite StarOff;

    /// <summary>
    /// countLoading measures the whole wait against 3.8 s and drives the refuel progress bar, while
    /// countLoading2 only times the 0.2 s label ticks. StepLoading is the dot phase, from 0 to 5.
    /// </summary>
    private float countLoading;
	private float countLoading2;
	private int StepLoading;
    private int typeLoading;

    /// <summary>
    /// Stays null when no "Admob" object exists at Awake, and every ad call below checks for that.
    /// </summary>
    private AdmobController admobController;
    
    void Awake()
    {
        if (GameObject.Find("Admob"))
        {
            admobController = (AdmobController)GameObject.Find("Admob").GetComponent(typeof(AdmobController));
        }
    }
   
	void Update () {												
		countLoading+=Time.deltaTime;
		countLoading2+=Time.deltaTime;

		// Every 0.2 s the label moves one phase. Phases 0 to 5 give 0, 1, 2, 3, 2 and 1 dots, so
		// the dots grow and then shrink over a 1.2 s cycle before StepLoading wraps back to 0.
		if(countLoading2>0.2f)
        {
            countLoading2 = 0;
			if(StepLoading==0)
            {
                if(typeLoading==0)
                {
                    Loading.text = "LOADING";
                }else
                {
                    LoadingFUEL.text = "REFUEL";
                }
			}else if(StepLoading==1)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "LOADING.";
                }
                else
                {
                    LoadingFUEL.text = "REFUEL.";
                }
            }else if(StepLoading==2)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "LOADING..";
                }
                else
                {
                    LoadingFUEL.text = "REFUEL..";
                }
            }else if(StepLoading==3)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "LOADING...";
                }
                else
                {
                    LoadingFUEL.text = "REFUEL...";
                }
            }else if(StepLoading==4)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "LOADING..";
                }
                else
                {
                    LoadingFUEL.text = "REFUEL..";
                }
            }else if(StepLoading==5)
            {
                if (typeLoading == 0)
                {
                    Loading.text = "LOADING.";
                }
                else
                {
                    LoadingFUEL.text = "REFUEL.";
                }
            }
			StepLoading++;
			if(StepLoading>5)
            {
				StepLoading=0;
			}
		}
				
		// The Go button replaces the loading button, and disabling the component stops Update. The
		// label then freezes on its last phase until showLoadingMission sets enabled again.
		if(countLoading>=3.8 || Config.NOADS)
        {
			enabled=false;
            if (typeLoading == 0)
            {
                BtGo.SetActive(true);
                BtLoading.SetActive(false);
            }
            else
            {
                BtGoFUEL.SetActive(true);
                BtLoadingFUEL.SetActive(false);
            }
		}
        // Only the refuel screen has a bar. At 1.9 s it is half full. This still runs on the frame
        // that disables the component.
        if(typeLoading==1)
        {
            foregroundProgress.fillAmount = countLoading / 3.8f;
        }
	}

    public void showLoadingMission(bool yes,int type)
    {
        // ManageDialog shows or hides the whole panel, and AudioListener.pause mutes all game
        // audio while it is up and unmutes it on hide.
        GetComponentInParent<ManageDialog>().showLoadingMission(yes);
        AudioListener.pause = yes;
        typeLoading = type;
        if(yes)
        {
            if (typeLoading == 0)   // MISSION
            {
                if (admobController != null)
                {
                    // The banner ad is requested only when isAdMini returns false.
                    if (!admobController.isAdMini())
                    {
                        admobController.showAd();
                    }
                }
                UILoadingMission.SetActive(true);
                UIRefuel.SetActive(false);
                NbMission.text = "- Mission " + Config.nbMission + " - ";
                NameMission.text = Config.currentMISSION.line1;
                // Stars are read from the "mission_" key plus the mission Id, with 0 when nothing
                // is saved. The values 0, 1 and 2 light that many stars, and any other value
                // lights all three.
                int stars = PlayerPrefs.GetInt("mission_" + Config.currentMISSION.Id, 0);
                if(stars==0)
                {
                    Star1.sprite = StarOff;
                    Star2.sprite = StarOff;
                    Star3.sprite = StarOff;
                }else if (stars == 1)
                {
                    Star1.sprite = StarOn;
                    Star2.sprite = StarOff;
                    Star3.sprite = StarOff;
                }else if (stars==2)
                {
                    Star1.sprite = StarOn;
                    Star2.sprite = StarOn;
                    Star3.sprite = StarOff;
                }else
                {
                    Star1.sprite = StarOn;
                    Star2.sprite = StarOn;
                    Star3.sprite = StarOn;
                }

                // Checkpoint missions with opt1 of 0 or 1, and bird missions with opt1 of 1, get a
                // fixed third-star rule. Every other mission builds it like the second-star line
                // below.
                if(Config.currentMISSION.Type == Config.typeCheckpoint && Config.currentMISSION.opt1==0f)
                {
                    goalScore3.text = ": No Cones touched";
                }else if (Config.currentMISSION.Type == Config.typeCheckpoint && Config.currentMISSION.opt1 == 1f)
                {
                    goalScore3.text = ": No Grass touched";
                }else if (Config.currentMISSION.Type == Config.typeBirds && Config.currentMISSION.opt1 == 1f)
                {
                    goalScore3.text = ": Don't hurt the wolves";
                }else
                {
                    goalScore3.text = ": " + Config.currentMISSION.starmsg + " " + Config.currentMISSION.starsigne3 + " " + Config.currentMISSION.star3 + " " + Config.currentMISSION.starunite;
                }

                // The goal line joins starmsg, the comparison sign, the threshold and the unit
                // with single spaces after ": ".
                goalScore2.text = ": " + Config.currentMISSION.starmsg + " " + Config.currentMISSION.starsigne2 + " " + Config.currentMISSION.star2 + " " + Config.currentMISSION.starunite;
                goalScore1.text = ": Achieve the Mission";
                Label1.text = Config.currentMISSION.introCam1;
                Label2.text = Config.currentMISSION.introCam2;
                Label3.text = Config.currentMISSION.introCam3;
                Objective.text = Config.currentMISSION.line2;
                // Resetting the counters restarts the dot cycle and the 3.8 s wait. enabled = true
                // restarts Update, which turned itself off after the previous show.
                countLoading = 0;
                countLoading2 = 0;
                StepLoading = 0;
                BtGo.SetActive(false);
                BtLoading.SetActive(true);
                enabled = true;
            }else
            {
                UILoadingMission.SetActive(false);
                UIRefuel.SetActive(true);
                // "F1" keeps one decimal, so 12.34 km shows as "12.3 km". The speed is MaxSpeed
                // scaled by SpeedAdjust and rounded to a whole number by "F0".
                KMtext.text = "Total Distance : "+Config.DistanceKM.ToString("F1")+" km";
                Speedtext.text = "Max Speed : " + (Config.MaxSpeed*Config.SpeedAdjust).ToString("F0") + " km/h";
                // The saved "findstars" count is always shown against a fixed total of 10.
                Startext.text = "Bonus stars found : " + PlayerPrefs.GetInt("findstars", 0)+" / 10";
                countLoading = 0;
                countLoading2 = 0;
                StepLoading = 0;
                BtGoFUEL.SetActive(false);
                BtLoadingFUEL.SetActive(true);
                enabled = true;
            }
        }
        else
        {
            // Banners are refreshed on every hide, whatever the screen type.
            IAS_Manager.RefreshBanners(0, 1, false, null);
            if (typeLoading == 0)   // MISSION
            {
                if (admobController != null)
                {
                    admobController.hideAd();
                }
            }
            else
            {
                ShowInt();
            }
        }
    }

    /// <summary>
    /// Config.nbMissionRefuel gates the interstitial by parity. On an even count a loaded ad is
    /// shown and the count becomes odd. If no ad is loaded, one is requested and the count stays
    /// even, so the next refuel tries again. On an odd count the ad is only preloaded and the count
    /// becomes even. Starting from 0 with an ad ready: refuel 1 shows it, refuel 2 preloads, refuel
    /// 3 shows it again.
    /// </summary>
    private void ShowInt()
    {
        if (admobController != null)
        {
            if (Config.nbMissionRefuel % 2 == 0)
            {
                if (admobController.isInterstitielLoaded())
                {
                    admobController.showInterstitial();
                    Config.nbMissionRefuel++;
                }
                else
                {
                    admobController.loadInterstitial();
                }
            }
            else
            {
                if (!admobController.isInterstitielLoaded())
                {
                    admobController.loadInterstitial();
                }
                Config.nbMissionRefuel++;
            }
        }
    }
}
