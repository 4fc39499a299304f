/*
 * Runs the end-of-mission screen. showWin(true) plays a sound, and a second later fills the win
 * dialog: it stores the star count if it beats the saved one, sets the star sprites and goal
 * texts, places the ad texture and logs the event. Half a second after that, the stars animate in.
 * showWin(false) hides the ad, closes the dialog and may show an interstitial. Update runs only
 * during the star animation.
 */
using UnityEngine;
using UnityEngine.UI;



public class WinGui : MonoBehaviour {

	public Image Star1;
	public Image Star2;
	public Image Star3;
	public Sprite StarOn;
	public Sprite StarOff;
	
	public AudioSource audioWin;
	public AudioSource audioStar;
	public Text myScore;
	public Text goalScore2;
	public Text goalScore1;
	public Text goalScore3;
	Write myWrite;
	public GameObject IASi6;
	GUITexture i6Ads;
	AdmobController admobController;
	int StepDraw=0;
	float scaleStar = 0;

	void Awake(){
		myWrite = GameObject.Find("Main Camera").GetComponent( typeof ( Write )) as Write;
	}

	void Start(){
		if(GameObject.Find("Admob")){
			admobController = GameObject.Find ("Admob").GetComponent( typeof ( AdmobController )) as AdmobController;
		}
		// Update stays off until ShowStars enables it.
		enabled = false;
	}

	public void showWin(bool yes){
		if(yes){
			audioWin.Play();
			Invoke("ShowWinDialog",1f);
		}else{
			IASi6.SetActive(false);
			GetComponentInParent<ManageDialog>().showWin(false);
			ShowInt();
		}
	}

	void ShowWinDialog(){
		GetComponentInParent<ManageDialog>().showWin(true);
		myWrite.ecrireMission("Mission  Completed !",0);
		myWrite.hasFailedExplication = false;

		 int savedStars = PlayerPrefs.GetInt("mission_"+Config.currentMISSION.Id,0);
		// Only an improvement is saved, and STARS grows by the gain alone. Winning 3 after a saved
		// 1 adds 2 and stores 3, while winning 1 again changes nothing.
		if(Config.winNbStar > savedStars){
			// enregistrer
			PlayerPrefs.SetInt("mission_"+Config.currentMISSION.Id, Config.winNbStar);
			// enregistrer les étoiles
			Config.STARS += Config.winNbStar-savedStars;
			PlayerPrefs.SetInt("stars",Config.STARS);
			PlayerPrefs.Save();
		}

		// Star1,Star2,Star3
		if(Config.winNbStar == 0){
			Star1.sprite = StarOff;
			Star2.sprite = StarOff;
			Star3.sprite = StarOff;
		}else if(Config.winNbStar == 1) {
			Star1.sprite = StarOn;
			Star2.sprite = StarOff;
			Star3.sprite = StarOff;
		}else if(Config.winNbStar == 2) {
			Star1.sprite = StarOn;
			Star2.sprite = StarOn;
			Star3.sprite = StarOff;
		}else{
			Star1.sprite = StarOn;
			Star2.sprite = StarOn;
			Star3.sprite = StarOn;
		}

		// info
		myScore.text = ""+Config.currentMISSION.starmsg+" : "+ Config.levelTime+" "+Config.currentMISSION.starunite;
		// star2 3
		if( Config.currentMISSION.Type == Config.typeFollowMe && Config.currentMISSION.opt3 ==3f){
			goalScore3.text = ": Don't hit the truck";
		}else if(Config.currentMISSION.Type == Config.typeCheckpoint && Config.currentMISSION.opt1 == 0f){
			goalScore3.text = ": No Cones touched";
		}else if(Config.currentMISSION.Type == Config.typeCheckpoint && Config.currentMISSION.opt1 == 1f){
			goalScore3.text = ": No Grass touched";
		}else if(Config.currentMISSION.Type == Config.typeBirds && Config.currentMISSION.opt1 == 1f){
			goalScore3.text = ": Don't hurt the wolves";
		}else{
			goalScore3.text = ": "+Config.currentMISSION.starmsg+" "+Config.currentMISSION.starsigne3+" "+Config.currentMISSION.star3+" "+ Config.currentMISSION.starunite;
		}
		goalScore2.text = ": "+Config.currentMISSION.starmsg+" "+Config.currentMISSION.starsigne2+" "+Config.currentMISSION.star2+" "+ Config.currentMISSION.starunite;
		goalScore1.text = ": Finish the mission";

        // The stars start at zero scale so the animation in Update can grow them.
        Star1.rectTransform.localScale = Vector3.zero;
        Star2.rectTransform.localScale = Vector3.zero;
        Star3.rectTransform.localScale = Vector3.zero;

		Invoke("ShowStars",0.5f);

		// ADs
		i6Ads = IASi6.GetComponent(typeof (GUITexture)) as GUITexture;
		float pngWidth =  250f*Config.WidthRatio;
		float pngHeight =  250f*Config.WidthRatio;
		// pixelInset is measured from the bottom-left, so this places a square 250×WidthRatio wide
		// in the top-left corner with a 6×WidthRatio margin.
		i6Ads.pixelInset = new Rect(6f*Config.WidthRatio,Screen.height-pngHeight-Config.WidthRatio*6f,pngWidth,pngHeight);
		GoogleAnalytics.Instance.LogEvent("Mission Completed", "Level "+Config.nbMission+" -- "+Config.winNbStar+" Star", "", 0);

		IASi6.SetActive(true);
	}

	void ShowStars(){
		audioStar.Play();
		StepDraw=1;
		enabled = true;
	}

	public void Update(){
		if(StepDraw ==1){
			// Scale grows by one per second, so the animation lasts about a second while the stars
			// spin at 360 degrees per second, the middle one the other way. At the end they are
			// set to full size and upright.
			scaleStar += Time.deltaTime *1;
			if(scaleStar >= 1){
				StepDraw=0;
				scaleStar = 0;

				Star1.rectTransform.localScale = Vector3.one;
		        Star2.rectTransform.localScale = Vector3.one;
		        Star3.rectTransform.localScale = Vector3.one;
		        Star1.rectTransform.rotation = Quaternion.identity;
		        Star2.rectTransform.rotation = Quaternion.identity;
		        Star3.rectTransform.rotation = Quaternion.identity;

				enabled = false;
			}else{
				Star1.rectTransform.localScale = new Vector3(scaleStar,scaleStar,1);
		        Star2.rectTransform.localScale = new Vector3(scaleStar,scaleStar,1);
		        Star3.rectTransform.localScale = new Vector3(scaleStar,scaleStar,1);
		        Star1.rectTransform.Rotate(new Vector3(0, 0, Time.deltaTime * 360));
				Star2.rectTransform.Rotate(new Vector3(0, 0, -Time.deltaTime * 360));
				Star3.rectTransform.Rotate(new Vector3(0, 0, Time.deltaTime * 360));
			}
		}
	}


	void ShowInt(){
		if(admobController!=null){
			// With PubHz 3, counts 1, 4 and 7 are ad turns. If no ad is loaded on such a turn, the
			// count is not advanced, so the next call tries again after loading.
			if(Config.nbMissionJouer % Config.PubHz == 1){
				if(admobController.isInterstitielLoaded()){
					admobController.showInterstitial();
					Config.nbMissionJouer++;
				}else{
					admobController.loadInterstitial();
				}
			}else{
				// Calls on other turns preload an ad so that one is ready on the next ad turn.
				if(!admobController.isInterstitielLoaded()){
					admobController.loadInterstitial();
				}
				Config.nbMissionJouer++;
			}
		}
	}

}
