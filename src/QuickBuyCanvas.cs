/*
 * Runs an in-game strip for buying or picking cars. Each frame Update decides whether the drawable
 * parent is visible, shows the open button only while the strip is not rolled out, and eases the
 * strip's width toward a target width. autobotsRollOut either widens the strip to the width
 * captured in Start or loads the Garage scene, and autobotsRollIn collapses it. The setCar methods
 * store a car number in Config.GARAGE_CAR_OVERRIDE and then load Garage. isCarUnlocked records the
 * first-launch time in PlayerPrefs on its first call and checks a car's unlock rules against it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class QuickBuyCanvas : MonoBehaviour
{
	public GameObject drawableParent;
	
	public GameObject buttonObject;
	public RectTransform stripObject;
	public bool rolloutState ;
	
	public List<CarInfo> allCars;

	[Header("Debug (READONLY)")]
	public float panelTargetWidth = 695f;
	public float panelActualWidth;
	public float panelLerpSpeed = 2f;
	
	public float initialWidth = 695f;
	public static QuickBuyCanvas lastInstance;

	public bool doRollout;
	public bool initialisedPurchaseData;

	private double TimeFirstLaunch;
	private double TimeNow;
	private double TimeLeft;
	private bool CalculUnlockTime = false;
	private float tmpCountSec = 0;
	
	void Awake()
	{
		lastInstance = this;
	}
	
	void Start ()
	{
		// capture original width 
		initialWidth = stripObject.rect.width;
		// A target of 0 keeps the strip collapsed until autobotsRollOut sets it back to
		// initialWidth.
		panelTargetWidth = 0;
	}
	
	void Update ()
	{
		// Shown only while a story canvas exists and is hidden and Config.Step is stepInGame;
		// testing mode always forces it on.
		bool isActive = true;
		
		if(StoryCanvas.lastInstance == null)
		{
			isActive = false;
		}
		if(StoryCanvas.lastInstance != null)
		{
			if(StoryCanvas.lastInstance.gameObject.activeSelf)
				isActive = false;
		}
		if(Config.Step != Config.stepInGame)
			isActive = false;

		if(DebugListener.isTesting)
			isActive = true;
		
		if(isActive != drawableParent.activeSelf)
		{
			drawableParent.SetActive(isActive);
			// Any change in visibility resets rolloutState, so the strip reappears collapsed with
			// its button showing.
			rolloutState = false;
		}
			
		if(isActive)
		{
			// The button is shown exactly when the strip is not rolled out.
			if(buttonObject.gameObject.activeSelf == rolloutState)
				buttonObject.gameObject.SetActive(!rolloutState);
		}
		else
		{
			if(panelTargetWidth != 0)
				autobotsRollIn();
		}
		
		// control panel lerps 
		panelActualWidth += (panelTargetWidth - panelActualWidth)*Time.deltaTime* panelLerpSpeed;
		
		// Exponential ease: with target 695, actual 0, deltaTime 0.02 and speed 2, the width grows
		// by 695*0.04 = 27.8 this frame, and each frame closes 4% of the remaining gap.
		stripObject.sizeDelta = new Vector2(panelActualWidth,stripObject.sizeDelta.y);
	}
	
	public void autobotsRollOut()
	{
		// In testing mode the button only advances the test mode.
		if(DebugListener.isTesting)
		{
			DebugListener.incrementTestMode();
			return ;
		}
		
		if(doRollout)
		{
			rolloutState = true;
			stripObject.gameObject.SetActive(true);
			
			panelTargetWidth = initialWidth;
		}
		else
		{
			GoogleAnalytics.Instance.LogScreen("Garage (Ingame Button)");
			Application.LoadLevel("Garage");
		}
	}
	
	public void autobotsRollIn()
	{
		rolloutState = false;
		panelTargetWidth = 0;
	}


	public void doCar(int inValue = -1 )
	{
		Config.GARAGE_CAR_OVERRIDE = inValue;
		Application.LoadLevel("Garage");
	}
	
	public void setCar1()
	{
		doCar(1);
	}
	
	public void setCar2()
	{
		doCar(2);
	}
	
	public void setCar3()
	{
		doCar(3);
	}
	
	public void setCar4()
	{
		doCar(4);
	}
	
	public void setCar5()
	{
		doCar(5);
	}
	
	public void setCar6()
	{
		doCar(6);
	}
	
	public void setCar7()
	{
		doCar(7);
	}
	
	public void setCar8()
	{
		doCar(8);
	}
	
	public void setCar9()
	{
		doCar(9);
	}
	
	public void setCarA()
	{
		doCar(10);
	}

	public void initialisePurchaseData()
	{
		if(this.initialisedPurchaseData)
			return ;
		
		// The flag is set first, so every later call returns at once. The stored value is seconds
		// since a fixed epoch, and the default "0" means nothing has been recorded yet.
		this.initialisedPurchaseData = true;
		
		string secFirstLaunch = PlayerPrefs.GetString("secfirstlaunch","0");
		this.TimeFirstLaunch = double.Parse(secFirstLaunch);
		
		if(this.TimeFirstLaunch == 0)
		{
			TimeSpan cur_time = DateTime.UtcNow - new DateTime(2010, 1, 1);
			TimeFirstLaunch  = cur_time.TotalSeconds;
			PlayerPrefs.SetString("secfirstlaunch", this.TimeFirstLaunch.ToString());
			PlayerPrefs.Save();
		}
		
		
		
	}
	
	public bool isCarUnlocked (int inCar)
	{
		bool unlocked = false;
		this.initialisePurchaseData();
		
		// Cancels every pending Invoke on this component and clears the countdown flag before the
		// car is evaluated again.
		this.CancelInvoke();
		CalculUnlockTime = false;

		
		// inCar indexes allCars directly, so it must be within the list's range.
		CarInfo tmpCarinfo = allCars[inCar].GetComponent<CarInfo>();
		int iapVal = PlayerPrefs.GetInt("iap-"+tmpCarinfo.ID,0);
		
		if(tmpCarinfo.TimeToUnlock)
		{
			TimeSpan cur_time = DateTime.UtcNow - new DateTime(2010, 1, 1);
			TimeNow = cur_time.TotalSeconds;
			TimeLeft = TimeNow - this.TimeFirstLaunch;
			
			// Example: if the first launch was 3600 seconds ago, the car stays locked and TimeLeft
			// becomes 86400 - 3600 = 82800 seconds. A stored "iap-" value of 1 unlocks the car at
			// once.
			if(TimeLeft > 86400 || iapVal == 1)
			{
				unlocked = true;
			}
			else
			{
				TimeLeft = 86400 - TimeLeft;
				CalculUnlockTime = true;
				tmpCountSec = 0;
			}
		}
		else if(tmpCarinfo.DateToUnlock)
		{
			// Cars flagged DateToUnlock always report locked here, even when purchased.
			unlocked = false;
		}
		else if((tmpCarinfo.StarToUnlock == 0) || (iapVal == 1))
		{
			unlocked = true;
		}
		else
		{
			unlocked = false;
		}
		return unlocked;
	}
}
