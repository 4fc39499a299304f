/*
 * Runs the mission-failed dialog. When shown, it picks the retry or respawn wording from
 * Config.MissionStep, plays a sound, writes the failure message through Write, and places an ad
 * texture in the top-left corner. It also logs an analytics event. When hidden, it removes that
 * texture and may show an interstitial, paced by Config.nbMissionFail and Config.PubHz.
 */
using UnityEngine;

using UnityEngine.UI;
 
public class LostGui : MonoBehaviour {
	
	public Text myRetry;
	public GameObject myBTAbortMission;
	private Write myWrite;
    public GameObject IASi6;
    private GUITexture i6Ads;

    private AdmobController admobController;
    
    void Awake()
	{
		// showLost uses this Write component without a null check, so "Main Camera" must carry
		// one.
		myWrite=(Write) GameObject.Find("Main Camera").GetComponent (typeof(Write));
	}

    void Start()
    {
        if (GameObject.Find("Admob"))
        {
            admobController = (AdmobController)GameObject.Find("Admob").GetComponent(typeof(AdmobController));
        }
    }
    
    public void showLost(bool yes)
    {
        GetComponentInParent<ManageDialog>().showLost(yes);
        if (yes)
		{
            // Any MissionStep other than mstepNone offers Abort plus "Retry Mission". mstepNone
            // hides Abort and offers only "Respawn".
            if (Config.MissionStep!=Config.mstepNone) 
			{
				myBTAbortMission.SetActive(true);
				myRetry.text="Retry Mission";
            }
            else
			{
				myBTAbortMission.SetActive(false);
				myRetry.text="Respawn";
			}
			audio.Play();
			myWrite.ecrireMission ("Mission  Failed",1);

            i6Ads = (GUITexture)IASi6.GetComponent(typeof(GUITexture));
            // GUITexture pixelInset counts from the bottom-left. Setting y to Screen.height minus
            // adSize minus 6 scaled units puts the square 6 units below the top-left corner. With
            // WidthRatio 1 and a 720 px height, y is 464.
            float adSize = 250 * Config.WidthRatio;
            i6Ads.pixelInset = new Rect(6*Config.WidthRatio,Screen.height-adSize-Config.WidthRatio*6, adSize, adSize);

            GoogleAnalytics.Instance.LogEvent("Mission Failed", "Level " + Config.nbMission, string.Empty, 0);
            IASi6.SetActive(true);
        }
        else
		{
            IASi6.SetActive(false);
            ShowInt();
        }
    }

	
	public void onClick_Home()
	{
		Application.LoadLevel("menu");
	}
    /// <summary>
    /// An ad is shown when nbMissionFail % PubHz is 1, and the count then advances. With PubHz 3,
    /// counts 1, 4 and 7 show one. When no ad is loaded the count is held, so the next failure
    /// retries. Other counts preload the ad and advance.
    /// </summary>
    private void ShowInt()
    {
        if (admobController != null)
        {
            if (Config.nbMissionFail % Config.PubHz == 1)
            {
                if (admobController.isInterstitielLoaded())
                {
                    admobController.showInterstitial();
                    Config.nbMissionFail++;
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
                Config.nbMissionFail++;
            }
        }
    }
}
