/*
 * Wraps a native Android ad object: Awake creates it and sets up a banner and an interstitial from
 * the public ID fields, and each other method forwards one call to it only when running on
 * Android. Config.NOADS stops the calls that load, reload, show or resume ads, while kill, hide
 * and pause still forward their own call. showInterstitial sets Config.PauseBecauseInterstitial
 * and, one second later, requests the next interstitial through ReloadIntAdmob.
 */
using UnityEngine;

public class AdmobController : MonoBehaviour {
	
	
	/// <summary>
	/// Created only on Android, and every use of it sits inside the same platform check, so on
	/// other platforms it stays null and is never touched.
	/// </summary>
	AndroidJavaObject jo;
	
	public string NameID="DRIVERCITYgp";
	
	public string BannerID="YOUR_BANNER_AD_UNIT_ID";
	public string InterstitialID="YOUR_INTERSTITIAL_AD_UNIT_ID";
	public string TestDevice="YOUR_TEST_DEVICE_ID";
	void Awake()
	{
		if( Application.platform == RuntimePlatform.Android ){
	        jo = new AndroidJavaObject ("com.teldelin.renretra.renretra");
			jo.Call("initBanner",NameID,TestDevice,BannerID);
			jo.Call("initInterstitial",InterstitialID);
		}
		
		if(Config.DEBUG) Debug.Log("initAdmob : "+NameID);
	}
	
	public void reloadAd()
	{
		if(Config.NOADS) return;
		
		if( Application.platform == RuntimePlatform.Android ){
			jo.Call("reloadAd");
		}	
		
		if(Config.DEBUG) Debug.Log("reloadAdmob");
		
	}
	
	public void killAd()
	{
		if( Application.platform == RuntimePlatform.Android ){
			jo.Call("killAd");
		}	
		
		if(Config.DEBUG) Debug.Log("killAd");
		
	}
	
	public void showAd()
	{
		if(Config.NOADS) return;
		
		if( Application.platform == RuntimePlatform.Android ){
			jo.Call("showAd");
			
		}	
		if(Config.DEBUG) Debug.Log("showAdmob");
		
	}
	
	public void hideAd()
	{
		if( Application.platform == RuntimePlatform.Android ){
			jo.Call("hideAd");
			// Hiding the banner is followed by a reload request, which reloadAd itself skips when
			// Config.NOADS is set.
			reloadAd();
		}	
		if(Config.DEBUG) Debug.Log("hideAdmob");
		
	}
	
		
	public void pauseAd()
	{
		if( Application.platform == RuntimePlatform.Android ){
			jo.Call("pauseAd");
		}	
		
		
		if(Config.DEBUG) Debug.Log("pauseAdmob");
		
	}
	
	public void resumeAd()
	{
		if(Config.NOADS) return;
		
		if( Application.platform == RuntimePlatform.Android ){
			jo.Call("resumeAd");
		}	
		if(Config.DEBUG) Debug.Log("resumeAdmob");
		
	}
	
	
	
	public bool isInterstitielLoaded()
	{
		bool ret=false;
		if( Application.platform == RuntimePlatform.Android ){
			ret= jo.Call<bool>("isInterstitialLoaded");
		}else{
			// Off Android the interstitial always counts as loaded, while isAdMini below reports
			// false there.
			ret=true;
		}
		if(Config.DEBUG) Debug.Log("isInterstitielLoaded - "+ret.ToString());
		return ret;
	}
	
	public bool isAdMini()
	{
		bool ret=false;
		if( Application.platform == RuntimePlatform.Android ){
			ret= jo.Call<bool>("isAdMini");
		}
		if(Config.DEBUG) Debug.Log("isAdMini - "+ret.ToString());
		return ret;
	}
	
	public void showInterstitial()
	{
		if(Config.NOADS) return;
		
		// The pause flag is set even off Android, where no interstitial is shown.
		Config.PauseBecauseInterstitial=true;
		if( Application.platform == RuntimePlatform.Android ){
			jo.Call("showInterstitial");
			// ReloadIntAdmob runs one second later and goes through loadInterstitial, so it also
			// respects Config.NOADS.
			Invoke("ReloadIntAdmob",1f);
			
			
		}	
		if(Config.DEBUG) Debug.Log("showInterstitial");
	}
	
	public void loadInterstitial()
	{
		if(Config.NOADS) return;
		
		if( Application.platform == RuntimePlatform.Android ){
			jo.Call("loadInterstitial");
		}	
		if(Config.DEBUG) Debug.Log("loadInterstitial");
	}
	
	void ReloadIntAdmob()
	{
	
		loadInterstitial();
	}
	
}
